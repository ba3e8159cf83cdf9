/*
 * Drives scrambles and resets for the pieces. Start finds the central cubes by tag and records the
 * world pose of every vertex and edge cube, and ResetGame writes those poses back. Each frame,
 * Update first handles the Z and X keys. Then, while Movement reports STILL, it pops the head of
 * the queue into commandNow and starts that turn on the matching central cube in the same frame,
 * so at most one queued turn starts per frame.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Queues face turns and plays them one at a time, each only when Movement reports STILL. It also
/// stores the start pose so the pieces can be reset.
/// </summary>
public class AutomaticCommands : MonoBehaviour
{

    public class Command
    {
        public bool aH = false; // defines if command is antihorario (left handed)
        public int face = 0; // face will rotate
    }

    private List<Command> commands = new List<Command>();
    private GameObject[] centralCubes;
    /// <summary>
    /// Assigned in Start, so GetInstance returns null until this component has started.
    /// </summary>
    public static AutomaticCommands instance;

    private Dictionary<GameObject, Vector3> cubesOriginalPositions;
    private Dictionary<GameObject, Quaternion> cubesOriginalRotations;

    /// <summary>
    /// Holds the popped turn only within one Update. It is cleared after every dispatch, even when
    /// the central cube has no Movement component and no turn is made.
    /// </summary>
    private Command commandNow;

    // Use this for initialization
    void Start ()
    {
        instance = this;
        this.centralCubes = GameObject.FindGameObjectsWithTag("Central Cube");
        GameObject[] vertexCubes = GameObject.FindGameObjectsWithTag("Vertex Cube");
        GameObject[] edgeCubes = GameObject.FindGameObjectsWithTag("Edge Cube");

        this.cubesOriginalPositions = new Dictionary<GameObject, Vector3>();
        this.cubesOriginalRotations = new Dictionary<GameObject, Quaternion>();

        foreach (GameObject cube in vertexCubes)
        {
            this.cubesOriginalPositions.Add(cube, cube.transform.position);
            this.cubesOriginalRotations.Add(cube, cube.transform.rotation);
        }

        foreach (GameObject cube in edgeCubes)
        {
            this.cubesOriginalPositions.Add(cube, cube.transform.position);
            this.cubesOriginalRotations.Add(cube, cube.transform.rotation);
        }

	}

    public static AutomaticCommands GetInstance()
    {
        return instance;
    }

    public bool IsCommandListEmpty()
    {
        return this.commands.Count > 0? false : true;
    }

    public void RandomCommands(int qtd)
    {
        for (int i = 0; i < qtd; i++)
        {
            // An int Range excludes its maximum, so comId runs from 1 to 11. Even values set aH,
            // and face is comId mod 6: 6 gives face 0 with aH, and 7 gives face 1 without it. Each
            // face therefore always turns one way, with aH on faces 0, 2 and 4 and off on 1, 3 and
            // 5, and face 0 comes up half as often as the others.
            int comId = UnityEngine.Random.Range(1, 12);

            Command c = new Command();

            if (comId % 2 == 0)
                c.aH = true;
            else
                c.aH = false;

            c.face = comId % 6;

            this.commands.Add(c);
        }
    }

    public void ResetGame()
    {
        // Acts only when no turn is running; a reset asked for mid-turn is ignored, not deferred.
        // Central cubes are not in the maps and keep their current pose.
        if (Movement.getState() == Movement.State.STILL)
        {
            foreach (GameObject obj in this.cubesOriginalPositions.Keys)
            {
                obj.transform.position = this.cubesOriginalPositions[obj];
            }

            foreach (GameObject obj in this.cubesOriginalRotations.Keys)
            {
                obj.transform.rotation = this.cubesOriginalRotations[obj];
            }

            Solver.ClearHistory();
            // A reset ends a scramble: its queued turns are dropped and the manual speed comes
            // back.
            this.commands.Clear();
            Movement.SetSpeed(GameConfig.GetInstance().rotationSpeed);
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Z) && Solver.GetInstance().AllowCommands())
        {
            this.RandomCommands(5);
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            this.ResetGame();
        }

        if (Movement.getState() == Movement.State.STILL)
        {
            if (this.commands.Count > 0)
            {
                this.commandNow = this.commands[0];
                this.commands.RemoveAt(0);
            }
        }

        if (this.commandNow != null && Movement.getState() == Movement.State.STILL)
        {
            Movement.SetSpeed(GameConfig.GetInstance().automaticRotationSpeed);

            // face indexes the tag search result, so face 5 needs at least six central cubes.
            GameObject face = this.centralCubes[this.commandNow.face];
            if (face.GetComponent<Movement>() != null)
            {
                Movement m = face.GetComponent<Movement>();
                if (this.commandNow.aH)
                {
                    m.RotateFace(true, m.keyCodeAH);
                }
                else
                {
                    m.RotateFace(true, m.keyCodeH);
                }
            }

            // Manual speed returns as soon as the last queued turn has been started.
            if (this.commands.Count <= 0)
            {
                Movement.SetSpeed(GameConfig.GetInstance().rotationSpeed);
            }

            this.commandNow = null;
        }
       

	}
}
