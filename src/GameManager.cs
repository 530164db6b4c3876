/*
 * Drives the game's lifecycle. Awake restores the saved mute state and Start hides the playfield.
 * MainGameOn shows the playfield, GameStart turns on the dropping enemy, and GameOver shakes the
 * camera and later shows the end screen. GameRestart puts every object back where it began.
 * SetEnable and SetDisable switch the same set of playfield objects on and off, and the score is
 * read from the camera's height each frame.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so it stays unset until this object's Start has run.
	/// </summary>
	public static GameManager _instance;

	public static bool gameStart;

	public int cNum;
	public int score;

	public float shakeAmount;
	public float shakeTime;

	public GameObject Chuo;

	public Color[] colors;

	public DropEnemyControl dec;

	public GameObject cam;
	public GameObject cube;
	public GameObject dropEnemy;
	public GameObject lines1;
	public GameObject lines2;

	public GameObject startScreen;
	public GameObject endScreen;

	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;

	public tk2dTextMesh scoreText;

	public tk2dSprite redLine;

	public tk2dSlicedSprite muteImg;

	private bool muteing = false;

	void Awake()
	{
		redLine.renderer.enabled = false;
		// Init has to run before any other SSWPrefs call, or those calls log an error and do
		// nothing.
		SSWPrefs.Init(string.Empty);
		// A key never saved reads as 0, which the branch below treats as muted.
		int isMute = SSWPrefs.GetInt("isMute");
		if (isMute == 0) {
			//是静音
			muteImg.SetSprite ("Mute");
			muteing = true;
			AudioListener.volume = 0;
		}else if(isMute == 1){
			//非静音
			muteImg.SetSprite ("Sound");
			muteing = false;
			AudioListener.volume = 1;
		}
	}

	// Use this for initialization
	void Start ()
	{
		endScreen.SetActive (false);
		_instance = this;
		dec.SetDropPos ();
		dec.preparing = false;
		dec.enabled = false;
		gameStart = false;
		SetDisable ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		CountScore ();

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}

	public void GameStart ()
	{
		dec.enabled = true;
		redLine.renderer.enabled = true;
		Chuo.SetActive (false);
		dec.SetDropPos ();
	}

	public Color GetColor ()
	{
		// The integer Random.Range excludes its upper bound, so cNum is 0 to 4 and colors needs at
		// least five entries.
		cNum = Random.Range (0, 5);
		return colors [cNum];
	}

	public void GameOver ()
	{
		gameStart = false;

		iTween.ShakePosition (cam,iTween.Hash("x",shakeAmount,
		                                     "y",shakeAmount,
		                                     "time",shakeTime));

		// Waits one second past the shake, e.g. shakeTime 0.5 shows the end screen after 1.5
		// seconds.
		Invoke ("GameFinish",shakeTime + 1);
	}

	public void GameFinish ()
	{
		endScreen.SetActive (true);
		SetDisable ();
	}

	public void GameRestart ()
	{
		// The three enemies restart 5 units apart at y 7, 12 and 17, keeping their x.
		enemy1.transform.position = new Vector3 (enemy1.transform.position.x, 7f, -5f);
		enemy2.transform.position = new Vector3 (enemy2.transform.position.x, 12f, -5f);
		enemy3.transform.position = new Vector3 (enemy3.transform.position.x, 17f, -5f);
		cube.transform.position = new Vector3 (0f, -2.7f, -5f);
		cam.transform.position = new Vector3 (0f, 0f, -10f);

		SetEnable ();

		// Kinematic with no gravity and no velocity, the dropping enemy hangs still at y 8; its
		// controller is switched off just after.
		dropEnemy.rigidbody2D.gravityScale = 0;
		dropEnemy.rigidbody2D.velocity = Vector2.zero;
		dropEnemy.rigidbody2D.isKinematic = true;
		dropEnemy.transform.position = new Vector3 (0f, 8f, -5f);
		dec.enabled = false;
		dec.shineCount = 0;
		redLine.scale = Vector3.zero;
		dec.preparing = false;

		cube.GetComponentInChildren<MeshRenderer>().enabled = true;
		cube.collider2D.enabled = true;
		cube.rigidbody2D.isKinematic = false;
		cube.rigidbody2D.gravityScale = 0;
		cube.rigidbody2D.velocity = Vector2.zero;

		CubeControl._instance.dead = false;
		CubeControl._instance.clickable = true;
		CubeControl._instance.onLeft = CubeControl._instance.onRight = false;
		CubeControl._instance.deadS.enableEmission = false;

		endScreen.SetActive (false);
		Chuo.SetActive (true);
	}

	public void MainGameOn ()
	{
		SetEnable ();
		Chuo.SetActive (true);
		startScreen.SetActive (false);
	}

	public void SetDisable ()
	{
		enemy1.SetActive (false);
		enemy2.SetActive (false);
		enemy3.SetActive (false);
		dropEnemy.SetActive (false);
		redLine.gameObject.SetActive (false);
		lines1.SetActive (false);
		lines2.SetActive (false);
		scoreText.gameObject.SetActive (false);
		cube.SetActive (false);
	}

	public void SetEnable ()
	{
		enemy1.SetActive (true);
		enemy2.SetActive (true);
		enemy3.SetActive (true);
		dropEnemy.SetActive (true);
		redLine.gameObject.SetActive (true);
		lines1.SetActive (true);
		lines2.SetActive (true);
		// Lines placed 20 apart, matching the 20-unit step at which Line moves each one above the
		// camera.
		lines1.transform.position = new Vector3 (0f, 20f, -5f);
		lines2.transform.position = new Vector3 (0f, 0f, -5f);
		scoreText.gameObject.SetActive (true);
		cube.SetActive (true);
	}

	public void CountScore ()
	{
		// Truncates toward zero, e.g. camera y 10 gives 3 and y 3 gives 0.
		score = (int) (cam.transform.position.y * 0.3f);
		scoreText.text = score + string.Empty;
	}
	
	public void Mute(){
		if (muteing) {
			//调为非静音
			AudioListener.volume = 1;
			muteImg.SetSprite("Sound");
			muteing = false;
			// Stored 1 means sound on and 0 means muted, the same meaning Awake reads back.
			SSWPrefs.SetInt ("isMute",1);
		} else {
			//调为静音
			AudioListener.volume = 0;
			muteImg.SetSprite("Mute");
			muteing = true;
			SSWPrefs.SetInt ("isMute",0);
		}
	}
}
