/*
 * Turns a face when a touch begins on an edge piece while all faces are still; a touch on a corner
 * piece is only logged.
 */
using UnityEngine;

public class TouchMovementTrigger : MonoBehaviour {
	
	//Aux Variables
	
	private GameObject[] vertexCubes;
	private GameObject[] edgeCubes;
	private GameObject[] centralCubes;
	
	bool isTouching=false;
	
	// Use this for initialization
	void Start () {
        vertexCubes = GameObject.FindGameObjectsWithTag("Vertex Cube");
        edgeCubes = GameObject.FindGameObjectsWithTag("Edge Cube");
		centralCubes= GameObject.FindGameObjectsWithTag("Central Cube");
	}
	
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount>0){
			// isTouching lets only the first frame of a touch act; it resets when no finger is
			// down.
			if(!isTouching)
			{
				isTouching=true;
				Ray ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit, 100) && Movement.getState()==Movement.State.STILL){
					foreach(GameObject g in edgeCubes)
					{
						if(hit.transform.Equals(g.transform))
						{
							Debug.Log("EdgeCube Touch");
							// Casts from the touched edge piece's center inward, against the
							// touched surface's normal, and asks each central cube on that line to
							// turn. The first call sets the shared state to ROTATING, so later
							// ones are refused.
							Ray normal=new Ray(g.transform.position, -hit.normal);
							RaycastHit hit2=new RaycastHit();
							foreach(GameObject g2 in centralCubes)
							{
								if(g2.collider.Raycast(normal, out hit2, 100))
								{
									Movement m=g2.GetComponent<Movement>();
									m.RotateFace(true, m.keyCodeAH);
								}
							}
						}
					}
					foreach(GameObject g in vertexCubes)
					{
						if(hit.transform.Equals(g.transform))
						{
							Debug.Log("VertexCube Touch");
						}
					}
				}
			}
		}else{
			isTouching=false;
		}
	}
}
