/*
 * PlayerCamera : カメラをパンダに追従させるクラス
 */
using UnityEngine;

/// <summary>
/// PlayerCamera : カメラをパンダに追従させるクラス. It follows the player along x, keeping the
/// distance that it started at; its y and z stay.
/// </summary>
public class PlayerCamera : MonoBehaviour
{
	private Transform player;
	private Vector3 startPosition;
	private float offsetX;

	void Start()
	{
		this.player = FindObjectOfType<Player> ().transform;
		this.startPosition = this.transform.position;
		this.offsetX = this.startPosition.x - this.player.position.x;
	}

	void LateUpdate()
	{
		this.transform.position = new Vector3 (this.player.position.x + this.offsetX, this.startPosition.y, this.startPosition.z);
	}

	/// <summary>
	/// Puts the camera back where it started.
	/// </summary>
	public void Reset()
	{
		this.transform.position = this.startPosition;
	}
}
