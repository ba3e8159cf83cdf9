// Stand-in of the Radical helper library: only the member that the scripts call.
using UnityEngine;

public static class Radical
{
	/// <summary>The object's name with its parents' names before it, joined by "/".</summary>
	public static string GetFullName(GameObject gameObject)
	{
		string name = gameObject.name;
		for (Transform t = gameObject.transform.parent; t != null; t = t.parent)
			name = t.gameObject.name + "/" + name;
		return name;
	}
}
