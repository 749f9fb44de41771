// Plain stand-in for the Lobi ranking and sign-in service: no Lobi server is here. Nobody is
// signed in unless a test sets it; requests go to the log and their callback gets NetworkError.
using UnityEngine;

namespace Kayac.Lobi.SDK
{
	public static class LobiCoreBridge
	{
		public static bool signedIn;

		public static bool IsSignedIn ()
		{
			return signedIn;
		}
	}

	public static class LobiRankingBridge
	{
		public static void PresentRanking ()
		{
			Debug.Log ("Lobi ranking screen");
		}
	}

	public static class LobiRankingAPIBridge
	{
		public static void SendRanking (string objectName, string callbackName, string rankingId, long score)
		{
			Debug.Log ("Lobi SendRanking " + rankingId + " " + score);
			GameObject.Find (objectName).SendMessage (callbackName, APIStatusCode.NetworkError.ToString ());
		}
	}

	public static class LobiCoreAPIBridge
	{
		public static void SignupWithBaseName (string objectName, string callbackName, string baseName)
		{
			Debug.Log ("Lobi SignupWithBaseName " + baseName);
			GameObject.Find (objectName).SendMessage (callbackName, APIStatusCode.NetworkError.ToString ());
		}
	}
}
