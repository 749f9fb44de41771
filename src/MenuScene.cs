using UnityEngine;

public class MenuScene : MonoBehaviour
{
	public TopManager topMgr;

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		// Shows the title screen as soon as the menu scene starts, so topMgr must be assigned.
		this.topMgr.Open ();
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void Open()
	{
		this.gameObject.SetActive (true);
	}

	public void Close()
	{
		this.gameObject.SetActive (false);
	}
}
