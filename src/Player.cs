/*
 * Holds the player's inventory and weapon state. CraftingArea sets craftable, Pickup calls
 * AddToInventory, and PosionDartGun reads and clears haveDart.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	public Text inventoryLabel;
	private int numberOfItemsInInventory;
	/// <summary>
	/// Fixed at 10 slots; numberOfItemsInInventory is the index of the next free slot.
	/// </summary>
	public string[] inventory = new string[10];
	public bool craftable;
	public bool haveKnife;
	public bool haveDart;
	public Text craftingNotifier;
	public Text craftDart;
	public RawImage crossHair;
	public GameObject knife;
	public GameObject knifeSpawnPoint;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The crafting prompts and keys work only inside the crafting area while neither weapon is
		// held, so crafting either weapon clears the prompts.
		if (craftable == true && haveKnife == false && haveDart == false) {
		
			craftingNotifier.text = "You need blank and blank to make a knife. Press \"k\" to craft a knife";
			craftDart.text="You need blank and blank to make a dart. Press \"v\" to craft a dart";
		
		
		if(Input.GetKeyDown("k") ){
			haveKnife = true; 
			
			// The knife's forward axis points up, and parenting it to the spawn point keeps it
			// attached there.
			GameObject weapon = (GameObject) Instantiate(knife, knifeSpawnPoint.transform.position, 
			                                             Quaternion.LookRotation(Vector3.up, Vector3.back));
			
			weapon.transform.parent = knifeSpawnPoint.transform;
			
			// Reduces the x and z scale by 0.89 each, so a scale of 1 becomes 0.11.
			weapon.transform.localScale -= new Vector3(.89F,0,.89F);

		}else if (Input.GetKeyDown("v")){
				haveDart=true;
			}
		
	} else { craftingNotifier.text = string.Empty; 
			craftDart.text = string.Empty;}

		if (haveDart == true) {
			crossHair.enabled = true;
		}else{	
			crossHair.enabled = false;
		}
	}




	/// <summary>
	/// Rebuilds the label from scratch on each call, so two pickups named Flower show as "Flower,
	/// Flower".
	/// </summary>
	public void AddToInventory(GameObject newPickup) {
		inventory [numberOfItemsInInventory] = newPickup.name;
		numberOfItemsInInventory += 1;

		for (int i = 0; i < numberOfItemsInInventory; i++) {
			if (i == 0) {inventoryLabel.text = inventory[i];

			}else{ 
				inventoryLabel.text += ", "+inventory[i];
			}
		}
	}

	/// <summary>
	/// While the knife is held, anything the player collides with is destroyed.
	/// </summary>
	void OnCollisionEnter(Collision collision){

		if (haveKnife == true) {
			Destroy(collision.gameObject);
		}
	}

	

}
