/*
 * Turns one face of the cube around its center piece. Start picks the axis from the side with
 * nothing beyond it; a key press aims a 90-degree target and gathers the eight surrounding pieces
 * by raycasts; later calls animate them there. The turn state, the double-turn flags and the speed
 * are static and shared by all faces, so a new turn starts only while that state is STILL. A
 * double turn takes two presses, which may be on different faces, and both halves animate together
 * after the second. Turns started with register true are recorded with the Solver.
 */
using UnityEngine;

public class Movement : MonoBehaviour {
	
	//Aux Variables
	private GameObject[] vertexCubes;
	private GameObject[] edgeCubes;
	public enum FaceID{FRONT, BACK, RIGHT, LEFT, TOP, BOTTOM};
	/// <summary>
	/// Set in Start from the open side; keeps its assigned value if all six rays hit something.
	/// </summary>
	public FaceID faceID;
	public enum State{STILL, ROTATING, DOUBLE_ROTATING};
	private GameConfig gameConfig;
	private GameObject[] attached;
	private Quaternion toRotation;
	private bool skip=false;

	//State Control Variables
	private static State state=State.STILL;
	
	public KeyCode keyCodeAH=KeyCode.A;
	public KeyCode keyCodeH=KeyCode.Alpha1;
	public KeyCode keyCodeDoubleAH=KeyCode.S;
	public KeyCode keyCodeDoubleH=KeyCode.Alpha2;
	
	/// <summary>
	/// Marks a face with a turn or double-turn half still to animate.
	/// </summary>
	private bool turning=false;
	/// <summary>
	/// 1 or 2 while this face holds that half of a double turn, else 0; half 2 reverses the
	/// direction.
	/// </summary>
	private int doubleHalf;
	/// <summary>
	/// Static, so the two presses of a double turn may come from different faces. The first press
	/// sets firstHalfPressed, the second sets secondHalfPressed and starts the shared
	/// DOUBLE_ROTATING state.
	/// </summary>
	private static bool firstHalfPressed=false;
	private static bool secondHalfPressed=false;
	
	/// <summary>
	/// true rotates the attached pieces about +rotationAxis, false about -rotationAxis; the same
	/// value goes to the Solver.
	/// </summary>
	private bool aH=true;
	
	private Vector3 rotationAxis=Vector3.forward;
	
	private bool isGameConfigNull=true;
	private static float speed=1f;
	public static void SetSpeed(float speed){
		Movement.speed=speed;
	}
	void Start () {
        vertexCubes = GameObject.FindGameObjectsWithTag("Vertex Cube");
        edgeCubes = GameObject.FindGameObjectsWithTag("Edge Cube");
		// The first of these rays that hits nothing points out of the cube, and the face turns
		// about the opposite world axis: a clear forward ray gives -forward and BACK.
		Ray front=new Ray(transform.position, transform.forward);
		Ray back=new Ray(transform.position, -transform.forward);
		Ray left=new Ray(transform.position, transform.right);
		Ray right=new Ray(transform.position, -transform.right);
		Ray top=new Ray(transform.position, transform.up);
		Ray bottom=new Ray(transform.position, -transform.up);
		if(!Physics.Raycast(front)){
				rotationAxis=-Vector3.forward;
				faceID=FaceID.BACK;
		}else if(!Physics.Raycast(back)){
				rotationAxis=Vector3.forward;
				faceID=FaceID.FRONT;
		}else if(!Physics.Raycast(left)){
				rotationAxis=-Vector3.right;
				faceID=FaceID.RIGHT;
		}else if(!Physics.Raycast(right)){
				rotationAxis=Vector3.right;
				faceID=FaceID.LEFT;
		}else if(!Physics.Raycast(top)){
				rotationAxis=-Vector3.up;
				faceID=FaceID.TOP;
		}else if(!Physics.Raycast(bottom)){
				rotationAxis=Vector3.up;
				faceID=FaceID.BOTTOM;
		}
	}
	
	public Vector3 RotationAxis{ get{return rotationAxis;}}
	
	public void RotateFace(bool keyDown, KeyCode keyCodeNow)
	{
		RotateFace(keyDown, keyCodeNow, true);
	}
	public void RotateFace(bool keyDown, KeyCode keyCodeNow, bool register)
	{
		RotateFace(keyDown, keyCodeNow, register, false);
	}
	public void RotateFace(bool keyDown, KeyCode keyCodeNow, bool register, bool skip)
	{
		// The missing-config error is logged once, as the flag is cleared whether or not the
		// lookup succeeds.
		if(gameConfig==null){
			gameConfig=GameConfig.GetInstance();
			if(gameConfig!=null) isGameConfigNull=false;
		}
		if(isGameConfigNull){
			Debug.LogError("No Game Config! Create an empty object with the GameConfig script");
			isGameConfigNull=false;
		}
		// keyDown only starts a turn while STILL; the animation runs on later calls with keyDown
		// false. No single turn starts while the first half of a double turn waits for its second.
		if(keyDown){
			if(state==State.STILL && !(firstHalfPressed && (keyCodeNow==keyCodeH||keyCodeNow==keyCodeAH))){
				this.skip=skip;
				if(keyCodeNow==keyCodeH||keyCodeNow==keyCodeAH)
				{
					state=State.ROTATING;
					turning = true;
				}else if(keyCodeNow==keyCodeDoubleH||keyCodeNow==keyCodeDoubleAH)
				{
					// A first double press only arms this face and leaves the state STILL, so
					// nothing moves yet; the next double press, on any face, sets DOUBLE_ROTATING.
					if(!firstHalfPressed && !secondHalfPressed){
						firstHalfPressed=true;
						turning=true;
						doubleHalf=1;
					}else if(!secondHalfPressed)
					{
						state=State.DOUBLE_ROTATING;
						secondHalfPressed = true;
						turning=true;
						doubleHalf=2;
					}
				}
				if(gameConfig.faceClick1!=null && GameConfig.GetInstance().sfx){
                    AudioSource.PlayClipAtPoint(gameConfig.faceClick1, Vector3.zero);
                }

                // keyCodeAH turns +90 about rotationAxis with aH true, and keyCodeH turns about
                // -rotationAxis with aH false. The double keys do the same on their first half and
                // the reverse on the second, e.g. keyCodeDoubleH as half 2 gives +rotationAxis.
                Quaternion rQuaternion = Quaternion.AngleAxis(90, rotationAxis);

				aH=true;
				if(doubleHalf==2)
				{
					rQuaternion=Quaternion.AngleAxis(90, -rotationAxis);
					aH=false;
				}
				if(keyCodeNow==keyCodeH||keyCodeNow==keyCodeDoubleH)
				{
					if(doubleHalf==2){
						rQuaternion=Quaternion.AngleAxis(90, rotationAxis);
						aH=true;
					}else{
						rQuaternion=Quaternion.AngleAxis(90, -rotationAxis);
						aH=false;
					}
				}

				// Each half of a double turn becomes its own entry.
				if(register){
					Solver.RegisterMovementAction(this, aH);
				}
                toRotation = rQuaternion * transform.rotation;
				
				Debug.Log(toRotation);
				Debug.Log(toRotation.eulerAngles);
				// Rounding to whole degrees stops float error piling up over many turns, e.g.
				// 89.9997 becomes 90.
				Vector3 newEulerAngles=new Vector3(Mathf.RoundToInt(toRotation.eulerAngles.x), Mathf.RoundToInt(toRotation.eulerAngles.y), Mathf.RoundToInt(toRotation.eulerAngles.z));
				toRotation=Quaternion.Euler(newEulerAngles);
				Debug.Log("toRotation:"+toRotation);
				Debug.Log("toRotation.eulerAngles:"+toRotation.eulerAngles);

                Debug.Log("RotationAxis: "+rotationAxis);
				// Slots 0-3 take edge pieces straight out from the center across the face, and 4-7
				// take corner pieces on the diagonals. LookRotation(rotationAxis) turns local up
				// and right into directions perpendicular to the axis.
				attached=new GameObject[8];
				Ray up=new Ray(transform.position, Quaternion.LookRotation(rotationAxis)*Vector3.up);
				Ray down=new Ray(transform.position, Quaternion.LookRotation(rotationAxis)*-Vector3.up);
				Ray right=new Ray(transform.position, Quaternion.LookRotation(rotationAxis)*Vector3.right);
				Ray left=new Ray(transform.position, Quaternion.LookRotation(rotationAxis)*-Vector3.right);
				// Collider.Raycast tests only that piece, so nearer pieces never block the ray.
				foreach(GameObject g in edgeCubes)
				{
					RaycastHit hit = new RaycastHit();
					if(g.collider.Raycast(up, out hit, 100)) attached[0]=g;
					else if(g.collider.Raycast(down, out hit, 100)) attached[1]=g;
					else if(g.collider.Raycast(right, out hit, 100)) attached[2]=g;
					else if(g.collider.Raycast(left, out hit, 100)) attached[3]=g;
				}
				Ray normal_right_up=new Ray(transform.position, Quaternion.LookRotation(rotationAxis)*(Vector3.up+Vector3.right));
				Ray normal_right_down=new Ray(transform.position, Quaternion.LookRotation(rotationAxis)*(Vector3.up-Vector3.right));
				Ray normal_left_up=new Ray(transform.position, Quaternion.LookRotation(rotationAxis)*(-Vector3.up+Vector3.right));
				Ray normal_left_down=new Ray(transform.position, Quaternion.LookRotation(rotationAxis)*(-Vector3.up-Vector3.right));
				foreach(GameObject g in vertexCubes)
				{
					RaycastHit hit = new RaycastHit();
					if(g.collider.Raycast(normal_right_up, out hit, 100)) attached[4]=g;
					else if(g.collider.Raycast(normal_right_down, out hit, 100)) attached[5]=g;
					else if(g.collider.Raycast(normal_left_up, out hit, 100)) attached[6]=g;
					else if(g.collider.Raycast(normal_left_down, out hit, 100)) attached[7]=g;
				}
			}
		}else if(state==State.ROTATING || state==State.DOUBLE_ROTATING){
			if(turning)
			{
				Quaternion prevRotation= transform.rotation;
				// Each step covers deltaTime*speed of the remaining angle, so the turn slows near
				// the end (speed 1 at 50 fps: 2% per frame). It snaps once under 1 degree is left,
				// or at once when skip is set.
				transform.rotation=Quaternion.Slerp(transform.rotation, toRotation, Time.deltaTime*speed);
				bool termina=false;
				if(Quaternion.Angle(transform.rotation, toRotation)<1f || this.skip)
				{
					transform.rotation=toRotation;
					termina=true;
				}
				
				foreach(GameObject g in attached){
					// Attached pieces turn about the center by the same angle the center moved
					// this step.
					if(aH) g.transform.RotateAround(transform.position, rotationAxis, Quaternion.Angle(prevRotation, transform.rotation));
					else g.transform.RotateAround(transform.position, -rotationAxis, Quaternion.Angle(prevRotation, transform.rotation));
					if(termina){
						// Snapping positions to whole units and angles to whole degrees keeps the
						// pieces aligned for the raycasts of the next turn.
						g.transform.position=new Vector3(Mathf.RoundToInt(g.transform.position.x),Mathf.RoundToInt(g.transform.position.y),Mathf.RoundToInt(g.transform.position.z));
						Vector3 rot=new Vector3(Mathf.RoundToInt(g.transform.rotation.eulerAngles.x), Mathf.RoundToInt(g.transform.rotation.eulerAngles.y), Mathf.RoundToInt(g.transform.rotation.eulerAngles.z));
						g.transform.rotation=Quaternion.Euler(rot);
					}
				}

				if(termina)
				{
					if(state==State.ROTATING)
					{
						if(gameConfig.faceClick0!=null && GameConfig.GetInstance().sfx){
		                    AudioSource.PlayClipAtPoint(gameConfig.faceClick0, Vector3.zero);
		                }
						state=State.STILL;
						turning=false;
						firstHalfPressed=false;
						secondHalfPressed=false;
						doubleHalf=0;
					}else if(doubleHalf==1)
					{
						// First-half face: it stops animating and clears firstHalfPressed, leaving
						// the shared state to the second-half face.
						firstHalfPressed=false;
						doubleHalf=0;
						turning=false;
					}else if(doubleHalf==2)
					{
						// Second-half face: turning stays set, so its next call finishes again at
						// once and lands in the last branch. That branch ends the double turn only
						// after the first-half face has cleared its flag, and until then it
						// repeats on each call.
						secondHalfPressed=false;
						doubleHalf=0;
					}else if(!firstHalfPressed && !secondHalfPressed)
					{
						if(gameConfig.faceClick0!=null && GameConfig.GetInstance().sfx){
		                    AudioSource.PlayClipAtPoint(gameConfig.faceClick0, Vector3.zero);
		                }
						state=State.STILL;
						turning=false;
						firstHalfPressed=false;
						secondHalfPressed=false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only the first of the four keys pressed this frame counts; RotateFace runs every frame, also
	/// without a press, to advance the animation.
	/// </summary>
	void Update ()
	{
		if(gameConfig==null){
			gameConfig=GameConfig.GetInstance();
			if(gameConfig!=null) isGameConfigNull=false;
		}
		if(isGameConfigNull){
			Debug.LogError("No Game Config! Create an empty object with the GameConfig script");
			isGameConfigNull=false;
		}
		bool keyDown=false;
		KeyCode keyCodeNow=keyCodeAH;
		if(Input.GetKeyDown(keyCodeAH))
		{
			keyDown=true;
			keyCodeNow=keyCodeAH;
		}else if(Input.GetKeyDown(keyCodeH)){
			keyDown=true;
			keyCodeNow=keyCodeH;
		}else if(Input.GetKeyDown(keyCodeDoubleH)){
			keyDown=true;
			keyCodeNow=keyCodeDoubleH;
		}else if(Input.GetKeyDown(keyCodeDoubleAH)){
			keyDown=true;
			keyCodeNow=keyCodeDoubleAH;
		}
		
		// A key turn is never skipped; a turn under way keeps the skip it started with.
		RotateFace(keyDown, keyCodeNow, true, false);
	}
	
	/// <summary>
	/// The first half of a double turn that waits for its second counts as a turn under way.
	/// </summary>
	public static State getState(){
		return (firstHalfPressed && state==State.STILL) ? State.DOUBLE_ROTATING : state;
	}
}
