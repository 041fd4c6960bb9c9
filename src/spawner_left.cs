/*
 * Spawns enemies from the UndeadAxemaster_left resource at this object's position and rotation,
 * and gives each one the DuplicateAnimator controller. Update starts creation whenever isCreated
 * is false. creation makes only the first enemy, after spawnTime. repeat_monster starts
 * cloningTime, which adds one more enemy after afterDeadTime while count stays within
 * instantiateEnemyNo.
 */
using UnityEngine;
using System.Collections;

public class spawner_left : MonoBehaviour {

	public bool isCreated;
	public RuntimeAnimatorController DuplicateAnimator;
	public Animator curr;
	GameObject monster_left;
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
			if (count == 1) 
			{
				monster_left = Instantiate(Resources.Load("UndeadAxemaster_left"), transform.position, transform.rotation) as GameObject;
				curr = monster_left.GetComponent<Animator> ();
				curr.runtimeAnimatorController = DuplicateAnimator;
				isCreated = false;
				count = count + 1;
			}
		}
	}
	
	void Update () {
		
		if (isCreated == false)
		{
			isCreated = true;
			StartCoroutine("creation");
		}
	}
	void repeat_monster()
	{
		StartCoroutine("cloningTime");
	}

	IEnumerator cloningTime () {
		yield return new WaitForSeconds (afterDeadTime);
		// count starts at 1 and rises with each spawn, so instantiateEnemyNo of 3 allows the first
		// enemy plus two clones (count 2 and 3), and the call at count 4 does nothing.
		if (count <= instantiateEnemyNo) 
		{
			monster_left = Instantiate(Resources.Load("UndeadAxemaster_left"), transform.position, transform.rotation) as GameObject;
			curr = monster_left.GetComponent<Animator>();
			curr.runtimeAnimatorController = DuplicateAnimator;
			count = count + 1;
			isCreated = false;
		}

	}
}
