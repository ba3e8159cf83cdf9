/*
 * On start, fills the renderer's first six material slots with the face materials set in the
 * inspector, in the order right, top, left, bottom, front, back.
 */
using UnityEngine;

public class Materials : MonoBehaviour {
	
	public static Material red;
    public static Material green;
    public static Material orange;
    public static Material white;
    public static Material blue;
    public static Material yellow;
	
	public Material frontMaterial;
    public Material leftMaterial;
    public Material rightMaterial;
    public Material topMaterial;
    public Material bottomMaterial;
    public Material backMaterial;

	void Start () {
	    // assign materials
        Material[] mats = this.renderer.materials;
        mats[0] = this.rightMaterial;
        mats[1] = this.topMaterial;
        mats[2] = this.leftMaterial;
        mats[3] = this.bottomMaterial;
        mats[4] = this.frontMaterial;
        mats[5] = this.backMaterial;
        // The edited copy is assigned back because changing the array alone leaves the renderer
        // unchanged.
        this.renderer.materials = mats;
	}
	
	void Update () {
	
	}
}
