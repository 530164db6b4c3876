/*
 * Drives the player cube, which waits weightless until the first click, then bounces between the
 * left and right walls and dies on touching an enemy. Collision enter and exit handlers set
 * onLeft, onRight and clickable; Update runs Jump only while clickable is set. Each jump reverses
 * the horizontal push and spins the image by a random amount. Other scripts reach the cube through
 * _instance, which is set in Start.
 */
using UnityEngine;

public class CubeControl : MonoBehaviour {
	public static CubeControl _instance;

	public GameObject empryObj;
	public GameObject cubeImage;

	public AudioClip hitEnemyS;
	public Vector2 jumpForce;
	public float rotateTime;
	public ParticleSystem parS;
	public ParticleSystem deadS;
	private BoxCollider2D cubeCollider;

	private Vector2 toRightForce;
	private Vector2 toLeftForce;
	private Vector2 colliderSize;

	private Transform cubeTrans;

	public bool onLeft,onRight;
	public bool clickable;
	public bool dead;
	private int rotateAngle;

	void Awake()
	{
		cubeTrans = cubeImage.GetComponent<Transform>();
		cubeCollider = gameObject.GetComponent<BoxCollider2D>();
		colliderSize = cubeCollider.size;
	}

	//---------------------------------------------------
	//			 初始化时为 右跳 下落
	//---------------------------------------------------
	void Start () {
		_instance = this;
		dead = false;
		clickable = true;
		deadS.enableEmission = false;
		// Only x is mirrored: a jumpForce of (3, 5) gives (3, 5) to the right and (-3, 5) to the
		// left.
		toRightForce = new Vector2(jumpForce.x, jumpForce.y);
		toLeftForce = new Vector2(-1f * jumpForce.x, jumpForce.y);
		onLeft = false;
		onRight = true;	
		// Zero gravity holds the cube still on the start screen until the first click sets it to
		// 1.
		rigidbody2D.gravityScale = 0;
	}

	void OnEnable () {
		// rotateAngle is still 0 on first enable, so this spins to the current angle.
		iTween.RotateTo(empryObj, iTween.Hash("z", cubeTrans.eulerAngles.z + rotateAngle, "time", rotateTime, "easetype", "linear"));
	}

	void Update () {
		if(clickable)
		{
			Jump();
		}
	}

	void OnCollisionEnter2D(Collision2D item)
	{
		//---------------------接触左平台-------------------------
		if(item.gameObject.tag == "Left") 
		{
			// Landing turns clicks back on, and the side flags record which wall the next jump
			// pushes away from.
			onLeft = true;
			onRight =false;
			clickable = true;
			parS.Play();
		}
		//--------------------接触右平台--------------------------
		else if(item.gameObject.tag == "Right")
		{
			onRight = true;
			onLeft = false;
			clickable = true;
			parS.Play();
		}
		//------------------击中敌人------------------------
		else if(item.gameObject.tag == "Enemy" && !dead)
		{
			// The !dead test keeps a second enemy contact from replaying the sound and calling
			// GameOver again.
			audio.PlayOneShot(hitEnemyS);
			parS.Stop();
			parS.Clear();
			HitEnemy();
		}
	}

	//-------------------默认从左向右跳到了右平台-----------------------
	void OnCollisionExit2D(Collision2D item)
	{
		if(item.gameObject.name == "LeftCollider")
		{
			parS.Stop();
			onLeft = false;
			// Clicks stay off from here until OnCollisionEnter2D reports the next wall.
			clickable = false;
		}
		else if(item.gameObject.name == "RightCollider")
		{
			onLeft = false;
			clickable = false;
			parS.Stop();
		}
	}
	//---------------------判断控制小方块--------------------
	void Jump()
	{
		if(Input.GetMouseButtonDown(0))
		{
			audio.Play();
			//---------------------游戏运行中----------------------
			if(GameManager.gameStart)
			{
				// The cube pushes away from the wall it touches: a touch on the left sends it
				// right and the reverse. Both flags are cleared until the next landing sets one
				// again.
				if(onLeft && !onRight)
				{
					onLeft = onRight = false;
					rigidbody2D.velocity = toRightForce;
					parS.Stop();
					TurnAround();
				}
				else if(onRight && !onLeft)
				{
					onLeft = onRight = false;
					rigidbody2D.velocity = toLeftForce;
					parS.Stop();
					TurnAround();
				}
				// A click is used up even when neither side flag matched.
				clickable = false;
			}
			//--------------------游戏开始-------------------------
			else
			{
				// On the first click the game starts, gravity turns on, the cube is launched to
				// the left and its image makes a quick 90-degree turn.
				GameManager._instance.GameStart();
				rigidbody2D.gravityScale = 1f;
				rigidbody2D.velocity = toLeftForce;
				GameManager.gameStart = true;
				iTween.RotateTo(cubeImage, iTween.Hash("z", cubeImage.transform.eulerAngles.z + 90f, "time", 0.16f, "easetype", "linear"));
			}
		}
	}

	void TurnAround()
	{
		// With int bounds the upper bound is excluded, so 0 and 1 are equally likely, giving a 90
		// or 180 degree turn.
		if(Random.Range(0, 2) == 0) 
		{
			rotateAngle = 90;
		}
		else
		{
			rotateAngle = 180;
		}

		// The target is relative to the current angle, so turns add up from one jump to the next.
		iTween.RotateTo(cubeImage, iTween.Hash("z", cubeTrans.eulerAngles.z + rotateAngle, "time", rotateTime, "easetype", "linear"));
	}

	void HitEnemy()
	{
		// The collider is disabled, the body frozen and the image hidden before the death
		// particles play and GameOver is called; dead is set last.
		collider2D.enabled = false;
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.isKinematic = true;
		cubeImage.renderer.enabled = false;
		deadS.enableEmission = true;
		deadS.Play();
		GameManager._instance.GameOver();
		dead = true;
	}
}
