using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's scene, time and PlayerPrefs are static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test loads the example's level scene and runs its frames, as the host does.
public class LevelTests {
	/// <summary>
	/// xUnit builds a new instance per test, so this runs before each one. Level.Load clears only
	/// the scene and coroutines, so these statics would otherwise carry over between tests.
	/// </summary>
	public LevelTests () {
		Time.timeScale = 1;
		stats.isAdd = true;
		PlayerPrefs.SetInt ("level_comp", 0);
	}

	static void Send (string message, int times) {
		for (int i = 0; i < times; i++)
			GameObject.Find ("stats").SendMessage (message);
	}

	static float Distance (GameObject enemy, string point) {
		Vector3 d = enemy.transform.position - GameObject.Find (point).transform.position;
		return Mathf.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
	}

	static Vector3[] Positions () {
		return new[] { "a", "b", "c" }.Select (tag => GameObject.FindWithTag (tag).transform.position).ToArray ();
	}

	[Theory]
	[InlineData ("spawner_front", "a", "UndeadAxemaster(Clone)")]
	[InlineData ("spawner_left", "b", "UndeadAxemaster_left(Clone)")]
	[InlineData ("spawner_right", "c", "UndeadAxemaster_right(Clone)")]
	public void Spawner_spawns_after_spawnTime_and_replaces_killed_enemies_up_to_instantiateEnemyNo (string spawnerName, string tag, string cloneName) {
		Level.Load (1);
		GameObject spawner = GameObject.Find (spawnerName);
		dynamic script = spawner.GetComponent<MonoBehaviour> ();
		// With the front spawner's spawnTime of 2, this checks for no enemy at 1.75 s and exactly
		// one at 2.25 s.
		Application.RunFrames (script.spawnTime - 0.25f);
		Assert.Empty (GameObject.FindGameObjectsWithTag (tag));
		Application.RunFrames (0.5f);
		GameObject enemy = Assert.Single (GameObject.FindGameObjectsWithTag (tag));
		Assert.Equal (cloneName, enemy.name);
		Assert.Same (script.DuplicateAnimator, enemy.GetComponent<Animator> ().runtimeAnimatorController);
		// Each repeat_monster should add one enemy after afterDeadTime (3 s), until
		// instantiateEnemyNo (4) exist. Sends 1 to 3 raise the count to 2, 3 and 4, and the fourth
		// leaves it at min(5, 4) = 4.
		for (int spawned = 1; spawned <= script.instantiateEnemyNo; spawned++) {
			spawner.SendMessage ("repeat_monster");
			Application.RunFrames (script.afterDeadTime - 0.25f);
			Assert.Equal (spawned, GameObject.FindGameObjectsWithTag (tag).Length);
			Application.RunFrames (0.5f);
			Assert.Equal (Math.Min (spawned + 1, script.instantiateEnemyNo), GameObject.FindGameObjectsWithTag (tag).Length);
		}
	}

	[Fact]
	public void Enemies_walk_to_their_points_then_toward_or_facing_the_player_and_stop () {
		Level.Load (1);
		Application.RunFrames (20);
		GameObject front = GameObject.FindWithTag ("a");
		// After 20 s the front enemy should have WPindexPointer 1 and stand 6.5 to 7 units from
		// the Player. The side enemies should stay within 1.1 of their points, just over the
		// turningDistance of 1 set in Level.
		Assert.Equal (1, front.GetComponent<way_pointer> ().WPindexPointer);
		Assert.InRange (Distance (front, "Player"), 6.5f, 7);
		foreach ((string tag, string point) in new[] { ("b", "pointB"), ("c", "pointC") })
			Assert.InRange (Distance (GameObject.FindWithTag (tag), point), 0, 1.1f);
		foreach (string tag in new[] { "a", "b", "c" }) {
			GameObject enemy = GameObject.FindWithTag (tag);
			Vector3 forward = enemy.transform.rotation * new Vector3 (0, 0, 1);
			Vector3 toPlayer = GameObject.Find ("Player").transform.position - enemy.transform.position;
			// Forward is the rotated z axis. Its flat dot product with the way to the Player,
			// divided by the distance, is the cosine of the facing angle when both stand at the
			// same height, so 1 to three decimals means facing the Player.
			Assert.Equal (1, (forward.x * toPlayer.x + forward.z * toPlayer.z) / Distance (enemy, "Player"), 3);
		}
		Vector3[] stopped = Positions ();
		Application.RunFrames (2);
		Assert.Equal (stopped, Positions ());
	}

	[Fact]
	public void Six_kills_complete_level_1_and_move_level_comp_from_2_to_3 () {
		PlayerPrefs.SetInt ("level_comp", 2);
		Level.Load (1);
		Application.RunFrames (5);
		Send ("kill_stat", 6);
		// The level_comp menu should appear between 2.9 s and 3.1 s after the sixth kill, with
		// level_comp already raised and every enemy gone.
		Application.RunFrames (2.9f);
		Assert.Equal (3, PlayerPrefs.GetInt ("level_comp"));
		Assert.Null (GameObject.Find ("level_comp_menu(Clone)"));
		Application.RunFrames (0.2f);
		Assert.NotNull (GameObject.Find ("level_comp_menu(Clone)"));
		Assert.All (new[] { "a", "b", "c" }, tag => Assert.Null (GameObject.FindWithTag (tag)));
	}

	/// <summary>
	/// Rows are level, starting level_comp, kill target and expected level_comp. Level 2 with 3
	/// gives 4 because 3 is 2 + 1, while level 1 with 3 and level 2 with 2 stay as they were.
	/// </summary>
	[Theory]
	[InlineData (1, 3, 6, 3)]
	[InlineData (2, 3, 10, 4)]
	[InlineData (2, 2, 10, 2)]
	public void Level_ends_at_its_kill_target_and_moves_level_comp_only_from_the_level_number_plus_one (int level, int levelComp, int target, int expected) {
		PlayerPrefs.SetInt ("level_comp", levelComp);
		Level.Load (level);
		Application.RunFrames (1);
		Send ("kill_stat", target - 1);
		Application.RunFrames (4);
		Assert.Null (GameObject.Find ("level_comp_menu(Clone)"));
		Send ("kill_stat", 1);
		Application.RunFrames (4);
		Assert.NotNull (GameObject.Find ("level_comp_menu(Clone)"));
		Assert.Equal (expected, PlayerPrefs.GetInt ("level_comp"));
	}

	[Fact]
	public void Ten_hits_fail_the_level () {
		Level.Load (1);
		Application.RunFrames (1);
		// Nine hits leave player_hit_point in place; the tenth should remove it within 2.9 s and
		// open the game over menu only after 3.1 s.
		Send ("health_stat", 9);
		Application.RunFrames (1);
		Assert.NotNull (GameObject.Find ("player_hit_point"));
		Send ("health_stat", 1);
		Application.RunFrames (2.9f);
		Assert.Null (GameObject.Find ("player_hit_point"));
		Assert.Null (GameObject.Find ("game_over_menu(Clone)"));
		Application.RunFrames (0.2f);
		Assert.NotNull (GameObject.Find ("game_over_menu(Clone)"));
	}

	[Fact]
	public void Hud_shows_kills_health_shots_hint_and_progress () {
		Level.Load (1);
		Application.RunFrames (1.9f);
		Assert.Null (GameObject.FindWithTag ("hint_bar"));
		Application.RunFrames (0.2f);
		Assert.Equal ("6", GameObject.FindWithTag ("hint_bar").guiText.text);
		Send ("kill_stat", 3);
		Send ("health_stat", 2);
		PlayerPrefs.SetInt ("bullets", 30);
		// The level_comp_menu prefab carries the progress_stat tag, so FindWithTag can find the
		// progress text only on a clone of it.
		GameObject.Instantiate (Resources.Load ("level_comp_menu"));
		Application.RunFrames (0.1f);
		Assert.Equal ("3", GameObject.FindWithTag ("kill_bar").guiText.text);
		Assert.Equal ("80", GameObject.FindWithTag ("health_bar").guiText.text);
		Assert.Equal ("20", GameObject.FindWithTag ("bullet_bar").guiText.text);
		Assert.Equal ("65.0 % ", GameObject.FindWithTag ("progress_stat").guiText.text);
	}

	[Fact]
	public void Reset_puts_the_stats_back () {
		Level.Load (1);
		Application.RunFrames (1);
		Send ("kill_stat", 2);
		Send ("health_stat", 1);
		Send ("reset", 1);
		Assert.Equal (0, PlayerPrefs.GetInt ("killed"));
		Assert.Equal (100, PlayerPrefs.GetInt ("health_lost"));
	}

	[Fact]
	public void Pause_opens_the_pause_menu_and_stops_time_root_motion_and_zoom () {
		Level.Load (1);
		Application.RunFrames (5);
		Gun.Zooming = true;
		Application.Pause ();
		Assert.NotNull (GameObject.Find ("pause_menu(Clone)"));
		Assert.Equal (0, Time.timeScale);
		Assert.False (Gun.Zooming);
		Assert.All (new[] { "a", "b", "c" }, tag => Assert.False (GameObject.FindWithTag (tag).GetComponent<Animator> ().applyRootMotion));
		// Scaled time stands still at timeScale 0, so ten seconds after repeat_monster there
		// should still be only one front enemy.
		GameObject.Find ("spawner_front").SendMessage ("repeat_monster");
		Application.RunFrames (10);
		Assert.Single (GameObject.FindGameObjectsWithTag ("a"));

		// A second pause, with the first pause menu clone still in the scene, should leave
		// timeScale and Zooming as they are.
		Time.timeScale = 1;
		Gun.Zooming = true;
		Application.Pause ();
		Assert.Equal (1, Time.timeScale);
		Assert.True (Gun.Zooming);
	}

	[Fact]
	public void Level_scene_requests_an_interstitial_and_shows_it_once_when_a_menu_opens_and_scene_0_requests_none () {
		TextWriter standard = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Level.Load (1);
		Application.RunFrames (0.1f);
		Assert.Equal ("ad: interstitial loaded", output.ToString ().Trim ());
		Application.Pause ();
		Application.RunFrames (0.1f);
		Send ("health_stat", 10);
		Application.RunFrames (4);
		Assert.Single (output.ToString ().Split ('\n'), line => line.Trim () == "ad: interstitial shown");

		stats.isAdd = true;
		output.GetStringBuilder ().Clear ();
		// Level.Load builds the same objects for scene 0, yet nothing may be printed at all,
		// neither a load line nor a shown line.
		Level.Load (0);
		Application.RunFrames (0.1f);
		Application.Pause ();
		Application.RunFrames (0.1f);
		Console.SetOut (standard);
		Assert.Equal ("", output.ToString ());
	}
}
