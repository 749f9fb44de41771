/*
 * Static helpers for playing a sound on an AudioSource, shuffling a list in place with
 * cryptographic randomness, and keeping booleans in PlayerPrefs as the integers 1 and 0.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public static class Utilities {
	//============================ サウンド ============================//
	/// <summary>
	/// SEの再生
	/// </summary>
	/// <param name="source">再生するAudioSource</param>
	/// <param name="clip">再生するAudioClip</param>
	/// <param name="volume">音のボリューム</param>
	/// <param name="loop">音をループさせるかどうか</param>
	public static void PlaySFX(AudioSource source , AudioClip clip , float volume , bool loop = false)
	{
		// A null or destroyed source is skipped, so nothing plays.
		if(source) {
			source.loop = loop;
			source.volume = volume;
			source.clip = clip;
			source.Play();
		}
	}


	//============================ Editor Only ============================//
	public static void DrawRadius(Vector3 position , float centerRadius , Color centerColor , float innerRadius , Color innerColor) {
	}

	public static void DrawDot(Vector3 position , float radius , Color color) {
	}

	public static void SceneLabel(Vector3 position , Vector2 Offset , float distance , float RectSizeX , float RectSizeY , string text , int TextSize , FontStyle fontStyle , Color color) {
	}

	// RNGCryptoServiceProvider 暗号処理に対して推奨される強力な疑似ランダムシーケンスを生成する
	public static void Shuffle<T>( this IList<T> list ) {
		RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
		// Fisher–Yates from the end: each pass swaps a random index below n into slot n−1, so
		// lists with fewer than two items stay unchanged.
		int n = list.Count;
		while( n > 1 ) {
			byte[] box = new byte[ 4 ];
			// Redraws until the value is below the largest multiple of n that fits in a uint, so %
			// n is unbiased; for n = 3 only 4294967295 is rejected.
			do provider.GetBytes( box );
			while( !( BitConverter.ToUInt32( box, 0 ) < n * ( UInt32.MaxValue / n ) ) );
			int k = (int)( BitConverter.ToUInt32( box, 0 ) % n );
			n--;
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
		provider.Dispose();
	}

	/// <summary>
	/// SetBool（キー、値の設定）
	/// </summary>
	public static void SetBool(string name , bool booleanValue) {
		PlayerPrefs.SetInt(name , booleanValue ? 1 : 0);
	}

	/// <summary>
	/// GetBool (キーをゲット)
	/// </summary>
	public static bool GetBool(string name) {
		// A missing key reads as 0, and so as false.
		return PlayerPrefs.GetInt(name) == 1 ? true : false;
	}
}
