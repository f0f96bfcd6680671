using UnityEngine;

/// <summary>
/// Per its comments, this rerolls random indices until each differs from those already chosen.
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
		spawnLocationsUsed = new int [spawnLocationsUsed.Length]; 
		int i = 0; 

		bool nSLoc = false;
		bool nPUp = false;



		//to not have an item double, each random pick is compared with the ones already in the array
	while(i < pickUps.Length){

				//have to get random spawn location to find out if it not equal to the ones that came before it (the ones in the array)
				while (nSLoc == false) {

				randLocation = Random.Range (0, spawnLocationsUsed.Length + 1);
				int c= 0;
				while (true) {
					if (spawnLocationsUsed[c] == randLocation){
						nSLoc = false;
						break;
					}
					nSLoc = true;
					c++;
				}
								}

				//same thing for pickups (make sure we don't have a duplicate)
				while (nPUp == false){ //while false
					
				randItem = Random.Range (0, pickUps.Length + 1);
				int n= 0;
				while (true) {
					if (pickUpsUsed[n] == randItem){
						nPUp = false;
						break;
					}
					nPUp = true;
					n++;
				}
								}
	}

	}

	// Update is called once per frame
	void Update () {
	
	}
}
