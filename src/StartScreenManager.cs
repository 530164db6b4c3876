/*
 * Runs the start screen: spins a display cube each frame and routes button clicks to feedback,
 * mute, share or starting the game through GameManager and EasySDK.
 */
using UnityEngine;

public class StartScreenManager : MonoBehaviour
{
	public tk2dUIItem feed_B;
	public tk2dUIItem mute_B;
	public tk2dUIItem share_B;
	public tk2dUIItem sort_B;
	public tk2dUIItem start_B;

	public GameObject showOffCube;

	public float turnSpeed;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		showOffCube.transform.Rotate(0f,0f,turnSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Handlers are added here and removed in OnDisable, so a hidden start screen ignores clicks
	/// and re-enabling does not add them twice.
	/// </summary>
	void OnEnable ()
	{
		feed_B.OnClickUIItem += OnClick;
		mute_B.OnClickUIItem += OnClick;
		share_B.OnClickUIItem += OnClick;
		start_B.OnClickUIItem += OnClick;
	}

	void OnDisable ()
	{
		feed_B.OnClickUIItem -= OnClick;
		mute_B.OnClickUIItem -= OnClick;
		share_B.OnClickUIItem -= OnClick;
		start_B.OnClickUIItem -= OnClick;
	}
	
	void OnClick(tk2dUIItem item){
		if(item == feed_B){
			EasySDK.CallFeedBack();
		}
		if(item == mute_B){
			GameManager._instance.Mute();
		}
		if(item == share_B){
			EasySDK.CallShare("虐心根本停不下来，我正在玩虐心方块!");
		}
		if(item == start_B){
			GameManager._instance.MainGameOn();
		}
	}
}
