/*
 * Holds the shared settings and face colors as a singleton. Start reads them from PlayerPrefs and
 * calls ReloadColors, which turns each face's color name into a material and a texture. It then
 * repaints every tagged piece through its AssignMaterials component and sets the skybox textures.
 * Save writes the same keys back and runs from OnDestroy, so edits made to the public fields
 * during play persist. Colors are stored by name, and the colors array gives each name the index
 * used in materials and textures.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour
{

    /// <summary>
    /// Set in Start, so GetInstance returns null before then.
    /// </summary>
    private static GameConfig instance;

    /// <summary>
    /// Filled by tag in Start. ReloadColors walks these arrays, so it needs Start to have run and
    /// needs every tagged object to carry AssignMaterials.
    /// </summary>
    private GameObject[] vertexCubes;
    private GameObject[] edgeCubes;
    private GameObject[] centralCubes;

	public AudioClip faceClick0, faceClick1;

    public string frontColorString = string.Empty;
    public string rightColorString = string.Empty;
    public string topColorString = string.Empty;
    public string backColorString = string.Empty;
    public string leftColorString = string.Empty;
    public string bottomColorString = string.Empty;


    public bool doubleMovement = false;
    public bool horizSwipe = false;

    public float rotationSpeed = 10f;
    public float automaticRotationSpeed = 40f;
    public bool sfx = true;
    public bool hints = true;

    // colors map
    public string[] colors =
    {
        "Red",
        "Green",
        "Blue",
        "Orange",
        "Yellow",
        "White",
        "Black"
    };

    // materials
    public Material frontMaterial;
    public Material leftMaterial;
    public Material rightMaterial;
    public Material topMaterial;
    public Material bottomMaterial;
    public Material backMaterial;
    public Material[] materials;
    public Texture2D[] textures;

    public Material borderMaterial;

    public static GameConfig GetInstance()
    {
        return instance;
    }

    public Texture GetTextureByColor(string color)
    {
        int index = 0;

        // A name that is not found, such as Purple, leaves index 0 and yields the first texture. A
        // null color throws on Equals.
        for (int i = 0; i < this.colors.Length; i++)
        {
            if (color.Equals(this.colors[i]))
            {
                index = i;
                break;
            }
        }

        return this.textures[index];
    }

    public Material GetMaterialByColor(string color)
    {
        // Uses the same search as GetTextureByColor: unknown names fall back to index 0, so
        // materials must line up with colors entry for entry.
        int index = 0;

        for (int i = 0; i < this.colors.Length; i++)
        {
            if (color.Equals(this.colors[i]))
            {
                index = i;
                break;
            }
        }

        return this.materials[index];
    }

    public int GetColorIndexByColor (string color)
    {
        // Returns 0 both for the first color and for any name not in the list, so a caller can't
        // tell the two apart.
        int index = 0;

        for (int i = 0; i < this.colors.Length; i++)
        {
            if (color.Equals(this.colors[i]))
            {
                index = i;
                break;
            }
        }

        return index;
    }

    public void ReloadColors ()
    {
        this.frontMaterial = this.GetMaterialByColor(this.frontColorString);
        this.backMaterial = this.GetMaterialByColor(this.backColorString);
        this.topMaterial = this.GetMaterialByColor(this.topColorString);
        this.leftMaterial = this.GetMaterialByColor(this.leftColorString);
        this.rightMaterial = this.GetMaterialByColor(this.rightColorString);
        this.bottomMaterial = this.GetMaterialByColor(this.bottomColorString);

        // A piece that has not yet run its own Start still has all flags false, so this call
        // leaves it unchanged; its first Update applies the colors anyway.
        foreach (GameObject vertexCube in this.vertexCubes)
        {
            AssignMaterials vertexCubeMaterials = vertexCube.GetComponent<AssignMaterials>();
            vertexCubeMaterials.assignMaterials();
        }

        foreach (GameObject edgeCube in this.edgeCubes)
        {
            AssignMaterials edgeCubeMaterials = edgeCube.GetComponent<AssignMaterials>();
            edgeCubeMaterials.assignMaterials();
        }

        foreach (GameObject centralCube in this.centralCubes)
        {
            AssignMaterials centralCubeMaterials = centralCube.GetComponent<AssignMaterials>();
            centralCubeMaterials.assignMaterials();
        }

        string[] SKYBOX_TEXTURE_NAMES = new string[] { "_FrontTex", "_BackTex", "_RightTex", "_LeftTex", "_UpTex", "_DownTex" };
        // Sides are crossed on the skybox: _FrontTex takes the back color, _BackTex the front,
        // _RightTex the left and _LeftTex the right. Up and down match top and bottom.
        RenderSettings.skybox.SetTexture(SKYBOX_TEXTURE_NAMES[0], this.GetTextureByColor(this.backColorString));
        RenderSettings.skybox.SetTexture(SKYBOX_TEXTURE_NAMES[1], this.GetTextureByColor(this.frontColorString));
        RenderSettings.skybox.SetTexture(SKYBOX_TEXTURE_NAMES[2], this.GetTextureByColor(this.leftColorString));
        RenderSettings.skybox.SetTexture(SKYBOX_TEXTURE_NAMES[3], this.GetTextureByColor(this.rightColorString));
        RenderSettings.skybox.SetTexture(SKYBOX_TEXTURE_NAMES[4], this.GetTextureByColor(this.topColorString));
        RenderSettings.skybox.SetTexture(SKYBOX_TEXTURE_NAMES[5], this.GetTextureByColor(this.bottomColorString));
    }

    // Use this for initialization
    void Start()
    {
        instance = this;

        this.vertexCubes = GameObject.FindGameObjectsWithTag("Vertex Cube");
        this.edgeCubes = GameObject.FindGameObjectsWithTag("Edge Cube");
        this.centralCubes = GameObject.FindGameObjectsWithTag("Central Cube");

        // Defaults follow the colors order: front Red, right Green, top Blue, back Orange, left
        // Yellow and bottom White. Black is never a default.
        this.frontColorString = PlayerPrefs.GetString("frontColor", this.colors[0]);
        this.rightColorString = PlayerPrefs.GetString("rightColor", this.colors[1]);
        this.topColorString = PlayerPrefs.GetString("topColor", this.colors[2]);
        this.backColorString = PlayerPrefs.GetString("backColor", this.colors[3]);
        this.leftColorString = PlayerPrefs.GetString("leftColor", this.colors[4]);
        this.bottomColorString = PlayerPrefs.GetString("bottomColor", this.colors[5]);

        // Parsing is asymmetric. sfx and hints are true only for the exact string true, while
        // doubleMovement and horizSwipe are true for anything but false, so a stored yes gives sfx
        // false and doubleMovement true.
        string _sfx = PlayerPrefs.GetString("sfx", "true");
        if (_sfx.Equals("true"))
            this.sfx = true;
        else
            this.sfx = false;

        string _hints = PlayerPrefs.GetString("hints", "true");
        if (_hints.Equals("true"))
            this.hints = true;
        else
            this.hints = false;

        string _double = PlayerPrefs.GetString("doubleMovement", "false");
        if (_double.Equals("false"))
            this.doubleMovement = false;
        else
            this.doubleMovement = true;

        string _horiz = PlayerPrefs.GetString("horizSwipe", "false");
        if (_horiz.Equals("false"))
            this.horizSwipe = false;
        else
            this.horizSwipe = true;

        // Runs after every color string is loaded, so the first paint uses the saved choices.
        this.ReloadColors();
        
    }

    void OnDestroy()
    {

        // Saves whenever this object is destroyed, so settings changed during play are kept
        // without an explicit Save call.
        this.Save();
    }

    public void Save()
    {
        if (this.sfx)
            PlayerPrefs.SetString("sfx", "true");
        else
            PlayerPrefs.SetString("sfx", "false");

        if (this.hints)
            PlayerPrefs.SetString("hints", "true");
        else
            PlayerPrefs.SetString("hints", "false");

        if (this.doubleMovement)
            PlayerPrefs.SetString("doubleMovement", "true");
        else
            PlayerPrefs.SetString("doubleMovement", "false");

        if (this.horizSwipe)
            PlayerPrefs.SetString("horizSwipe", "true");
        else
            PlayerPrefs.SetString("horizSwipe", "false");

        PlayerPrefs.SetString("frontColor", this.frontColorString);
        PlayerPrefs.SetString("rightColor", this.rightColorString);
        PlayerPrefs.SetString("topColor", this.topColorString);
        PlayerPrefs.SetString("backColor", this.backColorString);
        PlayerPrefs.SetString("leftColor", this.leftColorString);
        PlayerPrefs.SetString("bottomColor", this.bottomColorString);

        // Flushes the queued PlayerPrefs writes to disk rather than waiting for the application to
        // quit.
        PlayerPrefs.Save();
    }


    // Update is called once per frame
    void Update()
    {

    }
}
