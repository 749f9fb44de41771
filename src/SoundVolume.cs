/*
 * Serializable mute flag plus BGM, voice and SE volumes, all starting at 1.0; Init restores those
 * defaults.
 */
using UnityEngine;

/// <summary>
/// 音量を管理する構造体です。
/// </summary>
[System.Serializable]
public class SoundVolume
{
    public bool Mute = false;

    public float BGM = 1.0f;
    public float Voice = 1.0f;
    public float SE = 1.0f;

    /// <summary>
    /// 音量を初期化します。
    /// </summary>
    public void Init()
    {
        this.BGM = 1.0f;
        this.Voice = 1.0f;
        this.SE = 1.0f;
        this.Mute = false;
    }
}
