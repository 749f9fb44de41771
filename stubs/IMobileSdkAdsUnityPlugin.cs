// Plain stand-in for the i-mobile ads plug-in: no ad service is here, so each call writes itself
// with its spot to the log.
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType
	{
		Rectangle
	}

	public enum AdAlignPosition
	{
		CENTER
	}

	public enum AdValignPosition
	{
		BOTTOM
	}

	public static void setTestMode (bool testMode)
	{
		Debug.Log ("Ad setTestMode " + testMode);
	}

	public static void registerInline (string publisherId, string mediaId, string spotId)
	{
		Debug.Log ("Ad registerInline " + spotId);
	}

	public static void registerFullScreen (string publisherId, string mediaId, string spotId)
	{
		Debug.Log ("Ad registerFullScreen " + spotId);
	}

	public static void start (string spotId)
	{
		Debug.Log ("Ad start " + spotId);
	}

	public static void addObserver (string gameObjectName)
	{
		Debug.Log ("Ad addObserver " + gameObjectName);
	}

	public static void show (string spotId)
	{
		Debug.Log ("Ad show " + spotId);
	}

	public static void show (string spotId, AdType adType, AdAlignPosition alignPosition, AdValignPosition valignPosition, bool iconViewLayoutFloating)
	{
		Debug.Log ("Ad show " + spotId + " " + adType + " " + alignPosition + " " + valignPosition);
	}
}
