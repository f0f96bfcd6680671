using UnityEngine;

public class Pickup : MonoBehaviour {
	public Player player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		// The name is stored before the object is destroyed.
		player.AddToInventory(this.gameObject);
		Destroy(this.gameObject);

	}



}
