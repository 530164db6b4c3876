/*
 * Each frame raises the camera's y to the cube's y when the cube is higher, so the camera never
 * moves down.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	public Transform cube;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		SetPos();
	}

	void SetPos()
	{
		if(transform.position.y < cube.position.y)
		{
			transform.position = new Vector3(transform.position.x, cube.position.y, transform.position.z);
		}
	}
}
