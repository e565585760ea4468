/*
 * Drives a NavMeshAgent enemy that walks a chain of waypoints and switches to chasing the player
 * when it can see them. Each frame, unless LockEnemy has paused it, it sets speed, plays
 * footsteps, advances the waypoint, sets the agent destination and tests line of sight from two
 * points. Within 2 units with sight, it kills the player, or loads the final cinematic if the axe
 * is equipped. TakeDamage, called by thrown knives, warps it to one of six Objetives transforms.
 * Door-tagged triggers are opened and closed, and a locked DoorOpening door is destroyed instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.PostProcessing;

public class Enemy : MonoBehaviour {

	public Transform player;
	public Waypoint waypoint;

	public Transform seePoint, seePoint2;
	public LayerMask seeMask;

	public Light faceLight;

	public float walkSpeed = 2;
	public float runSpeed = 3;
	public float runOutsideSpeed = 3;
	public float stopDist = 1;
	public float facingAngle = 45;

	[Header ("Footsteps")]
	public float stepTreshold = 0.1f;
	public float stepRunTreshold = 0.1f;


	/// <summary>
	/// When true, the enemy chases whether or not it can see the player.
	/// </summary>
	public bool pursuit; //Force pursuit

	public AudioClip scream;
	public AudioClip attackSound;
	public AudioClip breakSound;
	public AudioClip[] woodSteps;
	public AudioClip[] dirtSteps;
	public GameObject particlesDamage;

	Waypoint cWaypoint;
	NavMeshAgent agent;
	Animator anim;
	float speed = 2;

	float stepTime;

	float distance;
	float waypointDist;

	bool pursuitPlayer;
	bool seePlayer;
	bool canGoForward = true;

	void Start () {
		agent = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
		speed = walkSpeed;
	}

	void Update () {

		// While locked, Update returns before anything else, so the agent keeps its last
		// destination and speed.
		if (!canGoForward)
			return;

		if (pursuitPlayer) {
			speed = HouseZone.playerInsideHouse ? runSpeed : runOutsideSpeed;
		} else {
			speed = walkSpeed;
		}

		anim.SetBool("walk", speed > 0);
		// Only speed equal to runSpeed animates at 2. With the defaults, runOutsideSpeed is also 3
		// and matches, but if they differ, chasing outside animates at 0.7.
		anim.SetFloat("speed", speed == runSpeed ? 2 : 0.7f);

		distance = Vector3.Distance(transform.position, player.position);
		waypointDist = Vector3.Distance(transform.position, waypoint.transform.position);

		agent.speed = speed;

		// The step interval is stepRunTreshold only at exactly runSpeed and stepTreshold
		// otherwise. With both at 0.1, a wood step plays every 0.1 s.
		if (speed > 0 && Time.time > stepTime) {
			GetComponent<AudioSource>().PlayOneShot(woodSteps [Random.Range (0, woodSteps.Length)], 1);
			if (speed != runSpeed) {
				stepTime = Time.time + stepTreshold;
			} else {
				stepTime = Time.time + stepRunTreshold;
			}
		}

		// Within stopDist (default 1) the enemy moves to waypoint.next, so every waypoint in the
		// chain needs a next.
		if (waypointDist < stopDist) {
			waypoint = waypoint.next;
		}

		if (agent.enabled) {
			agent.SetDestination (pursuitPlayer ? player.transform.position : waypoint.transform.position);
		}

		// The player counts as seen if either linecast from the two eye points is not blocked by a
		// seeMask collider.
		seePlayer = !Physics.Linecast(seePoint.position, player.position, seeMask) 
			|| !Physics.Linecast(seePoint2.position, player.position, seeMask);
		
		// Chasing starts only beyond 2 units. Within 2 units, pursuitPlayer is false and the
		// destination goes back to the waypoint while the attack check below fires.
		if ((seePlayer && distance > 2) || pursuit) {
			pursuitPlayer = true;
		} else {
			pursuitPlayer = false;
		}

		// The playerDead check stops KillPlayer from running again on later frames, because Update
		// keeps running after the agent is disabled.
		if (seePlayer && distance <= 2 && !player.GetComponent<PlayerController>().playerDead) {

			if (!player.GetComponent<PlayerController>().axeEquiped) {
				KillPlayer();
			} else {
				GameManager.LoadCinematic();
			}
		}
	}

	void KillPlayer () {
		
		faceLight.enabled = true;
		Pause.canPause = false;
		
		//MUERTE PLAYER
		agent.enabled = false;
		anim.SetTrigger("attack");
		
		// Places the enemy 1.7 units in front of the main camera, facing one unit below the
		// player's origin, and then turns the camera toward seePoint.
		transform.position = Camera.main.transform.position + Camera.main.transform.forward * 1.7f;
		transform.LookAt(player.transform.position - player.up);
		
		player.GetComponent<PlayerController>().Die();
		RenderSettings.fogDensity = 0.2f;
		Camera.main.transform.LookAt(seePoint);
		GetComponent<AudioSource>().PlayOneShot(attackSound);
		print("HAS MUERTO");
		
	}

	public void LockEnemy (float lockTime) {
		StartCoroutine(LockMovement(lockTime));
	}
	 
	/// <summary>
	/// With overlapping locks, the first coroutine to finish sets canGoForward back to true.
	/// </summary>
	IEnumerator LockMovement (float t) {
		canGoForward = false;
		yield return new WaitForSeconds(t);
		canGoForward = true;
	}

	public void UpdatePosition (Vector3 position) {
		agent.Warp(position);
	}

	public void TakeDamage() {
		GameManager.CreateSound(scream, transform.position, 30);
		Vector3 randomPos = Vector3.zero;

		Objetives sceneObjetives = FindObjectOfType<Objetives>();

		// The integer Range excludes its maximum, so rand is 1 to 6, each room is equally likely,
		// and randomPos is always reassigned.
		int rand = Random.Range(1, 7);
		if (rand == 1) {
			randomPos = sceneObjetives.bassement.position;
		} else if (rand == 2) {
			randomPos = sceneObjetives.bedroom.position;
		} else if (rand == 3) {
			randomPos = sceneObjetives.bathroom.position;
		} else if (rand == 4) {
			randomPos = sceneObjetives.garage.position;
		} else if (rand == 5) {
			randomPos = sceneObjetives.outside.position;
		} else if (rand == 6) {
			randomPos = sceneObjetives.entrace.position;
		}

		GameObject damageTex = Instantiate (particlesDamage, transform.position, Quaternion.identity);
		Destroy(damageTex, 3);

		// Warp moves the agent straight to the chosen position without pathing there.
		UpdatePosition(randomPos);
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Door") {
			// Only a locked DoorOpening door is destroyed with a break sound. Other Door-tagged
			// colliders get OpenDoor.
			if (other.GetComponent<DoorOpening>()) {
				if (other.GetComponent<DoorOpening>().locked) {
					Destroy (other.gameObject);
					GameManager.CreateSound(breakSound, transform.position, 50);
					return;
				}
			}
			other.SendMessage("OpenDoor");
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.tag == "Door") {
			other.SendMessage ("CloseDoor");
		}
	}
}
