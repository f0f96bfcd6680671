using UnityEngine;

public class KillBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any collider entering reloads scene index 2.
	/// </summary>
	void OnTriggerEnter(Collider other) {

		//reloads game level
		Application.LoadLevel (2); 
	}
}
