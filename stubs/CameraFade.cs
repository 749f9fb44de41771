// Small working replacement for the CameraFade plug-in, which is not in the repository: an object
// in the current scene that waits the delay, fades over the duration, then calls onFinish. It goes
// away with its scene like any scene object.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	public float alpha;
	private bool isFadeIn;
	private float duration;
	private float delay;
	private float elapsed;
	private Action onFinish;

	public static void StartAlphaFade (Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay, Action OnFadeFinish)
	{
		CameraFade fade = new GameObject ("CameraFade").AddComponent<CameraFade> ();
		fade.isFadeIn = isFadeIn;
		fade.alpha = isFadeIn ? 1 : 0;
		fade.duration = fadeDuration;
		fade.delay = fadeDelay;
		fade.onFinish = OnFadeFinish;
	}

	void Update ()
	{
		this.elapsed += Time.deltaTime;
		float t = Mathf.Clamp01 ((this.elapsed - this.delay) / this.duration);
		this.alpha = this.isFadeIn ? 1 - t : t;
		if (t >= 1) {
			Destroy (this.gameObject);
			this.onFinish ();
		}
	}
}
