using UnityEngine;
using System.Collections;

/// <summary>
/// Moves toward pointC. On reaching it, the object freezes in place and starts facing Player.
/// </summary>
public class way_pointer2 : MonoBehaviour {
	
	private float currentSpeed; //speed at the current instant
	
	private float functionState;//state describing accel or deccel function
	
	//states of accelerating and slowing
	private bool accelState = false;
	private bool slowState = false;
	
	// waypoint variables
	Transform waypoint;
	public float rotationDamping;
	public Transform[] waypoints;
	public GameObject undeadEnemy;
	public int WPindexPointer;
	public float turningDistance;
	public float distance;
	public float distancep;
	bool isPlayer;
	
	public float accel = 0.8f; //acceleration
	
	public float inertia = 0.9f;//inertia
	
	public float speedLimit = 10; //speed limit(maximum speed)
	
	public float minSpeed = 1;//only use the seting value
	
	public float stopTime = 1;//set how long the unit will wait to go down
	
	public bool smoothRotation = true;// Smooth rotation for the unit
	
	void Start () {
		//hard coding
		functionState = 0;
		
		// Slots 0 and 1 are overwritten here, so the array needs two entries. pointC and Player
		// must be active at Start.
		waypoints[0] = GameObject.Find ("pointC").transform;
		waypoints[1] = GameObject.Find ("Player").transform;
		
		waypoint = waypoints[WPindexPointer];
	}
	void Update () {
		
		
		if (functionState == 0) {
			Accell ();
		}	
		
		if (functionState == 1) {
			Slow();
		}		
		
		float distx = (waypoints [0].transform.position.x - transform.position.x) * (waypoints [0].transform.position.x - transform.position.x);
		float disty = (waypoints [0].transform.position.y - transform.position.y) * (waypoints [0].transform.position.y - transform.position.y);
		float distz = (waypoints [0].transform.position.z - transform.position.z) * (waypoints [0].transform.position.z - transform.position.z);
		
		
		distance = Mathf.Sqrt ((distx + disty + distz));

		
		float distxp = (waypoints [1].transform.position.x - transform.position.x) * (waypoints [1].transform.position.x - transform.position.x);
		float distyp = (waypoints [1].transform.position.y - transform.position.y) * (waypoints [1].transform.position.y - transform.position.y);
		float distzp = (waypoints [1].transform.position.z - transform.position.z) * (waypoints [1].transform.position.z - transform.position.z);
		
		
		distancep = Mathf.Sqrt ((distxp + distyp + distzp));
		
		// Reaching pointC zeroes all movement and sets isPlayer, so from then on the object only
		// turns to face the player.
		if (distance < turningDistance) {
			isPlayer = true;
			WPindexPointer = 1;
			waypoint = waypoints [WPindexPointer];
			speedLimit = 0;
			rotationDamping=0;
			accel = 0;
			smoothRotation=false;
		}
		// Within 7 units of the player, movement is zeroed even before pointC is reached.
		if (distancep < 7) {
			speedLimit = 0;
			rotationDamping=0;
			accel = 0;
			smoothRotation=false;
		}
		// Facing the player starts only after pointC is reached. Yaw is atan2 of the x/z offset
		// plus 270 degrees.
		if (isPlayer) {
			undeadEnemy.transform.eulerAngles = new Vector3 (0, Mathf.Atan2 (waypoints [1].transform.position.z - undeadEnemy.transform.position.z, undeadEnemy.transform.position.x - waypoints [1].transform.position.x) * Mathf.Rad2Deg + 270, 0);	
		}
	}
	
	void Accell () {
		if (accelState == false) {
			accelState = true;
			slowState = false;
		}
		
		
		if (waypoint) {
			
			// Smoothly rotate towards the current node
			if (smoothRotation) {
				Quaternion rotation = Quaternion.LookRotation (waypoint.position - transform.position);
				transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * rotationDamping);
				
			}	
			
			
			// With accel 0.8, speed gains 0.64 each frame. It reaches 10.24 on the 16th frame and
			// is then clamped to 10.
			currentSpeed += accel * accel; //accelerate the object
			transform.Translate (0, 0, Time.deltaTime * currentSpeed); //move the object
			
			//if the speed go past the speed limit set speed to the limit
			if (currentSpeed >= speedLimit) {
				currentSpeed = speedLimit;
			}
		}
	}
	
	void Slow () {
		//check state and then change the other states to false
		if (slowState == false) 
		{
			accelState = false;
			slowState = true;
			
		}
		
		
		// An inertia of 0.9 cuts speed by 10% each frame, for example 10, then 9, then 8.1.
		currentSpeed = currentSpeed * inertia; //multiple speed with the inertia to slow it
		transform.Translate (0, 0, Time.deltaTime * currentSpeed); //move the unit
		
		//if the currentspeed equals the min speed set speed to zero and
		//let it wait a bit before moving to the next waypoint
		if (currentSpeed == minSpeed) {
			currentSpeed = 0;
			StartCoroutine("wait");
			
		}
		
	}
	
	IEnumerator wait () {
		//let the unit wait until it has to move to next waypoint
		yield return new WaitForSeconds (stopTime);
		functionState = 0;
	}
}
