using UnityEngine;

public class Timer : MonoBehaviour {

	public float totalTime;
	private float currentTime;
	
	public float speed;
	// Use this for initialization
	void Start () {
		
	}

	
	// Update is called once per frame
	void Update () {

		//rotate the hourglass
		this.transform.RotateAround(Vector3.zero, Vector3.left, speed * Time.deltaTime);
	}
	
	void UpdateClock () {
		
	}
}
