// Plain stand-in for the SocialConnector plug-in: no social app is here, so a post writes the
// service and the whole message to the log.
using UnityEngine;

public static class SocialConnector
{
	public enum ServiceType
	{
		FACEBOOK,
		TWITTER
	}

	public static void PostMessage (ServiceType type, string message)
	{
		Debug.Log ("Share " + type + ": " + message);
	}
}
