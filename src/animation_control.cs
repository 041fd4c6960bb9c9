using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the UndeadAxemaster prefab (tag a). anim is the live enemy's Animator, so the
/// pause can turn off its root motion.
/// </summary>
public class animation_control : MonoBehaviour {
	public static Animator anim;

	void Start () {
		anim = GetComponent<Animator> ();
	}
}
