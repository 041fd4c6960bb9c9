using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the UndeadAxemaster_right prefab (tag c). anim is the live enemy's Animator, so the
/// pause can turn off its root motion.
/// </summary>
public class animation_control_right : MonoBehaviour {
	public static Animator anim;

	void Start () {
		anim = GetComponent<Animator> ();
	}
}
