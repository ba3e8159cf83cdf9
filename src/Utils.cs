/*
 * Picks which of the six world axes points closest to a vector, by largest dot product.
 */
using UnityEngine;

public class Utils {
	
	static public Vector3 GetWorldDirectionAligment(Vector3 x)
	{
		// Ties keep the earlier candidate, with up first; a zero vector returns up.
		Vector3 best=Vector3.up;
		

		if(Vector3.Dot(x, Vector3.right)>Vector3.Dot(x, best)){
			best=Vector3.right;
		}
		if(Vector3.Dot(x, -Vector3.right)>Vector3.Dot(x, best)){
			best=-Vector3.right;
		}
		if(Vector3.Dot(x, Vector3.forward)>Vector3.Dot(x, best)){
			best=Vector3.forward;
		}
		if(Vector3.Dot(x, -Vector3.forward)>Vector3.Dot(x, best)){
			best=-Vector3.forward;
		}
		if(Vector3.Dot(x, -Vector3.up)>Vector3.Dot(x, best)){
			best=-Vector3.up;
		}
		return best;
	}
}
