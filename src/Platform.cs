/*
 * Platform : 足場を動かすクラス
 */
using UnityEngine;

/// <summary>
/// Platform : 足場を動かすクラス. GameManager places it and sets how it moves; from where it was
/// placed it then goes between its two points, or round that place, by itself.
/// </summary>
public class Platform : MonoBehaviour
{
	public enum MoveType
	{
		None,
		PointsBased,
		AroundPivot
	}

	public MoveType moveType = MoveType.None;

	// The ends of the path as offsets from where it was placed: A on the left, B on the right.
	public Vector2 pointA;
	public Vector2 pointB;

	// The radius of its circle round where it was placed.
	public float moveRadius;

	// The pause at each end, in seconds.
	public float stopTime;

	// Units per second between the points, degrees per second round the pivot; the sign gives the
	// direction.
	public float moveSpeed;

	// The end it is heading for: 0 for A, 1 for B.
	[HideInInspector]
	public int curPoint;

	private Vector3 basePosition;
	private float waitTime;
	private float angle;

	/// <summary>
	/// Called right after the platform was placed: where it stands becomes its base, and it starts
	/// again from there, heading for A.
	/// </summary>
	public void ResetPlatform()
	{
		this.basePosition = this.transform.position;
		this.curPoint = 0;
		this.waitTime = 0;
		this.angle = 0;
		this.GetComponent<Collider2D> ().enabled = true;
	}

	/// <summary>
	/// Heads for the other end first.
	/// </summary>
	public void InverseStartPoint()
	{
		this.curPoint = 1 - this.curPoint;
	}

	/// <summary>
	/// Turns the other way.
	/// </summary>
	public void InverseSpeed()
	{
		this.moveSpeed = -this.moveSpeed;
	}

	void FixedUpdate()
	{
		if (this.moveType == MoveType.PointsBased) {
			if (this.waitTime > 0) {
				this.waitTime -= Time.deltaTime;
				return;
			}
			Vector3 target = this.basePosition + (Vector3)(this.curPoint == 0 ? this.pointA : this.pointB);
			this.transform.position = Vector3.MoveTowards (this.transform.position, target, Mathf.Abs (this.moveSpeed) * Time.deltaTime);
			// Once there, it waits and then heads for the other end.
			if (this.transform.position == target) {
				this.waitTime = this.stopTime;
				this.curPoint = 1 - this.curPoint;
			}
		} else if (this.moveType == MoveType.AroundPivot) {
			this.angle += this.moveSpeed * Time.deltaTime;
			this.transform.position = this.basePosition + new Vector3 (Mathf.Cos (this.angle * Mathf.Deg2Rad), Mathf.Sin (this.angle * Mathf.Deg2Rad)) * this.moveRadius;
		}
	}
}
