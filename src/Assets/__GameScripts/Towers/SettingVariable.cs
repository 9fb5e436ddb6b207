using UnityEngine;

public class SettingVariable : MonoBehaviour {
	/// <summary>
	/// Static, so one value is shared by all instances and kept across scene loads.
	/// </summary>
	public static int speedEnemy1 = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
