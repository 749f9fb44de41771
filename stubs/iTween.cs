// Small working replacement for the iTween plug-in, which is not in the repository: MoveTo moves
// an object's x and/or y (its local position when "islocal" is true) to the given values over
// "time" seconds along the ease, then sends "oncomplete" to "oncompletetarget", else to the object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInBack
	}

	private Hashtable args;
	private Vector3 from;
	private float elapsed;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length - 1; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		// A new move takes over from one still running on the object.
		if (target.GetComponent<iTween> () != null) {
			Destroy (target.GetComponent<iTween> ());
		}
		target.AddComponent<iTween> ().args = args;
	}

	private bool IsLocal {
		get { return this.args.ContainsKey ("islocal") && (bool)this.args ["islocal"]; }
	}

	void Start ()
	{
		this.from = this.IsLocal ? this.transform.localPosition : this.transform.position;
	}

	void Update ()
	{
		this.elapsed += Time.deltaTime;
		float t = Mathf.Clamp01 (this.elapsed / (float)this.args ["time"]);
		// easeInBack: draws back a little before it goes.
		float eased = t * t * (2.70158f * t - 1.70158f);
		Vector3 to = new Vector3 (this.args.ContainsKey ("x") ? (float)this.args ["x"] : this.from.x, this.args.ContainsKey ("y") ? (float)this.args ["y"] : this.from.y, this.from.z);
		Vector3 now = this.from + (to - this.from) * eased;
		if (this.IsLocal) {
			this.transform.localPosition = now;
		} else {
			this.transform.position = now;
		}
		if (t >= 1) {
			Destroy (this);
			if (this.args.ContainsKey ("oncomplete")) {
				GameObject receiver = this.args.ContainsKey ("oncompletetarget") ? (GameObject)this.args ["oncompletetarget"] : this.gameObject;
				receiver.SendMessage ((string)this.args ["oncomplete"]);
			}
		}
	}
}
