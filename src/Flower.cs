using UnityEngine;

/// <summary>
/// All behaviour comes from Pickup's trigger.
/// </summary>
public class Flower : Pickup {

	// Use this for initialization
	void Start () {

			}
	
	// Update is called once per frame
	void Update () {

	}
}
