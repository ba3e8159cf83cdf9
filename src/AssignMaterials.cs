/*
 * Paints one cube piece. Rays cast from its center along its six local axes find the sides with no
 * collider beyond them, and only those sides get GameConfig's face materials. Start runs the
 * probe, and the first Update runs it again and applies the result through assignMaterials.
 * GameConfig.ReloadColors calls assignMaterials again whenever colors change. The six flags are
 * the only state these steps share.
 */
using UnityEngine;

public class AssignMaterials : MonoBehaviour
{

	/// <summary>
	/// Each flag starts false and is only ever set to true, so a side found open once stays
	/// painted.
	/// </summary>
	private bool frontMaterial = false;
		
	private bool topMaterial = false;
		
	private bool bottomMaterial = false;
		
	private bool rightMaterial = false;
		
	private bool leftMaterial = false;

	private bool backMaterial = false;

	private bool firstUpdate = true;

	// Use this for initialization
	void Start ()
	{
        // The rays follow the piece's current local axes and have no length limit, so a side
        // counts as covered if any collider lies anywhere along that line.
        Ray forwardRay = new Ray(transform.position, transform.forward);
        Ray backRay = new Ray(transform.position, -transform.forward);
        Ray rightRay = new Ray(transform.position, transform.right);
        Ray leftRay = new Ray(transform.position, -transform.right);
        Ray topRay = new Ray(transform.position, transform.up);
        Ray bottomRay = new Ray(transform.position, -transform.up);

        // The mapping is crossed: an open forward ray flags the back side, and an open back ray
        // flags the front side.
        if (!Physics.Raycast(forwardRay))
        {
            this.backMaterial = true;
        }
		
		if (!Physics.Raycast(backRay))
		{
		    this.frontMaterial = true;
		}

        if (!Physics.Raycast(rightRay))
        {
            this.rightMaterial = true;
        }

        if (!Physics.Raycast(leftRay))
        {
            this.leftMaterial = true;
        }
		
		if (!Physics.Raycast(topRay))
		{
		    this.topMaterial = true;
		}
		
		if (!Physics.Raycast(bottomRay))
		{
		    this.bottomMaterial = true;
		}
	}

    // Update is called once per frame
    void Update()
    {
        // Runs only on the first frame. Because flags are only set, this repeat can add sides that
        // Start missed but can never clear one.
        if (firstUpdate)
        {
            Ray forwardRay = new Ray(transform.position, transform.forward);
            Ray backRay = new Ray(transform.position, -transform.forward);
            Ray rightRay = new Ray(transform.position, transform.right);
            Ray leftRay = new Ray(transform.position, -transform.right);
            Ray topRay = new Ray(transform.position, transform.up);
            Ray bottomRay = new Ray(transform.position, -transform.up);

            if (!Physics.Raycast(forwardRay))
            {
                this.backMaterial = true;
            }

            if (!Physics.Raycast(backRay))
            {
                this.frontMaterial = true;
            }

            if (!Physics.Raycast(rightRay))
            {
                this.rightMaterial = true;
            }

            if (!Physics.Raycast(leftRay))
            {
                this.leftMaterial = true;
            }

            if (!Physics.Raycast(topRay))
            {
                this.topMaterial = true;
            }

            if (!Physics.Raycast(bottomRay))
            {
                this.bottomMaterial = true;
            }

            assignMaterials();

            firstUpdate = false;
        }
    }

	public void assignMaterials()
	{
        // Slots are fixed as right 0, top 1, left 2, bottom 3, front 4 and back 5. A flagged side
        // whose slot lies past the renderer's material count throws, and unflagged slots keep what
        // they had.
        Material[] mats = this.renderer.materials;
        Material[] sharedMats = this.renderer.sharedMaterials;

		if (this.rightMaterial)
		{
            mats[0] = GameConfig.GetInstance().rightMaterial;

		}
		
		if (this.topMaterial)
		{
            mats[1] = GameConfig.GetInstance().topMaterial;
		}
		
		if (this.leftMaterial)
		{
            mats[2] = GameConfig.GetInstance().leftMaterial;
		}
		
		if (this.bottomMaterial)
		{
            mats[3] = GameConfig.GetInstance().bottomMaterial;
		}
		
		if (this.frontMaterial)
		{
            mats[4] = GameConfig.GetInstance().frontMaterial;
		}

        if (this.backMaterial)
        {
            mats[5] = GameConfig.GetInstance().backMaterial;
        }
		// The array is written back because edits to the array read from materials do not reach
		// the renderer by themselves.
		this.renderer.materials = mats;
	}
}
