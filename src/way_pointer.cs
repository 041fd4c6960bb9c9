using UnityEngine;
using System.Collections;

/// <summary>
/// Moves toward pointA and then turns toward Player once within turningDistance. It stops moving
/// within 7 units of Player.
/// </summary>
public class way_pointer : MonoBehaviour {
	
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
	public bool isDone=false;
	
	
	public float accel = 0.8f; //acceleration
	
	public float inertia = 0.9f;//inertia
	
	public float speedLimit = 10; //speed limit(maximum speed)
	
	public float minSpeed = 1;//only use the seting value
	
	public float stopTime = 1;//set how long the unit will wait to go down
	
	public bool smoothRotation = true;// Smooth rotation for the unit
	
	void Start () {
		//hard coding
		functionState = 0;
		
		// Slots 0 and 1 are overwritten here, so the array needs at least two entries. pointA and
		// Player must both be active at Start.
		waypoints[0] = GameObject.Find ("pointA").transform;
		waypoints[1] = GameObject.Find ("Player").transform;
		
		waypoint = waypoints[WPindexPointer];
	}
	void Update () {
		
		// Sets yaw every frame from the x/z offset to the player plus 270 degrees. For example, a
		// player straight along −x gives atan2 0, so the yaw is 270.
		undeadEnemy.transform.eulerAngles = new Vector3(0,Mathf.Atan2(waypoints[1].transform.position.z - undeadEnemy.transform.position.z, undeadEnemy.transform.position.x - waypoints[1].transform.position.x) * Mathf.Rad2Deg + 270, 0);
		
		if (functionState == 0) {
			Accell ();
		}	
		
		if (functionState == 1) {
			Slow();
		}		
		
		float distx = (waypoints [0].transform.position.x - transform.position.x) * (waypoints [0].transform.position.x - transform.position.x);
		float disty = (waypoints [0].transform.position.y - transform.position.y) * (waypoints [0].transform.position.y - transform.position.y);
		float distz = (waypoints [0].transform.position.z - transform.position.z) * (waypoints [0].transform.position.z - transform.position.z);
		
		
		// This is the straight-line distance to pointA. For example, an offset of (3, 0, 4) gives
		// 5.
		distance = Mathf.Sqrt ((distx + disty + distz));

		
		float distxp = (waypoints [1].transform.position.x - transform.position.x) * (waypoints [1].transform.position.x - transform.position.x);
		float distyp = (waypoints [1].transform.position.y - transform.position.y) * (waypoints [1].transform.position.y - transform.position.y);
		float distzp = (waypoints [1].transform.position.z - transform.position.z) * (waypoints [1].transform.position.z - transform.position.z);
		
		
		distancep = Mathf.Sqrt ((distxp + distyp + distzp));
		
		// After this, WPindexPointer stays 1, so the heading target stays Player.
		if (distance < turningDistance) {
			WPindexPointer = 1;
			waypoint = waypoints [WPindexPointer];
		}
		// Within 7 units of the player every parameter is zeroed, so the clamp drops currentSpeed
		// to 0 after one more step at the old speed.
		if(distancep<7)
		{
			speedLimit = 0;
			rotationDamping = 0;
			accel = 0;
			smoothRotation = false;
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
			
			
			// Speed rises by accel squared each frame, not each second. With accel 0.8 that adds
			// 0.64 per frame and reaches the limit of 10 on the 16th frame, at 10.24.
			currentSpeed += accel * accel; //accelerate the object
			// The object moves before the clamp below, so the frame that crosses the limit moves
			// at the unclamped speed.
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
	
	/// <summary>
	/// After stopTime, this sets functionState back to 0 so Accell runs again.
	/// </summary>
	IEnumerator wait () {
		//let the unit wait until it has to move to next waypoint
		yield return new WaitForSeconds (stopTime);
		functionState = 0;
	}
}
