using UnityEngine;

public class CraftingArea : MonoBehaviour {

	public Player player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any collider entering sets the flag, not only the player's.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		
		player.craftable = true; 
	}

	void OnTriggerExit(Collider other) {

		player.craftable = false;
	}
}
