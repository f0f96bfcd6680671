using UnityEngine;

public class LevelManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads scene index 1. It is public so a UI button can call it.
	/// </summary>
	public void playAgain(){
		Application.LoadLevel (1);
	}

}
