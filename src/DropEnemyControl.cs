using UnityEngine;

public class DropEnemyControl : MonoBehaviour {
	public static DropEnemyControl _instance;
	private tk2dSprite thisSp;

	public tk2dSprite redLine;

	private BoxCollider2D box;
	private CircleCollider2D circle;

	public Vector3 DropPositon;
	Vector3 boxScale = new Vector3(40f, 40f, 40f);
	Vector3 circleScale = new Vector3(2f, 2f, 2f);
	Vector3 lineScale;
	private float posX;

	public float shineTime;
	public int shineCount;
	public float roundtime;

	public int maxCount;
	public bool preparing;

	//---------------------------------------------------
	//					提前获取组件
	//---------------------------------------------------
	void Awake()
	{
		box = gameObject.GetComponent<BoxCollider2D>();
		circle = gameObject.GetComponent<CircleCollider2D>();
		thisSp = GetComponent<tk2dSprite>();
		// The line's inspector scale is kept so that blinking can restore it after setting it to
		// zero.
		lineScale = redLine.scale;
		Debug.Log(lineScale);
	}

	//---------------------------------------------------
	//					初始化开局
	//---------------------------------------------------
	void Start () {
		_instance = this;
		rigidbody2D.gravityScale = 0;
		rigidbody2D.isKinematic = true;
		// Zero scale hides the line until the first blink.
		redLine.scale = Vector3.zero;
	}

	void Update () {
		//--------------------超出屏幕后以自身为基准损毁--------------------------
		if(transform.localPosition.y < -8f)
		{
			SetDropPos();
		}
	}

	//------------------------改变位置-----------------------
	public void SetDropPos()
	{
		SelectKind();
		thisSp.color = GameManager._instance.GetColor();
		shineCount = 0;
		// While kinematic, the enemy hangs at the top while the line blinks.
		rigidbody2D.isKinematic = true;
		posX = Random.Range(-1f, 1f);
		redLine.transform.position = new Vector3(posX, redLine.transform.position.y, redLine.transform.position.z);

		transform.localPosition = new Vector3(posX, 8.0f, 10.0f);

		Invoke("RedLineShine", roundtime);
		preparing = true;
	}
	//------------------------红线闪烁-------------------------
	void RedLineShine()
	{
		if(preparing)
		{
			if(shineCount < maxCount)
			{
				// shineCount counts only the visible phases. With maxCount 3 the order is show
				// (1), hide, show (2), hide, show (3), and then the next call drops the enemy
				// while the line is still showing.
				if(redLine.scale == Vector3.zero)
				{
					redLine.scale = lineScale;
					shineCount++;
				}
				else if(redLine.scale == lineScale)
				{
					redLine.scale = Vector3.zero;
				}
				Invoke("RedLineShine", shineTime);
			}
			else
			{
				EnemyFall();
			}
		}
	}

	//-------------------------下落--------------------
	void EnemyFall()
	{
		// Clearing preparing makes any RedLineShine call that is still pending do nothing.
		preparing = false;
		rigidbody2D.isKinematic = false;
		rigidbody2D.gravityScale = 2f;
		Invoke("RecycleLine", 0.8f);
	}

	//------------------------红线回收------------------------
	void RecycleLine()
	{
		redLine.scale = Vector3.zero;
	}

	void SelectKind()
	{
		if(Random.Range(0, 2) == 0)
		{
			thisSp.SetSprite("Point");
			thisSp.scale = boxScale;
			box.enabled = true;
			circle.enabled = false;
		}
		else
		{
			thisSp.SetSprite("Circle");
			thisSp.scale = circleScale;
			box.enabled = false;
			circle.enabled = true;
		}
	}
}
