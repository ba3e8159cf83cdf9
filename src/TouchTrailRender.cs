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
				// The point under the finger is taken 1 unit in front of the camera, before the
				// cube, so the trail is seen over it.
				touches[0].transform.position=Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 1f));
				if(!touches[0].active) touches[0].active=true;
			}else if(touches[0].active) touches[0].active=false;
		}
	}
}
