using UnityEngine;

public class EnemyDeath : MonoBehaviour {
	public GameObject walking;
	public GameObject death;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void KillEnemy(){
		walking.SetActive(false);
		death.SetActive(true);
	}
	
}
