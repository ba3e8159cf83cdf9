/*
 * Saves this object's position and rotation in PlayerPrefs under keys built from its full name,
 * restores them at Start, and writes them back when the object is destroyed.
 */
using UnityEngine;

public class PersistentTransform : MonoBehaviour {
	
	private string positionXKey;
	private string positionYKey;
	private string positionZKey;
	
	private string rotationXKey;
	private string rotationYKey;
	private string rotationZKey;
	private string rotationWKey;
	
	
	void Start () {
		// Keys differ per object only through this name, so two objects with the same full name
		// share saved values.
		string fullName=Radical.GetFullName(this.gameObject);
		positionXKey=fullName+".position.X";
		positionYKey=fullName+".position.Y";
		positionZKey=fullName+".position.Z";
		
		rotationXKey=fullName+".rotation.X";
		rotationYKey=fullName+".rotation.Y";
		rotationZKey=fullName+".rotation.Z";
		rotationWKey=fullName+".rotation.W";
		
		Debug.Log(fullName);
		
		RefreshValues();
	}
	
	/// <summary>
	/// Sets a fixed pose without deleting the saved keys; OnDestroy later overwrites them with
	/// whatever pose the object then has.
	/// </summary>
	public void ClearData(){
		transform.position=new Vector3(5f, 5f, -5f);
		transform.rotation=Quaternion.Euler(new Vector3(35, 315, 0));
	}
	
	public void RefreshValues(){
		// Each component falls back to its current value when its key is absent, so a first run
		// keeps the scene pose.
		transform.position=new Vector3(PlayerPrefs.GetFloat(positionXKey, transform.position.x), 
			PlayerPrefs.GetFloat(positionYKey, transform.position.y),
			PlayerPrefs.GetFloat(positionZKey, transform.position.z));
		transform.rotation=new Quaternion(PlayerPrefs.GetFloat(rotationXKey, transform.rotation.x), 
			PlayerPrefs.GetFloat(rotationYKey, transform.rotation.y),
			PlayerPrefs.GetFloat(rotationZKey, transform.rotation.z),
			PlayerPrefs.GetFloat(rotationWKey, transform.rotation.w));
	}
	
	void OnDestroy()
	{
		PlayerPrefs.SetFloat(positionXKey, transform.position.x);
		PlayerPrefs.SetFloat(positionYKey, transform.position.y);
		PlayerPrefs.SetFloat(positionZKey, transform.position.z);
		
		PlayerPrefs.SetFloat(rotationXKey, transform.rotation.x);
		PlayerPrefs.SetFloat(rotationYKey, transform.rotation.y);
		PlayerPrefs.SetFloat(rotationZKey, transform.rotation.z);
		PlayerPrefs.SetFloat(rotationWKey, transform.rotation.w);
		
		PlayerPrefs.Save();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
