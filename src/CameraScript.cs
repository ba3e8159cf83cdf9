/*
 * Orbits the camera around the world origin with the arrow keys and changes the main camera's
 * orthographic size with Minus and Equals. Every frame it also keeps cubeColider at the origin,
 * turned to match the view.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

    public GameObject cubeColider;
    public float speed0 = 20f;
    public float speed1 = 20f;
    public float mouseSpeed = 10f;
    public float touchSpeed = 2f;
    private Vector3 mousePosition;
    private Vector2 touchPosition;

	// Use this for initialization
	void Start ()
	{
        transform.rotation = Quaternion.LookRotation(Vector3.zero - transform.position);
    }

	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.UpArrow))
		{
            // RotateAround moves and turns the camera together, so it keeps facing the origin. At
            // a speed1 of 20 and 60 frames per second, each frame turns about 0.33 degrees.
            transform.RotateAround(Vector3.zero, transform.right, Time.deltaTime*speed1);
		}
		
		if (Input.GetKey(KeyCode.DownArrow))
		{
            transform.RotateAround(Vector3.zero, -transform.right, Time.deltaTime * speed1);
		}
		
		if (Input.GetKey(KeyCode.RightArrow))
		{
            transform.RotateAround(Vector3.zero, transform.up, Time.deltaTime * speed1);
		}
		
		if (Input.GetKey(KeyCode.LeftArrow))
		{
            transform.RotateAround(Vector3.zero, -transform.up, Time.deltaTime * speed1);
		}

        // When both keys are held, Minus wins and the else-if skips zooming in.
        if (Input.GetKey(KeyCode.Minus))
        {
            // Zoom steps 0.1 per frame. Zooming in stops at size 1, as the zoom-in button does, so
            // the view can't collapse or flip.
            Camera.mainCamera.orthographicSize += 0.1f;
        }
        else if (Input.GetKey(KeyCode.Equals))
        {
            Camera.mainCamera.orthographicSize -= 0.1f;
            if (Camera.mainCamera.orthographicSize < 1f)
            {
                Camera.mainCamera.orthographicSize = 1f;
            }
        }

        if (this.cubeColider != null)
        {
            this.cubeColider.transform.position = Vector3.zero;
            // Its forward follows the camera's up, and its up is the reverse of the camera's view
            // direction.
            this.cubeColider.transform.rotation = Quaternion.LookRotation(transform.up, -transform.forward);
        }

	}
}
