/*
 * At intervals, randomly chooses to stand, turn or move, then applies that choice every frame.
 */
using UnityEngine;

public class WanderAI : MonoBehaviour {

	private enum State {
		Stand,
		Turn,
		Move
	}

	private State currentState;
	

	private int lastTimeUpdated;

	public int timeBetweenDecisions;

	private float currentTime;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;


		// Compares whole seconds; with timeBetweenDecisions 2 and lastTimeUpdated 0, the first
		// decision comes at 3 s. Until then the state is Stand, the enum's default value.
		if ((int)currentTime > lastTimeUpdated + timeBetweenDecisions) {

			lastTimeUpdated = (int)currentTime;


			// The upper bound is exclusive, so the result is 0, 1 or 2.
			int random = Random.Range(0, 3);
			if (random == 0) {
				currentState = State.Stand;
			}

			if (random == 1) {
				currentState = State.Turn;
			}

			if  (random == 2) {
				currentState = State.Move;
			}
		}

		if (currentState == State.Move) {

			// Don't use rigidbody otherwise camera rotation weird
			transform.position += transform.forward * Time.deltaTime;

		} else if (currentState == State.Turn) {
			// Turns about 2 degrees per second, while Move advances 1 unit per second.
			transform.Rotate(transform.up * Time.deltaTime * 2);

		}

	}
}
