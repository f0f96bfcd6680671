/*
 * Drives a patrolling enemy whose behaviour a subclass supplies. Start sets the Patrol state,
 * caches every object tagged "Player" once, and selects the nearest waypoint. Each frame, Update
 * passes control to the subclass's Patrol, Chase or Attack according to currentState. Those
 * methods call the shared helpers to turn, move, step through waypoints and test for players. Any
 * player test that succeeds stores that player's position and direction in targetPos and
 * targetDir, which the subclass then steers toward.
 */
using UnityEngine;

public abstract class AI : MonoBehaviour {

	protected enum State {
		Patrol,
		Chase,
		Attack,
		Avoid
	}

	/// <summary>
	/// Indexes wayPoints with the stored index, so an empty wayPoints array makes this throw.
	/// </summary>
	protected Transform CurrentWayPoint {
		get { return wayPoints[currentWayPoint]; }
	}

    protected State currentState;

    protected Vector3 targetDir;
    protected Vector3 targetPos;

	private int currentWayPoint;

	/// <summary>
	/// Filled only in Start, so players created later are never tested.
	/// </summary>
	private GameObject[] players;

    // inspector serializable fields
	public Transform[] wayPoints;

	public float rotationSpeed;
	public float sightRange;
	public float attackRange;

	void Awake() {

	}

	// Use this for initialization
	void Start () {
		currentState = State.Patrol;

		players = GameObject.FindGameObjectsWithTag ("Player");

		currentWayPoint = FindClosestWayPoint();
	}
	
	// Update is called once per frame
	protected virtual void Update () {

		if (currentState == State.Patrol) {
			Patrol();
		} else if (currentState == State.Chase) {
			Chase();
		} else if (currentState == State.Attack) {
			Attack();
		}
	}

	protected abstract void Patrol();
	protected abstract void Chase();
	protected abstract void Attack();

	/// <summary>
	/// Turns forward toward direction by at most speed * deltaTime radians per frame; with speed 3
	/// at 60 fps that is 0.05 radians a frame. A magnitude delta of 0 leaves the vector's length as
	/// it is.
	/// </summary>
	protected void Rotate(Vector3 direction, float speed) {
		float step = speed * Time.deltaTime;
		Vector3 newDir = Vector3.RotateTowards(transform.forward, direction, step, 0.0F);
		transform.rotation = Quaternion.LookRotation(newDir);
	}
	
	/// <summary>
	/// MoveTowards never overshoots, so the final step lands exactly on targetPosition.
	/// </summary>
	protected void Move(Vector3 targetPosition, float speed) {
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, step);
	}

	/// <summary>
	/// A minDistance of 0 means nothing has been chosen yet, so the first waypoint considered seeds
	/// it. Later waypoints replace it only if they are strictly closer, so a tie keeps the lower
	/// index. Returns 0 if every waypoint is skipped or none exist.
	/// </summary>
	int FindClosestWayPoint(bool ignoreCurrent = false) {
		float minDistance = 0.0F;
		
		int closestWayPoint = 0;
		for (int i = 0; i < wayPoints.Length; i++) {
			if (ignoreCurrent && i == currentWayPoint) {
				continue;
			}

			if (minDistance == 0.0F) {
				minDistance = Vector3.Distance(wayPoints[i].position, transform.position);
				closestWayPoint = i;
				
			} else {
				if (minDistance > Vector3.Distance(wayPoints[i].position, transform.position)) {
					minDistance = Vector3.Distance(wayPoints[i].position, transform.position);
					closestWayPoint = i;	
				}
			}
		}
		return closestWayPoint;
	}

	/// <summary>
	/// Wraps around: with 4 waypoints, index 3 goes back to 0.
	/// </summary>
	protected void NextWayPoint() {
		if (currentWayPoint < wayPoints.Length-1) {
			currentWayPoint += 1;
		} else {
			currentWayPoint = 0;
		}
	}

	/// <summary>
	/// Returns on the first visible player, so the order of the players array decides which one
	/// becomes the target.
	/// </summary>
	protected bool PlayerSpotted() {

		foreach(GameObject player in players) {
			if (InSight(player.transform, sightRange)) { 

				// save target info
				GetTargetInfo(player.transform);
				return true;
				
			}
		}
		return false;

	}

	/// <summary>
	/// True only if the target is within range, less than 45 degrees off forward (a 90 degree cone
	/// in total), and the ray's first hit has the same name as the target.
	/// </summary>
	protected bool InSight(Transform target, float range) {

		float distance = Vector3.Distance(target.position, transform.position);

		if (InRange(distance, range)) {

			Vector3 direction = target.position - transform.position;
			float angle = Vector3.Angle(direction, transform.forward);
			RaycastHit hit;

			if (angle < 45) {
				if ((Physics.Raycast(transform.position, direction, out hit )) 
				    && hit.collider.gameObject.name == target.name) {

					// target object is in Line of Sight
					return true;

				}
			}
			
		}

		return false;
	}

	/// <summary>
	/// Strict comparison: a distance exactly equal to range counts as out of range.
	/// </summary>
	protected bool InRange(float distance, float range) {

		if (distance < range) {
			return true;
		}

		return false;
	}

	protected bool PlayerSpottedInAttackRange() {
		foreach(GameObject player in players) {
			if (InSight(player.transform, attackRange)) { 
				// save target info
				GetTargetInfo(player.transform);
				return true;

			}
		}
		return false;
	}

	/// <summary>
	/// True when Transform.Find locates a child named "WeaponController".
	/// </summary>
	protected bool HasWeapons {
		get { 

			if (transform.Find ("WeaponController") != null) {
				return true;
			} else {
				return false;
			}

		}
	}

	/// <summary>
	/// Checks distance alone, with no angle or line-of-sight test, unlike PlayerSpotted.
	/// </summary>
	protected bool PlayerInChaseRange() {
		foreach (GameObject player in players) {
			if (InRange(Vector3.Distance(player.transform.position, transform.position), sightRange)) {
				// save target info
				GetTargetInfo(player.transform);
				return true;
			}
		}
		return false;
	}
	protected bool PlayerInAttackRange() {
		foreach (GameObject player in players) {
			if (InRange(Vector3.Distance(player.transform.position, transform.position), attackRange)) {
				// save target info
				GetTargetInfo(player.transform);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// targetDir is left unnormalized and is a snapshot taken at the moment of the call.
	/// </summary>
	private void GetTargetInfo(Transform target) {
		targetDir = target.position - transform.position;
		targetPos = target.position;
	}
}
