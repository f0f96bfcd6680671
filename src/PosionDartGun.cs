/*
 * On Fire1, shoots the player's single dart with a 100-unit raycast. If the hit is tagged "Enemy",
 * it calls WitchHunter.Die.
 */
using UnityEngine;
using UnityEngine.UI;

public class PosionDartGun : MonoBehaviour {
	
	RaycastHit hit;
	public Player player;
	// Use this for initialization
	void Start () {
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (player.haveDart == true && Input.GetButtonDown("Fire1")) {
			Fire();
		}
	}
	
	
	public void Fire(){
		
		// The dart is used up before the raycast, so a miss still spends it.
		player.haveDart = false;
		
		
		if (Physics.Raycast(this.transform.position, this.transform.forward, out hit, 100)) {
			if (hit.transform.tag == "Enemy"){
				hit.transform.GetComponent<WitchHunter>().Die();
				
			}
			
			
			
		}
		
	}
	
	
}
