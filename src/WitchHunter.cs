using UnityEngine;
using System.Collections;

public class WitchHunter : AI {

	public float patrolSpeed;
	public float chaseSpeed;

	private float currentTime;
	
	/// <summary>
	/// It heads for the current waypoint and moves on once within 1 unit. It switches to Chase in
	/// the same frame the player is seen.
	/// </summary>
	protected override void Patrol() {

		Vector3 direction = CurrentWayPoint.position - transform.position;
		Rotate(direction, rotationSpeed);

		Move (CurrentWayPoint.position, patrolSpeed);

		if (InRange(Vector3.Distance(CurrentWayPoint.position, transform.position), 1.0F)) {

			NextWayPoint();

		}

		if (PlayerSpotted()) {

			currentState = State.Chase;
		}
	}

	protected override void Chase() {

		// targetDir and targetPos only change when a player check succeeds, so once the player is
		// lost it heads for the last known position.
		Rotate(targetDir, rotationSpeed);

		Move (targetPos, chaseSpeed);


		if (!PlayerSpotted() &&
		    InRange(Vector3.Distance(targetPos, transform.position), 1.0F)) {
			// if the npc went in range with the target but can't see it anymore
			// forget it and go back to patrol
			
			currentState = State.Patrol;
		}
		if (PlayerSpottedInAttackRange()) {
			currentState = State.Attack;
		}
	}

	/// <summary>
	/// Catching the player loads scene index 2, which restarts the level.
	/// </summary>
	protected override void Attack() {
		Application.LoadLevel (2);
	}
	

	public void Die() {		
		
		gameObject.GetComponent<Animator> ().Play("Dead");

		// 1.167 seconds is the length of the animation

		StartCoroutine (KillOnAnimationEnd ());


	}

	IEnumerator KillOnAnimationEnd(){

		// The wait matches the length of the "Dead" animation, so the object disappears after the
		// clip finishes.
		yield return new WaitForSeconds (1.167f);
		Destroy (gameObject);
	
	}

}
