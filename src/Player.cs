/*
 * Player : パンダを操作するクラス
 */
using UnityEngine;

/// <summary>
/// Player : パンダを操作するクラス. A tap makes it jump while it stands on a platform; standing on
/// one, it rides along as the platform moves.
/// </summary>
public class Player : MonoBehaviour
{
	public Vector2 jumpVelocity = new Vector2 (2f, 6.5f);

	private Rigidbody2D body;
	private bool isAlive = true;
	private bool isGrounded;

	void Start()
	{
		this.body = this.GetComponent<Rigidbody2D> ();
	}

	void Update()
	{
		if (this.isAlive && this.isGrounded && Input.GetMouseButtonDown (0)) {
			this.Jump ();
		}
	}

	/// <summary>
	/// ジャンプする
	/// </summary>
	private void Jump()
	{
		this.isGrounded = false;
		this.transform.SetParent (null);
		this.body.isKinematic = false;
		this.body.velocity = this.jumpVelocity;
		SoundManager.Instance.PlaySE (CommonConsts.SE_IDX_JUMP);
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.GetComponent<Platform> () == null) {
			return;
		}
		// Stands on the platform, which carries it as it moves.
		this.isGrounded = true;
		this.body.velocity = Vector2.zero;
		this.body.isKinematic = true;
		this.transform.SetParent (collision.transform);
	}

	/// <summary>
	/// From now on no tap makes it jump.
	/// </summary>
	public void Death()
	{
		this.isAlive = false;
	}

	/// <summary>
	/// Called once it was put back at the spawn point: it stands still, drops, and answers taps again.
	/// </summary>
	public void SetAlive()
	{
		this.transform.SetParent (null);
		this.body.isKinematic = false;
		this.body.velocity = Vector2.zero;
		this.isGrounded = false;
		this.isAlive = true;
	}
}
