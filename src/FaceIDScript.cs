/*
 * Tags a game object with a Movement.FaceID and adds lookups from a FaceID to a hint rotation and
 * two axis vectors; the component's Start and Update do nothing.
 */
using UnityEngine;
using FaceID = Movement.FaceID;

public class FaceIDScript : MonoBehaviour {

    public FaceID faceID;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

public static class FaceIDExtensions
{
    public static Quaternion getHintRotation (this FaceID faceID)
    {
        // Opposite faces share a result. FRONT, BACK and any other value give 90 degrees about Y,
        // TOP and BOTTOM give 90 degrees about Z, and LEFT and RIGHT give no rotation.
        Quaternion q = Quaternion.Euler(new Vector3(0f, 90f, 0f));

        switch (faceID)
        {
            case FaceID.FRONT:
                return q;
            case FaceID.BACK:
                return Quaternion.Euler(new Vector3(0f, 90f, 0f));
            case FaceID.TOP:
                return Quaternion.Euler(new Vector3(0f, 0f, 90f));
            case FaceID.BOTTOM:
                return Quaternion.Euler(new Vector3(0f, 0f, 90f));
            case FaceID.LEFT:
                return Quaternion.identity;
            case FaceID.RIGHT:
                return Quaternion.identity;
            default:
                return q;
        }
    }

    /// <summary>
    /// FRONT, TOP, LEFT and any other value give world right; BACK, BOTTOM and RIGHT give its
    /// reverse.
    /// </summary>
    public static Vector3 getAxis0 (this FaceID faceID)
    {
        switch (faceID)
        {
            case FaceID.FRONT:
                return Vector3.right;
            case FaceID.BACK:
                return -Vector3.right;
            case FaceID.TOP:
                return Vector3.right;
            case FaceID.BOTTOM:
                return -Vector3.right;
            case FaceID.LEFT:
                return Vector3.right;
            case FaceID.RIGHT:
                return -Vector3.right;
            default:
                return Vector3.right;
        }
    }

    /// <summary>
    /// Only BACK flips to world down; every other face gives world up.
    /// </summary>
    public static Vector3 getAxis1 (this FaceID faceID)
    {
        switch (faceID)
        {
            case FaceID.FRONT:
                return Vector3.up;
            case FaceID.BACK:
                return -Vector3.up;
            default:
                return Vector3.up;
        }
    }
}
