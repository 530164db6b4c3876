using UnityEngine;

public class Line : MonoBehaviour
{	
	public Transform cameraTrans;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Once the camera is 20 or more units above this line, it jumps to 20 above the camera, so
		// the two lines 20 apart keep leapfrogging.
		if (cameraTrans.position.y - transform.position.y >= 20f) {
						transform.position = new Vector3 (transform.position.x, cameraTrans.position.y + 20f, transform.position.z);
				}
	}
}
