/*
 * Groups a background music clip with its AudioSource as one serializable Inspector setting.
 */
using UnityEngine;

[System.Serializable]
public class Ambience
{
    [Tooltip ("Background music audio clip")]
    public AudioClip musicLoop;

    [Tooltip ("Background music audio source")]
    public AudioSource ambienceSource;

}
