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
    /// <summary>
    /// The rotation for the hint graphic. Front and back share a 90-degree yaw. Top and bottom
    /// share a 90-degree roll. Left, right and any other value get identity or the default yaw.
    /// </summary>
    public static Quaternion getHintRotation (this FaceID faceID)
    {
        Vector3 rot = new Vector3(0f, 90f, 0f);
        Quaternion q = Quaternion.Euler(rot);

        switch (faceID)
        {
            case FaceID.FRONT:
                return q;
            case FaceID.BACK:
                rot = new Vector3(0f, 90f, 0f);
                q = Quaternion.Euler(rot);
                return q;
            case FaceID.TOP:
                rot = new Vector3(0f, 0f, 90f);
                q = Quaternion.Euler(rot);
                return q;
            case FaceID.BOTTOM:
                rot = new Vector3(0f, 0f, 90f);
                q = Quaternion.Euler(rot);
                return q;
            case FaceID.LEFT:
                q = Quaternion.identity;
                return q;
            case FaceID.RIGHT:
                q = Quaternion.identity;
                return q;
            default:
                return q;
        }
    }

    /// <summary>
    /// Front, top and left use +X, while their opposites use -X.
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
    /// Only back flips the up axis. Every other face uses +Y.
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
