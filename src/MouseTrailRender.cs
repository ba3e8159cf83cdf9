/*
 * Keeps the trail object under the mouse while the left button is held: just short of whatever the
 * cursor ray hits, else on the cube collider, and hidden otherwise.
 */
using UnityEngine;

public class MouseTrailRender : MonoBehaviour {
	
	public GameObject trail;
	public GameObject cubeColider;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(trail!=null){
			if(Input.GetMouseButton(0)){
				Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit=new RaycastHit();
				if(Physics.Raycast(ray,out hit, 100)){
	                // Backed off 0.4 units toward the camera so the trail sits in front of the hit
	                // surface.
	                trail.transform.position = hit.point-0.4f*ray.direction;
					if(!trail.active) trail.active=true;
	            }else if(cubeColider.collider.Raycast(ray, out hit, 100)){
					trail.transform.position=hit.point;
					if(!trail.active) trail.active=true;
				}else{
					if(trail.active) trail.active=false;
				}
			}else if(trail.active) trail.active=false;
		}
	}
}
