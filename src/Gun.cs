using UnityEngine;
using System.Collections;

/// <summary>
/// The player's gun. Zooming is true while it aims through its scope; the pause clears it.
/// </summary>
public class Gun : MonoBehaviour {
	public static bool Zooming;
}
