/*
 * Turns left-mouse drags into face turns and camera swings for a cube puzzle whose pieces are
 * tagged as vertex, edge or central cubes. Update runs a state machine kept in gestureState. On
 * the first frame of a press it raycasts from the cursor to learn which kind of piece was grabbed,
 * or falls back to a free camera drag. On later frames of the same press it waits for the cursor
 * to reach a neighbouring piece, then calls Movement.RotateFace on the right central cube or
 * starts a 90 degree camera swing around the world origin. Hint arrows are spawned once per grab
 * and destroyed once the state leaves the three click states.
 */
using UnityEngine;

public class MouseMovementTrigger : MonoBehaviour
{
	/// <summary>
	/// Filled once in Start by tag. Raycast hits are matched against these arrays by transform
	/// equality.
	/// </summary>
	private GameObject[] vertexCubes;
	private GameObject[] edgeCubes;
	private GameObject[] centralCubes;
	
	/// <summary>
	/// Piece under the cursor when the press began. Later frames measure the 1.2 unit neighbour
	/// test from it, and hints are placed around it.
	/// </summary>
	private GameObject firstCube;
	private GameObject secondCude;
	
	/// <summary>
	/// Central cube of the face being turned. It is found by casting a ray from a piece into the
	/// cube and keeping the last central collider that the ray hits.
	/// </summary>
	private GameObject centralCube;
	/// <summary>
	/// The two central cubes whose RotationAxis lies along aVector (dot above 0.2) or against it
	/// (dot below -0.2). A double movement runs only when both were found.
	/// </summary>
	private GameObject centralCubeD0;
	private GameObject centralCubeD1;
	
    /// <summary>
    /// Hint arrow prefabs. Leaving hintArrowCam null turns off hint creation in every click state.
    /// </summary>
    public GameObject hintArrowCam;
    public GameObject hintArrow;
    public GameObject hintArrow90Cam;
    public GameObject hintArrow90;
    /// <summary>
    /// Template instantiated as a scratch copy of the camera, so the end pose of a 90 degree
    /// RotateAround can be computed without moving the real camera.
    /// </summary>
    public Transform empty;

	/// <summary>
	/// hintoffset0 moves the hint origin outward along the grabbed face's normal. hintoffset1 then
	/// pushes each arrow along its own right axis, away from that origin.
	/// </summary>
	public float hintoffset0 = 0;
	public float hintoffset1 = 0;

    /// <summary>
    /// mouseSpeed only scales the axis vector of the vertical tilt. speed1 sets the angle of that
    /// tilt, which is Time.deltaTime * speed1 degrees per frame.
    /// </summary>
    public float mouseSpeed = 200;
    public float speed1 = 200;
	
	/// <summary>
	/// NO_CLICK holds between presses. The three CLICK states hold while a piece is grabbed.
	/// GESTURE_ACTIVATE holds after a turn has fired and blocks further turns until release.
	/// CAMERA_ROTATE is a free drag. CAMERA_AXIS_ROTATE animates a 90 degree swing, and
	/// CAMERA_AXIS_ROTATE_END holds once the swing reaches 90 degrees.
	/// </summary>
	private enum State: int
	{
		NO_CLICK = 0,
		EDGE_CUBE_CLICK,
		VERTEX_CUBE_CLICK,
		CENTRAL_CUBE_CLICK,
		GESTURE_ACTIVATE,
		CAMERA_ROTATE,
		CAMERA_AXIS_ROTATE,
		CAMERA_AXIS_ROTATE_END,
	};
	
	/// <summary>
	/// Starts as NO_CLICK, the enum's zero value.
	/// </summary>
	private State gestureState;
	/// <summary>
	/// Cursor position from the previous sample. CAMERA_ROTATE subtracts the current position from
	/// it to get a per-frame drag.
	/// </summary>
	private Vector3 mousePosition;
	
	/// <summary>
	/// World normal of the face that was first clicked, taken from hit.normal. It orients the hints
	/// and the choice of centralCubeD0 and centralCubeD1.
	/// </summary>
	private Vector3 firstNormalVector;
	
	// camera rotation
	private Vector3 rotateAxis;
	/// <summary>
	/// Degrees of the current swing already applied, clamped to 90.
	/// </summary>
	private float rotated;
	/// <summary>
	/// Exact end pose of the swing, precomputed on a scratch transform and written to the camera
	/// once rotated reaches 90. This drops any drift from the stepwise rotation.
	/// </summary>
	private Vector3 cameraFinalTransformPosition;
	private Quaternion cameraFinalTransformRotation;
    /// <summary>
    /// Swing rate in degrees per second. With the default of 1, a 90 degree swing takes 90 seconds
    /// of frames.
    /// </summary>
    public float speed = 1.0f;

    /// <summary>
    /// Minimum horizontal drag, in screen pixels per frame, before a swipe can count as a side
    /// swing.
    /// </summary>
    public float horizontalGestureSensitivity = 15;
	
    /// <summary>
    /// Arrows spawned for the current grab. createHints goes false once they exist and is reset
    /// when they are destroyed.
    /// </summary>
    private System.Collections.Generic.List<GameObject> hints = new System.Collections.Generic.List<GameObject>();
    private bool createHints = true;

    // Use this for initialization
    void Start()
    {
		// Tags are read only here, so a piece tagged after Start is never recognised.
		vertexCubes = GameObject.FindGameObjectsWithTag("Vertex Cube");
		edgeCubes = GameObject.FindGameObjectsWithTag("Edge Cube");
		centralCubes = GameObject.FindGameObjectsWithTag("Central Cube");
    }

    // Update is called once per frame
    void Update()
    {
        // --- CLICK TEST ---
        if (Input.GetMouseButton(0))
        {
			// Rebuilt every frame the button is held, so each branch tests whatever is currently
			// under the cursor.
			Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			// First frame of a press: classify what was clicked.
			if (gestureState.Equals(State.NO_CLICK))
			{
				// A piece can be grabbed only within 100 units and while Movement reports STILL.
				// Otherwise the code below falls through to a camera drag.
				if (Physics.Raycast (ray, out hit, 100) && Movement.getState() == Movement.State.STILL) {
				   
					// --- CLICK EDGE CUBE ---
					if (gestureState.Equals(State.NO_CLICK)) {
						// Edge grab. The ray from the edge's centre along -hit.normal points into
						// the cube, so it meets the central cube of the clicked face. For example,
						// with RotationAxis (0,1,0) and an aligned normal of (0,0,1), aVector is
						// (1,0,0). A central cube with axis (1,0,0) becomes D0, one with (-1,0,0)
						// becomes D1, and those with dot 0 are skipped.
						foreach (GameObject cube in edgeCubes) {
							
							if (hit.transform.Equals (cube.transform)) {
								Debug.Log ("EdgeCube Click");
								firstCube = cube;
								
								firstNormalVector = hit.normal;
								
								Ray centralRay = new Ray (cube.transform.position, -hit.normal);
								RaycastHit centralHit = new RaycastHit ();
								
								foreach (GameObject centralNode in centralCubes) {
									if (centralNode.collider.Raycast (centralRay, out centralHit, 100)) {
										centralCube = centralNode;
									}
								}
								
								centralCubeD0 = null;
								centralCubeD1 = null;
								Movement centralCubeMovement = centralCube.GetComponent<Movement>();
								Vector3 aVector = Vector3.Cross(centralCubeMovement.RotationAxis, Utils.GetWorldDirectionAligment(firstNormalVector));
								
								foreach (GameObject centralNode in centralCubes) {
									Movement secondCentralCubeMovement = centralNode.GetComponent<Movement>();
									
									if(Vector3.Dot(aVector, secondCentralCubeMovement.RotationAxis) > 0.2f) {
										centralCubeD0 = centralNode;
										
									} else if (Vector3.Dot(aVector, secondCentralCubeMovement.RotationAxis) < -0.2f) {
										centralCubeD1 = centralNode;
									}
								}
								
								// The break stops the scan at the first match. The NO_CLICK checks
								// that follow then skip the vertex and central tests.
								gestureState = State.EDGE_CUBE_CLICK;
								break;
							}
						}
					}
					
					// --- CLICK VERTEX CUBE ---
					if (gestureState.Equals(State.NO_CLICK)) {
						// Tested only if no edge matched, so a single hit selects at most one
						// piece kind.
						foreach (GameObject cube in vertexCubes) {
		                    
							if (hit.transform.Equals (cube.transform)) {
								Debug.Log ("VertexCube Click");
								firstCube = cube;
								
								firstNormalVector = hit.normal;
								
								gestureState = State.VERTEX_CUBE_CLICK;
								break;
		                    }
		                }
					}

                    // --- CLICK CENTRAL CUBE ---
                    if (gestureState.Equals(State.NO_CLICK))
                    {
                        // A central grab also records the cursor, unlike the other two piece
                        // kinds.
                        foreach (GameObject cube in centralCubes)
                        {

                            if (hit.transform.Equals(cube.transform))
                            {
                                Debug.Log("CentralCube Click");
                                firstCube = cube;

                                mousePosition = Input.mousePosition;

                                firstNormalVector = hit.normal;

                                gestureState = State.CENTRAL_CUBE_CLICK;
                                break;
                            }
                        }
                    }
				}

                // --- CLICK NO CUBE ---
                if (gestureState.Equals(State.NO_CLICK))
                {
                    // Reached when the ray missed, Movement was not STILL, or the hit object
                    // carried none of the three tags. The press becomes a free camera drag.
                    gestureState = State.CAMERA_ROTATE;
                    mousePosition = Input.mousePosition;
                }
				
			} else if (gestureState.Equals(State.EDGE_CUBE_CLICK)) {
                // LookRotation(-normal) points an arrow into the face. rotationPlusDelta is a
                // quarter turn about that forward axis, so rotation through rotation3 face four
                // directions 90 degrees apart. Each ray follows an arrow's right axis for 1 unit
                // to see whether a neighbouring piece lies that way.
                if ( hintArrowCam!=null && createHints && GameConfig.GetInstance().hints)
                {
                    Vector3 firstOrigin = firstCube.transform.position + hintoffset0 * firstNormalVector;

                    Vector3 alignment = Utils.GetWorldDirectionAligment(firstNormalVector);

                    Quaternion rotation = Quaternion.identity;
                    Quaternion rotation1 = Quaternion.identity;
                    Quaternion rotation2 = Quaternion.identity;
                    Quaternion rotation3 = Quaternion.identity;

                    Debug.Log(alignment);

                    // compute first rotation
                    rotation = Quaternion.LookRotation(-firstNormalVector);


                    // compute remaining rotations
                    Quaternion rotationPlusDelta = Quaternion.AngleAxis(90.0F, rotation * Vector3.forward); // acho que é rotation * Vector3.forward pois essa é a posição relativa da transformada e não do mundo como obtida no Quaternion.LookRotation

                    rotation1 = rotationPlusDelta * rotation;
                    rotation2 = rotationPlusDelta * rotation1;
                    rotation3 = rotationPlusDelta * rotation2;



                    Ray ray1 = new Ray(firstCube.transform.position, rotation * Vector3.right);
                    Ray ray2 = new Ray(firstCube.transform.position, rotation1 * Vector3.right);
                    Ray ray3 = new Ray(firstCube.transform.position, rotation2 * Vector3.right);
                    Ray ray4 = new Ray(firstCube.transform.position, rotation3 * Vector3.right);

                    GameObject hint1fab = hintArrow;
                    GameObject hint2fab = hintArrow;
                    GameObject hint3fab = hintArrow;
                    GameObject hint4fab = hintArrow;

                    // A clear side gets hintArrow90Cam, and the opposite arrow (two quarter turns
                    // away) gets hintArrowCam. Later checks overwrite earlier ones. If only ray1
                    // is clear, arrow 1 gets 90Cam, arrow 3 gets Cam, and arrows 2 and 4 keep
                    // hintArrow.
                    if (!Physics.Raycast(ray1, 1))
                    {
                        hint1fab = hintArrow90Cam;
                        hint3fab = hintArrowCam;
                    }

                    if (!Physics.Raycast(ray2, 1))
                    {
                        hint2fab = hintArrow90Cam;
                        hint4fab = hintArrowCam;
                    }

                    if (!Physics.Raycast(ray3, 1))
                    {
                        hint3fab = hintArrow90Cam;
                        hint1fab = hintArrowCam;
                    }

                    if (!Physics.Raycast(ray4, 1))
                    {
                        hint4fab = hintArrow90Cam;
                        hint2fab = hintArrowCam;
                    }

                    // Rotation is set before position because the offset uses each arrow's rotated
                    // right axis.
                    GameObject hint1 = Instantiate(hint1fab) as GameObject;
                    GameObject hint2 = Instantiate(hint2fab) as GameObject;
                    GameObject hint3 = Instantiate(hint3fab) as GameObject;
                    GameObject hint4 = Instantiate(hint4fab) as GameObject;

                    hint1.transform.rotation = rotation;
                    hint2.transform.rotation = rotation1;
                    hint3.transform.rotation = rotation2;
                    hint4.transform.rotation = rotation3;


                    hint1.transform.position = firstOrigin + hintoffset1 * hint1.transform.right;
                    hint2.transform.position = firstOrigin + hintoffset1 * hint2.transform.right;
                    hint3.transform.position = firstOrigin + hintoffset1 * hint3.transform.right;
                    hint4.transform.position = firstOrigin + hintoffset1 * hint4.transform.right;
                    
                    hint1.active = true;
                    hint2.active = true;
                    hint3.active = true;
                    hint4.active = true;

                    hints.Add(hint1);
                    hints.Add(hint2);
                    hints.Add(hint3);
                    hints.Add(hint4);

                    // Stops this block from spawning arrows again on every frame of the same grab.
                    createHints = false;
                }

                // Later frames of an edge grab: check whether the cursor has moved onto a
                // neighbouring piece.
                if (Physics.Raycast(ray, out hit, 100) && Movement.getState() == Movement.State.STILL) {
					
					// --- 100% RIGHT TEST ---
					foreach (GameObject cube in vertexCubes) {
	                    
						// Dragging onto a vertex turns the face. The turn direction comes from the
						// sign of cross(v1, v2) against the central cube's RotationAxis. With v1 =
						// (1,0,0) and v2 = (1,0,1), the cross is (0,-1,0). Against axis (0,1,0)
						// the dot is -1, so keyCodeH is used. A dot of 0 or more uses keyCodeAH.
						if (hit.transform.Equals (cube.transform)) {
							
							// It's not exactly "one move one piece"
							if ((hit.transform.position - firstCube.transform.position).magnitude < 1.2) {
								// Both vectors are taken from the face centre, so their cross
								// product is normal to the face and its sign follows the drag
								// direction around the centre.
								Vector3 v1 = firstCube.transform.position - centralCube.transform.position;
								Vector3 v2 = cube.transform.position - centralCube.transform.position;
								
								Vector3 VN = Vector3.Cross(v1, v2);
								
								Movement centralCubeMovement = centralCube.GetComponent<Movement>();
								float dotProduct = Vector3.Dot(centralCubeMovement.RotationAxis, VN);
                                if (dotProduct >= 0)
                                {
                                    centralCubeMovement.RotateFace(true, centralCubeMovement.keyCodeAH);
                                }
                                else
                                {
                                    centralCubeMovement.RotateFace(true, centralCubeMovement.keyCodeH);
                                }
								
								// Blocks any further turn until the button is released.
								gestureState = State.GESTURE_ACTIVATE;
								break;
	                       	}
	                  	}
					}
					
					// --- WRONG TEST ---
					if (Movement.getState() == Movement.State.STILL) {
						// Dragging from an edge onto a nearby central cube swings the camera
						// instead of turning one face. When doubleMovement is on and both side
						// centres exist, those two faces turn together. They use keyCodeDoubleH if
						// the target is the grabbed face's own centre, and keyCodeDoubleAH
						// otherwise.
						foreach (GameObject cube in centralCubes) {
		                    
							if (hit.transform.Equals (cube.transform)) {
								
								// It's not exactly "one move one piece"
								if ((hit.transform.position - firstCube.transform.position).magnitude < 1.2) {
									gestureState = State.GESTURE_ACTIVATE;
	
									if(GameConfig.GetInstance().doubleMovement && centralCubeD0 != null && centralCubeD1 != null) {
										Movement centralCubeMovement = centralCubeD0.GetComponent<Movement>();
										Movement secondCentralCubeMovement = centralCubeD1.GetComponent<Movement>();
										
										if(cube == centralCube) {
											centralCubeMovement.RotateFace(true, centralCubeMovement.keyCodeDoubleH);
											secondCentralCubeMovement.RotateFace(true, secondCentralCubeMovement.keyCodeDoubleH);
										} else {
											centralCubeMovement.RotateFace(true, centralCubeMovement.keyCodeDoubleAH);
											secondCentralCubeMovement.RotateFace(true, secondCentralCubeMovement.keyCodeDoubleAH);
										}
									}
									
									// camera rotation
									rotateAxis = -Vector3.Cross(firstCube.transform.position, cube.transform.position);
									// rotateAxis is perpendicular to both piece positions as seen
									// from the world origin, which is also the pivot of
									// RotateAround, so the swing moves the view from one piece
									// toward the other.
									rotated = 0;
									
									// The scratch copy is rotated the full 90 degrees at once. Its
									// pose is stored as the swing target, and the copy is then
									// destroyed.
									Transform cameraCopy = Instantiate(empty) as Transform;
									cameraCopy.rotation = Camera.mainCamera.transform.rotation;
									cameraCopy.position = Camera.mainCamera.transform.position;
									
									cameraCopy.RotateAround(Vector3.zero, rotateAxis, 90);
									cameraFinalTransformPosition = cameraCopy.position;
									cameraFinalTransformRotation = cameraCopy.rotation;                    
									
									Destroy(cameraCopy.gameObject);
									
									// Overwrites the GESTURE_ACTIVATE set above, so the swing
									// animation takes over on this same frame.
									gestureState = State.CAMERA_AXIS_ROTATE;
		                            break;
		                        }
		                    }
						}

					}
				}
			} else if (gestureState.Equals(State.VERTEX_CUBE_CLICK)) {
                // Same arrow layout as the edge case, but a clear side only switches its own arrow
                // to hintArrow90. The opposite arrow is left alone.
                if (hintArrowCam != null && createHints && GameConfig.GetInstance().hints)
                {
                    Vector3 firstOrigin = firstCube.transform.position + hintoffset0 * firstNormalVector;

                    Vector3 alignment = Utils.GetWorldDirectionAligment(firstNormalVector);

                    Quaternion rotation = Quaternion.identity;
                    Quaternion rotation1 = Quaternion.identity;
                    Quaternion rotation2 = Quaternion.identity;
                    Quaternion rotation3 = Quaternion.identity;

                    Debug.Log(alignment);

                    // compute first rotation
                    rotation = Quaternion.LookRotation(-firstNormalVector);


                    // compute remaining rotations
                    Quaternion rotationPlusDelta = Quaternion.AngleAxis(90.0F, rotation * Vector3.forward); // acho que é rotation * Vector3.forward pois essa é a posição relativa da transformada e não do mundo como obtida no Quaternion.LookRotation

                    rotation1 = rotationPlusDelta * rotation;
                    rotation2 = rotationPlusDelta * rotation1;
                    rotation3 = rotationPlusDelta * rotation2;



                    Ray ray1 = new Ray(firstCube.transform.position, rotation * Vector3.right);
                    Ray ray2 = new Ray(firstCube.transform.position, rotation1 * Vector3.right);
                    Ray ray3 = new Ray(firstCube.transform.position, rotation2 * Vector3.right);
                    Ray ray4 = new Ray(firstCube.transform.position, rotation3 * Vector3.right);

                    GameObject hint1fab = hintArrow;
                    GameObject hint2fab = hintArrow;
                    GameObject hint3fab = hintArrow;
                    GameObject hint4fab = hintArrow;

                    if (!Physics.Raycast(ray1, 1))
                    {
                        hint1fab = hintArrow90;
                    }

                    if (!Physics.Raycast(ray2, 1))
                    {
                        hint2fab = hintArrow90;
                    }

                    if (!Physics.Raycast(ray3, 1))
                    {
                        hint3fab = hintArrow90;
                    }

                    if (!Physics.Raycast(ray4, 1))
                    {
                        hint4fab = hintArrow90;
                    }

                    GameObject hint1 = Instantiate(hint1fab) as GameObject;
                    GameObject hint2 = Instantiate(hint2fab) as GameObject;
                    GameObject hint3 = Instantiate(hint3fab) as GameObject;
                    GameObject hint4 = Instantiate(hint4fab) as GameObject;

                    hint1.transform.rotation = rotation;
                    hint2.transform.rotation = rotation1;
                    hint3.transform.rotation = rotation2;
                    hint4.transform.rotation = rotation3;


                    hint1.transform.position = firstOrigin + hintoffset1 * hint1.transform.right;
                    hint2.transform.position = firstOrigin + hintoffset1 * hint2.transform.right;
                    hint3.transform.position = firstOrigin + hintoffset1 * hint3.transform.right;
                    hint4.transform.position = firstOrigin + hintoffset1 * hint4.transform.right;

                    hint1.active = true;
                    hint2.active = true;
                    hint3.active = true;
                    hint4.active = true;

                    hints.Add(hint1);
                    hints.Add(hint2);
                    hints.Add(hint3);
                    hints.Add(hint4);

                    createHints = false;
                }

                // Later frames of a vertex grab: a drag onto an edge within 1.2 units turns the
                // face shared by the two pieces.
                if (Physics.Raycast(ray, out hit, 100) && Movement.getState() == Movement.State.STILL) {
					
					// --- RIGHT TEST ---
					foreach (GameObject cube in edgeCubes) {
                        
						if (hit.transform.Equals (cube.transform)) {
							
							// It's not exactly "one move one piece"
							if ((hit.transform.position - firstCube.transform.position).magnitude < 1.2) {
								// Uses the normal of the face now under the cursor. RotateFace
								// runs once for every central collider the ray hits, with the same
								// cross and dot sign rule as the edge-to-vertex drag.
								Ray centralRay = new Ray(cube.transform.position, -hit.normal);
								RaycastHit centralHit = new RaycastHit();
								
								foreach (GameObject centralNode in centralCubes) {
									if (centralNode.collider.Raycast(centralRay, out centralHit, 100)) {
										centralCube = centralNode;
										
										gestureState = State.GESTURE_ACTIVATE;
										
										Vector3 v1 = firstCube.transform.position - centralCube.transform.position;
										Vector3 v2 = cube.transform.position - centralCube.transform.position;
										
										Vector3 VN = Vector3.Cross(v1, v2);
										
										Movement centralCubeMovement = centralCube.GetComponent<Movement>();
										float dotProduct = Vector3.Dot(centralCubeMovement.RotationAxis, VN);

                                        if (dotProduct >= 0)
                                        {
                                            centralCubeMovement.RotateFace(true, centralCubeMovement.keyCodeAH);
                                        }
                                        else
                                        {
                                            centralCubeMovement.RotateFace(true, centralCubeMovement.keyCodeH);
                                        }
								    }
							    }
								// This break runs only when the edge was close enough. A farther
								// edge lets the scan continue.
								break;
						    }
						}
					}
				}
			} else if (gestureState.Equals(State.CAMERA_ROTATE)) {
				// Previous minus current, so dragging right gives a negative x and dragging up
				// gives a negative y.
				Vector3 deltaPosition = mousePosition - Input.mousePosition;

                // Vertical tilting is the default. A 90 degree side swipe is used only when
                // horizontal swipes are enabled, the x movement is at least
                // horizontalGestureSensitivity, and it falls outside the band between -2 times and
                // 2 times the size of the y movement, up or down.
                if (deltaPosition.x<horizontalGestureSensitivity && deltaPosition.x>-horizontalGestureSensitivity || ((deltaPosition.x < 2 * Mathf.Abs(deltaPosition.y)) && (deltaPosition.x > -2 * Mathf.Abs(deltaPosition.y))) || !GameConfig.GetInstance().horizSwipe)
                {
                    // The tilt axis is the camera's right vector scaled by the vertical drag. The
                    // angle itself depends only on speed1 and the frame time.
                    Vector3 rotVector = Camera.mainCamera.transform.right * deltaPosition.y * mouseSpeed;

                    Camera.mainCamera.transform.RotateAround(Vector3.zero, rotVector, Time.deltaTime * speed1);
                }
                else
                {
                    // Side swing. rotateAxis becomes the world axis (of six) most aligned with the
                    // camera's up, and finalForwardVector the world axis most aligned with its
                    // forward by absolute dot. Strict comparisons keep the earlier candidate on
                    // ties.
                    rotateAxis = Vector3.up;
                    Vector3 finalForwardVector = Vector3.up;
                    
                    if (Vector3.Dot(Camera.mainCamera.transform.up, Vector3.right) > Vector3.Dot(Camera.mainCamera.transform.up, rotateAxis))
                    {
                        rotateAxis = Vector3.right;
                    }
                            
                    if (Vector3.Dot(Camera.mainCamera.transform.up, -Vector3.right) > Vector3.Dot(Camera.mainCamera.transform.up, rotateAxis))
                    {
                        rotateAxis = -Vector3.right;
                    }
                    
                    if (Vector3.Dot(Camera.mainCamera.transform.up, Vector3.forward) > Vector3.Dot(Camera.mainCamera.transform.up, rotateAxis))
                    {
                        rotateAxis = Vector3.forward;
                    }
                    
                    if (Vector3.Dot(Camera.mainCamera.transform.up, -Vector3.forward) > Vector3.Dot(Camera.mainCamera.transform.up, rotateAxis))
                    {
                        rotateAxis = -Vector3.forward;
                    }
                    
                    if (Vector3.Dot(Camera.mainCamera.transform.up, -Vector3.up) > Vector3.Dot(Camera.mainCamera.transform.up, rotateAxis))
                    {
                        rotateAxis = -Vector3.up;
                    }

                    if (Mathf.Abs(Vector3.Dot(Camera.mainCamera.transform.forward, Vector3.right)) > Mathf.Abs(Vector3.Dot(Camera.mainCamera.transform.forward, finalForwardVector)))
                    {
                        finalForwardVector = Vector3.right;
                    }
                    
                            
                    if (Mathf.Abs(Vector3.Dot(Camera.mainCamera.transform.forward, -Vector3.right)) > Mathf.Abs(Vector3.Dot(Camera.mainCamera.transform.forward, finalForwardVector)))
                    {
                        finalForwardVector = -Vector3.right;
                    }
                    
                    if (Mathf.Abs(Vector3.Dot(Camera.mainCamera.transform.forward, Vector3.forward)) > Mathf.Abs(Vector3.Dot(Camera.mainCamera.transform.forward, finalForwardVector)))
                    {
                        finalForwardVector = Vector3.forward;
                    }
                    
                    if (Mathf.Abs(Vector3.Dot(Camera.mainCamera.transform.forward, -Vector3.forward)) > Mathf.Abs(Vector3.Dot(Camera.mainCamera.transform.forward, finalForwardVector)))
                    {
                        finalForwardVector = -Vector3.forward;
                    }
                    
                    if (Mathf.Abs(Vector3.Dot(Camera.mainCamera.transform.forward, -Vector3.up)) > Mathf.Abs(Vector3.Dot(Camera.mainCamera.transform.forward, finalForwardVector)))
                    {
                        finalForwardVector = -Vector3.up;
                    }
                    
                    
                    // Determine the right vector
                    if (Vector3.Dot(Camera.mainCamera.transform.up, rotateAxis) < Mathf.Abs(Vector3.Dot(Camera.mainCamera.transform.forward, finalForwardVector)))
                    {
                        // If the camera's up matches its best world axis less closely than its
                        // forward matches its own, the swing turns about the forward axis instead.
                        rotateAxis = finalForwardVector;
                    }
                    
                    
                    rotated = 0;
                    
                    Transform cameraCopy = Instantiate(empty) as Transform;
                    cameraCopy.rotation = Camera.mainCamera.transform.rotation;
                    cameraCopy.position = Camera.mainCamera.transform.position;
                    
                    // The sign of the horizontal drag picks the swing direction. A zero or
                    // leftward move negates the axis.
                    if (deltaPosition.x >= 0)
                    {
                        rotateAxis = -rotateAxis;
                    }
                    
                    cameraCopy.RotateAround(Vector3.zero, rotateAxis, 90);
                    cameraFinalTransformPosition = cameraCopy.position;
                    cameraFinalTransformRotation = cameraCopy.rotation;
                    
                    Destroy(cameraCopy.gameObject);
                    
                    gestureState = State.CAMERA_AXIS_ROTATE;
                }
				// Updated every frame so the next deltaPosition is a per-frame drag, not the total
				// since the press.
				mousePosition = Input.mousePosition;

            } else if (gestureState.Equals(State.CENTRAL_CUBE_CLICK)) {
                // Central grab. All four arrows use hintArrowCam without any neighbour test. Each
                // rotation is read back from the previous arrow's transform.
                Movement firstCubeMovement = firstCube.GetComponent<Movement>();

                if (hintArrowCam != null && createHints && GameConfig.GetInstance().hints)
                {
                    Vector3 firstOrigin = firstCube.transform.position + hintoffset0 * firstNormalVector;

                    GameObject hint1 = Instantiate(hintArrowCam) as GameObject;
                    GameObject hint2 = Instantiate(hintArrowCam) as GameObject;
                    GameObject hint3 = Instantiate(hintArrowCam) as GameObject;
                    GameObject hint4 = Instantiate(hintArrowCam) as GameObject;


                    Vector3 alignment = Utils.GetWorldDirectionAligment(firstNormalVector);

                    Debug.Log(alignment);


                    // compute first rotation
                    hint1.transform.rotation = Quaternion.LookRotation(-firstNormalVector);


                    // compute remaining rotations
                    Quaternion rotationPlusDelta = Quaternion.AngleAxis(90.0F, hint1.transform.forward);

                    hint2.transform.rotation = rotationPlusDelta * hint1.transform.rotation;
                    hint3.transform.rotation = rotationPlusDelta * hint2.transform.rotation;
                    hint4.transform.rotation = rotationPlusDelta * hint3.transform.rotation;
                    

                    hint1.transform.position = firstOrigin + hintoffset1 * hint1.transform.right;
                    hint2.transform.position = firstOrigin + hintoffset1 * hint2.transform.right;
                    hint3.transform.position = firstOrigin + hintoffset1 * hint3.transform.right;
                    hint4.transform.position = firstOrigin + hintoffset1 * hint4.transform.right;

                    hint1.active = true;
                    hint2.active = true;
                    hint3.active = true;
                    hint4.active = true;

                    hints.Add(hint1);
                    hints.Add(hint2);
                    hints.Add(hint3);
                    hints.Add(hint4);

                    createHints = false;
                }
				
				// Unlike the other branches, this path does not require Movement to be STILL.
				if (Physics.Raycast(ray, out hit, 100)) {
					
					// --- RIGHT TEST ---
					foreach (GameObject cube in edgeCubes) {
                        
						// Check if we are clicking on a edge cube
						if (hit.transform.Equals (cube.transform)) {
							
							// It's not exactly "one move one piece"
							if ((hit.transform.position - firstCube.transform.position).magnitude < 1.2f) {
								// Casts from the reached edge along the grabbed centre's
								// RotationAxis to find centralCube. The last central collider hit
								// wins.
								Ray centralRay = new Ray(cube.transform.position, firstCubeMovement.RotationAxis);
								RaycastHit centralHit = new RaycastHit();
								
								foreach (GameObject centralNode in centralCubes) {
									if (centralNode.collider.Raycast(centralRay, out centralHit, 100)) {
										
										centralCube = centralNode;
									}
								}
								
								centralCubeD0 = null;
								centralCubeD1 = null;
								Movement centralCubeMovement = centralCube.GetComponent<Movement>();
								// D0 and D1 are chosen with the opposite signs to the edge-grab
								// path: D0 for dot below -0.2, D1 for dot above 0.2.
								Vector3 aVector = Vector3.Cross(centralCubeMovement.RotationAxis, Utils.GetWorldDirectionAligment(firstNormalVector));
								
								foreach (GameObject centralNode in centralCubes) {
									Movement secondCentralCubeMovement = centralNode.GetComponent<Movement>();
									
									if(Vector3.Dot(aVector, secondCentralCubeMovement.RotationAxis) < -0.2f) {
										centralCubeD0 = centralNode;
										
									} else if (Vector3.Dot(aVector, secondCentralCubeMovement.RotationAxis) > 0.2f) {
										centralCubeD1 = centralNode;
									}
								}
								
								gestureState = State.GESTURE_ACTIVATE;
								
								// The double movement here always uses keyCodeDoubleAH on both
								// side centres.
								if(GameConfig.GetInstance().doubleMovement && centralCubeD0 != null && centralCubeD1 != null) {
									Movement centralCubeMov = centralCubeD0.GetComponent<Movement>();
									Movement secondCentralCubeMov = centralCubeD1.GetComponent<Movement>();
									
									centralCubeMov.RotateFace(true, centralCubeMov.keyCodeDoubleAH);
									secondCentralCubeMov.RotateFace(true, secondCentralCubeMov.keyCodeDoubleAH);
								}
								
								// camera rotation
								rotateAxis = -Vector3.Cross(firstCube.transform.position, cube.transform.position);
								// Camera swing computed the same way as the edge-to-central case,
								// with the reached edge as the target piece.
								rotated = 0;
								
								Transform cameraCopy = Instantiate(empty) as Transform;
								cameraCopy.rotation = Camera.mainCamera.transform.rotation;
								cameraCopy.position = Camera.mainCamera.transform.position;
								
								cameraCopy.RotateAround(Vector3.zero, rotateAxis, 90);
								cameraFinalTransformPosition = cameraCopy.position;
								cameraFinalTransformRotation = cameraCopy.rotation;
								
								Destroy(cameraCopy.gameObject);
								
								gestureState = State.CAMERA_AXIS_ROTATE;
								break;
	                       	}
			   			}
		        	}
		      	}
		   	}
		} else {
			// On release, every state except a running swing returns to NO_CLICK. The swing
			// therefore finishes on its own, and CAMERA_AXIS_ROTATE_END is cleared here.
			if (!gestureState.Equals(State.CAMERA_AXIS_ROTATE)) {
				gestureState = State.NO_CLICK;
			}
		}
		
		// --- CAMERA LATERAL ROTATION ---
		if (gestureState.Equals(State.CAMERA_AXIS_ROTATE) || gestureState.Equals(State.CAMERA_AXIS_ROTATE_END)) {
			// Runs after the input handling on every frame. With speed 180 at 60 frames per
			// second, each frame adds 3 degrees, so 90 is reached after 30 frames.
			float velocity = Time.deltaTime*this.speed;
			rotated += velocity;
            
			// The final step is not applied partially. The camera snaps to the stored pose, which
			// matches a full 90 degree turn. In the END state this snap repeats each frame until
			// release.
			if (rotated >= 90) {
				rotated = 90;
				gestureState = State.CAMERA_AXIS_ROTATE_END;
				
				Camera.mainCamera.transform.rotation = cameraFinalTransformRotation;
				Camera.mainCamera.transform.position = cameraFinalTransformPosition;
			} else {
				Camera.mainCamera.transform.RotateAround(Vector3.zero, rotateAxis, velocity);
			}
		}

        // Any state other than the three click states removes the arrows and re-arms creation, so
        // a new grab spawns a fresh set.
        if (!gestureState.Equals(State.CENTRAL_CUBE_CLICK) && !gestureState.Equals(State.EDGE_CUBE_CLICK) && !gestureState.Equals(State.VERTEX_CUBE_CLICK))
        {
            foreach (GameObject hint in hints)
            {
                Destroy(hint);
            }

            hints.Clear();
            createHints = true;
        }

    }
}
