using UnityEngine;

/// <summary>
/// Instantiates each pickup once, each at its own spawn location. Picks are rerolled until they differ
/// from those already chosen, and a stored pick is an index plus one, as the arrays start filled with 0.
/// </summary>
public class SpawnPickUps : MonoBehaviour {
	public GameObject[] pickUps;
	public GameObject[] spawnLocations;
	private int randLocation;
	private int randItem;
	
	private int [] pickUpsUsed;
	private int [] spawnLocationsUsed;

	// Use this for initialization
	void Start () {
	
		pickUpsUsed = new int[pickUps.Length];
		spawnLocationsUsed = new int [spawnLocations.Length]; 
		int i = 0; 

		bool newLocationFound = false;
		bool newPickUpFound = false;



		//to not have an item double, each random pick is compared with the ones already in the array
	while(i < pickUps.Length){

				//have to get random spawn location to find out if it not equal to the ones that came before it (the ones in the array)
				while (newLocationFound == false) {

				randLocation = Random.Range (0, spawnLocationsUsed.Length + 1);
				int c= 0;
				while (c < spawnLocationsUsed.Length) {
					if (spawnLocationsUsed[c] == randLocation){
						newLocationFound = false;
						break;
					}
					newLocationFound = true;
					c++;
				}
								}

				//same thing for pickups (make sure we don't have a duplicate)
				while (newPickUpFound == false){ //while false
					
				randItem = Random.Range (0, pickUps.Length + 1);
				int n= 0;
				while (n < pickUpsUsed.Length) {
					if (pickUpsUsed[n] == randItem){
						newPickUpFound = false;
						break;
					}
					newPickUpFound = true;
					n++;
				}
								}

				spawnLocationsUsed[i] = randLocation;
				pickUpsUsed[i] = randItem;
				Instantiate(pickUps[randItem - 1], spawnLocations[randLocation - 1].transform.position, Quaternion.identity);
				newLocationFound = false;
				newPickUpFound = false;
				i++;
	}

	}

	// Update is called once per frame
	void Update () {
	
	}
}
