/*
 * Recycles an obstacle as the camera climbs. Start gives it a random shape, colour, x in [-1.5,
 * 1.5] and tilt of 0 to 90 degrees. Once the game has started and the camera is 7 or more units
 * above the obstacle, SetPos repeats that setup 8 units above the camera.
 */
using UnityEngine;

public class Enemycontrol : MonoBehaviour {
	public Transform cameraPos;

	private tk2dSprite enemySp;
	private BoxCollider2D box;
	private CircleCollider2D circle;

	Vector3 boxScale = new Vector3(40f, 40f, 40f);
	Vector3 circleScale = new Vector3(2f, 2f, 2f);

	//---------------------------------------------------
	//					提前获取组件
	//---------------------------------------------------
	void Awake()
	{
		box = gameObject.GetComponent<BoxCollider2D>();
		circle = gameObject.GetComponent<CircleCollider2D>();
		enemySp = GetComponent<tk2dSprite>();
	}

	//---------------------------------------------------
	//					初始化开局
	//---------------------------------------------------
	void Start () {
		SelectKind();
		enemySp.color = GameManager._instance.GetColor();
		transform.position = new Vector3(Random.Range(-1.5f, 1.5f), transform.position.y, transform.position.z);
		transform.eulerAngles = new Vector3(0f, 0f, Random.Range(0f, 90f));
	}

	void Update () {
		//--------------------超出屏幕后以自身为基准损毁--------------------------
		if(cameraPos.position.y - transform.position.y >= 7f && GameManager.gameStart)
		{
			// A gap of 7 units moves the enemy; the new spot, 8 above the camera, is then 8 units
			// ahead of it.
			SetPos();
		}
	}

	void SetPos()
	{
		SelectKind();
		enemySp.color = GameManager._instance.GetColor();
		transform.position = new Vector3(Random.Range(-1.5f, 1.5f), cameraPos.position.y + 8f, transform.position.z);
		transform.eulerAngles = new Vector3(0f, 0f, Random.Range(0f, 90f));
	}

	void SelectKind()
	{
		// Circle or square is equally likely. The collider matching the sprite is enabled and the
		// other disabled, so hits follow the visible shape. Here 0 picks the circle, the reverse
		// of DropEnemyControl.
		if(Random.Range(0, 2) == 0)
		{
			enemySp.SetSprite("Circle");
			enemySp.scale = circleScale;
			box.enabled = false;
			circle.enabled = true;
		}
		else
		{
			enemySp.SetSprite("Point");
			enemySp.scale = boxScale;
			box.enabled = true;
			circle.enabled = false;
		}
	}
}
