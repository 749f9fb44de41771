/*
 * Result codes for API calls: zero is success, 100 to 102 are failures.
 */
using UnityEngine;

namespace Kayac.Lobi.SDK {
	public enum APIStatusCode {
		Success                     = 0,
		NetworkError                = 100,
		ResponseError               = 101,
		FatalError                  = 102,
	};
}
