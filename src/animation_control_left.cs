using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the UndeadAxemaster_left prefab (tag b). anim is the live enemy's Animator, so the
/// pause can turn off its root motion.
/// </summary>
public class animation_control_left : MonoBehaviour {
	public static Animator anim;

	void Start () {
		anim = GetComponent<Animator> ();
	}
}
