using UnityEngine;

/// <summary>
/// Only the first entry of touches is used, and only for the first finger.
/// </summary>
public class TouchTrailRender : MonoBehaviour {
	
	public GameObject[] touches;
	GameObject defaultTouch;
	
	void Start () {
		if(touches.Length>0)
		{
			defaultTouch=touches[0];
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(defaultTouch!=null){
			if(Input.touchCount>0){
				// ScreenToWorldPoint gets the screen position with z 0, so the point lies on the
				// camera's near position rather than on the cube.
				touches[0].transform.position=Camera.mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
				if(!touches[0].active) touches[0].active=true;
			}else if(touches[0].active) touches[0].active=false;
		}
	}
}
