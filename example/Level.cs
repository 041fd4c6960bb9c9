using UnityEngine;

/// <summary>
/// The host's part of a level scene: Unity would load it from the scene file; here it is built as
/// the scripts look its objects up. The points stand between the spawners and the Player.
/// </summary>
public static class Level {
	public static void Load (int n) {
		Application.LoadLevel (n);
		Place ("Player", 0, 0);
		Place ("pointA", 8, 24);
		Place ("pointB", -12, 14);
		Place ("pointC", 12, 14);
		new GameObject ("player_hit_point");
		new GameObject ("level_" + n);
		new GameObject ("Admob").AddComponent<GoogleMobileAdsDemoScript> ();
		new GameObject ("stats").AddComponent<stats> ();
		Text ("kill_stat", "kill_stat", "0");
		Text ("health_stat", "health_stat", "100");
		Text ("kill_bar", "kill_bar", "");
		Text ("health_bar", "health_bar", "");
		Text ("bullet_bar", "bullet_bar", "");
		RuntimeAnimatorController controller = new RuntimeAnimatorController { name = "DuplicateAnimator" };
		Spawner (Place ("spawner_front", 0, 40).AddComponent<spawner_front> (), controller, 2);
		Spawner (Place ("spawner_left", -20, 24).AddComponent<spawner_left> (), controller, 3);
		Spawner (Place ("spawner_right", 20, 24).AddComponent<spawner_right> (), controller, 4);
		Enemy<way_pointer, animation_control> ("UndeadAxemaster", "a");
		Enemy<way_pointer1, animation_control_left> ("UndeadAxemaster_left", "b");
		Enemy<way_pointer2, animation_control_right> ("UndeadAxemaster_right", "c");
		Resources.Add (Text ("hint_bar", "hint_bar", ""));
		Resources.Add (new GameObject ("pause_menu"));
		Resources.Add (Text ("game_over_menu", "progress_stat", ""));
		Resources.Add (Text ("level_comp_menu", "progress_stat", ""));
	}

	static GameObject Place (string name, float x, float z) {
		GameObject placed = new GameObject (name);
		placed.transform.position = new Vector3 (x, 0, z);
		return placed;
	}

	static GameObject Text (string name, string tag, string text) {
		GameObject placed = new GameObject (name) { tag = tag };
		placed.AddComponent<GUIText> ().text = text;
		return placed;
	}

	// The three spawner scripts share these inspector fields but no type.
	static void Spawner (dynamic spawner, RuntimeAnimatorController controller, float spawnTime) {
		spawner.DuplicateAnimator = controller;
		spawner.spawnTime = spawnTime;
		spawner.afterDeadTime = 3f;
		spawner.instantiateEnemyNo = 4;
	}

	// An enemy prefab; its mover turns fully toward its target each frame and turns within 1 unit of it.
	static void Enemy<TMover, TAnimation> (string name, string tag) where TMover : Component, new () where TAnimation : Component, new () {
		GameObject enemy = new GameObject (name) { tag = tag };
		enemy.AddComponent<Animator> ().applyRootMotion = true;
		dynamic mover = enemy.AddComponent<TMover> ();
		mover.waypoints = new Transform[2];
		mover.undeadEnemy = enemy;
		mover.turningDistance = 1f;
		mover.rotationDamping = 100f;
		enemy.AddComponent<TAnimation> ();
		Resources.Add (enemy);
	}
}
