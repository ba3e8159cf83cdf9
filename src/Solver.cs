/*
 * Records every registered face turn in a static history, replays the saved history at start, and
 * undoes turns on request. Update runs a small state machine: START waits for GameConfig and still
 * faces, DO replays one saved turn per step, NORMAL accepts commands, SOLVE undoes the whole
 * history and UNDO undoes one turn. Each step waits until automatic commands are empty and no turn
 * is running. The history is kept in PlayerPrefs as JSON between runs.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class Solver : MonoBehaviour {
	
	//Aux Variables
	private class MovementAction
	{
		public Movement.FaceID	faceID;
		public bool aH;
	}
	private GameObject[] centralCubes;
	private enum State {START, DO, NORMAL, SOLVE, UNDO};
	private State state= State.START;
	
	private static Solver instance;
	
	/// <summary>
	/// Next history entry to replay in DO; entries stay in the list, so replayed turns remain
	/// undoable.
	/// </summary>
	private int index=0;
	
	Dictionary<Movement.FaceID, Movement> movementMap=new Dictionary<Movement.FaceID, Movement>{};

	//History of Movements
	private static List<MovementAction> movementHistory= new List<MovementAction>();

	// Use this for initialization

	void Start () {
		instance=this;
		centralCubes= GameObject.FindGameObjectsWithTag("Central Cube");
		string json=PlayerPrefs.GetString("movementHistory", "[]");
        Debug.Log("json: "+json);
        if(!json.Equals("[]"))
        {
            movementHistory=JsonMapper.ToObject<List<MovementAction>>(json);
        }
    }
	
	public bool AllowCommands(){
		if(state!=State.NORMAL){
			return false;
		}
		return true;
	}
	
	public static Solver GetInstance(){
		return instance;
	}
	
	public void Solve ()
	{
		state=State.SOLVE;
	}
	public void Undo()
	{
		state=State.UNDO;
	}
	public void UndoOneMovement()
	{
		// Pops the newest entry and turns that face the other way with register false, so the undo
		// is not recorded; e.g. an entry with aH true is undone through keyCodeH.
		MovementAction ma=movementHistory[movementHistory.Count-1];
		movementHistory.RemoveAt(movementHistory.Count-1);
		if(ma.aH) getMovementByFaceID(ma.faceID).RotateFace(true, getMovementByFaceID(ma.faceID).keyCodeH, false);
		else getMovementByFaceID(ma.faceID).RotateFace(true, getMovementByFaceID(ma.faceID).keyCodeAH, false);
	}
	public void DoOneSavedMovement(bool skip)
	{
		MovementAction ma=movementHistory[index];
		// Replays each entry in its recorded direction; each half of a double turn was stored
		// separately and comes back as a single turn.
		if(ma.aH) getMovementByFaceID(ma.faceID).RotateFace(true, getMovementByFaceID(ma.faceID).keyCodeAH, false, skip);
		else getMovementByFaceID(ma.faceID).RotateFace(true, getMovementByFaceID(ma.faceID).keyCodeH, false, skip);
	}
	private Movement getMovementByFaceID(Movement.FaceID faceID)
	{
		// Faces are found by scanning the central cubes once per faceID and then cached; returns
		// null when no central cube has that faceID.
		if(movementMap.ContainsKey(faceID))
		{
			return movementMap[faceID];
		}
		foreach(GameObject g in centralCubes)
		{
			Movement m=g.GetComponent<Movement>();
			if(m.faceID.Equals(faceID))
			{
				movementMap.Add(faceID, m);
				return m;
			}
		}
		return null;
	}
	
	void OnDestroy()
	{
        string json=JsonMapper.ToJson(movementHistory);
        Debug.Log("saving json: "+json);
		PlayerPrefs.SetString("movementHistory", json);
		PlayerPrefs.Save();
	}
	
	void Update () 
	{
		if(state.Equals(State.START) && GameConfig.GetInstance()!=null && Movement.getState()==Movement.State.STILL)
		{
			state=State.DO;
		}
		
		if(state.Equals(State.DO) && AutomaticCommands.GetInstance().IsCommandListEmpty() && Movement.getState()==Movement.State.STILL)
		{
			if(movementHistory.Count>index)
			{
				Movement.SetSpeed(GameConfig.GetInstance().automaticRotationSpeed);
				// Only the last 10 entries animate: with 25 saved, entries 0-14 jump to their
				// target and 15-24 play at automatic speed.
				if(movementHistory.Count-index>10)
				{
					DoOneSavedMovement(true);
				}else{
					DoOneSavedMovement(false);
				}
				index++;
			}else{
				state=State.NORMAL;
				Movement.SetSpeed(GameConfig.GetInstance().rotationSpeed);
			}
		}
		if(Input.GetKeyDown(KeyCode.C) && AllowCommands() && Movement.getState()==Movement.State.STILL)
		{
			state=State.SOLVE;
		}
		if(state.Equals(State.SOLVE) && AutomaticCommands.GetInstance().IsCommandListEmpty() && Movement.getState()==Movement.State.STILL)
		{
			if(movementHistory.Count>0){
				UndoOneMovement();
			}else{
				state=State.NORMAL;
			}
		}else if(state.Equals(State.UNDO) && AutomaticCommands.GetInstance().IsCommandListEmpty() && Movement.getState()==Movement.State.STILL)
		{
			if(movementHistory.Count>0){
				UndoOneMovement();
				state=State.NORMAL;
			}else{
				state=State.NORMAL;
			}
		}
	}
	
	public static void RegisterMovementAction(Movement m, bool aH)
	{
		MovementAction ma= new MovementAction();
		ma.faceID=m.faceID;
		ma.aH=aH;
		movementHistory.Add(ma);
	}
	public static void ClearHistory()
	{
		movementHistory.Clear();
	}
}
