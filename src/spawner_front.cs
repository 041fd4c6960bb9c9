using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns the UndeadAxemaster prefab from Resources at this spawner's position and rotation. count
/// starts at 1 and goes up by one for each spawn.
/// </summary>
public class spawner_front : MonoBehaviour {
	public bool isCreated;
	public RuntimeAnimatorController DuplicateAnimator;
	public Animator curr;
	public int instantiateEnemyNo;
	public float afterDeadTime;
	public float spawnTime = 5f;
	public int count = 1;

	void Start () {
		
	}

	
	IEnumerator creation() {
		if (isCreated == true) 
		{
			yield return new WaitForSeconds(spawnTime);
			// Only the very first spawn happens here. After that count is above 1, so any later
			// run of creation ends without spawning.
			if (count == 1) 
			{
				//create Zombie at the location of spawner
				GameObject monster_front = Instantiate(Resources.Load("UndeadAxemaster"), transform.position, transform.rotation) as GameObject;
				//find the animator component of zombie
				curr = monster_front.GetComponent<Animator> ();
				//replace the animator state machine which is attached at zombie with the Demo Animator state machine
				curr.runtimeAnimatorController = DuplicateAnimator;
				//set bool cration to false so the coroutine can termiated and initialize for next task 
				isCreated = false;
				//counter value for each create method
				count = count + 1;
			}
		}
	}

	void Update () {
		 
		// isCreated false means no creation coroutine is pending. Setting it true before starting
		// one stops Update from launching another every frame.
		if (isCreated == false)
		{
			isCreated = true;
			StartCoroutine("creation");
		}
		
	}
	//method for cloning monster or zombie when zombie gets killed
	void repeat_monster() {
		// The coroutine is started by its string name, so that name has to match cloningTime
		// exactly.
		StartCoroutine("cloningTime");
	}

	IEnumerator cloningTime () {
		yield return new WaitForSeconds (afterDeadTime);
		// With instantiateEnemyNo 3, counts 2 and 3 pass this check. That gives the first enemy
		// plus two replacements.
		if (count <= instantiateEnemyNo) 
		{
			//This code for cloning enemies
			GameObject monster_front = Instantiate(Resources.Load("UndeadAxemaster"), transform.position, transform.rotation) as GameObject;
			curr = monster_front.GetComponent<Animator>();
			curr.runtimeAnimatorController = DuplicateAnimator;
			isCreated = false;
			count = count + 1;
		}

	}
}
