/*
 * Tracks kills and health for a level, copies them into PlayerPrefs and on-screen GUIText, and
 * decides when the level is won or lost. kill_stat and health_stat change the counters by reading
 * back the numbers shown in the kill and health texts. Every frame, Update polls scene objects by
 * name or tag to pick the level's kill target and fill the bars, and it starts level_ended or
 * level_failed once. Both coroutines wait three seconds, open a menu prefab and remove tagged
 * objects. Interstitial ads are requested when those start, and one is shown when a menu appears.
 */
using UnityEngine;
using System.Collections;

public class stats : MonoBehaviour {
	public GUIText kill;
	public GUIText health;
	public GUIText progress;
	int health_int;
	int kill_int;
	/// <summary>
	/// Kill count that wins the current level, shown in the hint bar; it stays 0 until Update finds
	/// a level_N object.
	/// </summary>
	float kill_target;
	/// <summary>
	/// Set once a win is handled, so level_ended and the level_comp update run a single time.
	/// </summary>
	bool isDone;
	/// <summary>
	/// Static, so every stats instance shares it and it keeps its value across scene loads; this
	/// class only ever sets it to false.
	/// </summary>
	public static bool isAdd = true;
	/// <summary>
	/// Guards against starting level_failed again on later frames while health stays at or below 0.
	/// </summary>
	bool isFailed;
	/// <summary>
	/// Lets the hint coroutine start only on the first frame a Player object exists.
	/// </summary>
	bool isHint=true;
	
	void Start () {
		kill_int = 0;
		health_int = 100;
		kill = GameObject.FindWithTag ("kill_stat").guiText;
		// The "health_lost" key holds remaining health (100 here), and the bullet bar shows 50
		// minus the stored "bullets" value.
		PlayerPrefs.SetInt ("killed", kill_int);
		health = GameObject.FindWithTag ("health_stat").guiText;
		PlayerPrefs.SetInt ("health_lost", health_int);
		PlayerPrefs.SetInt ("bullets",50);
		// Scene 0 gets no ad request; every other scene asks the Admob object to request an
		// interstitial before Update may show one.
		if(Application.loadedLevel > 0)
			GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().RequestInterstitial ();
	}

	void assign_player_prefs()
	{
		// Adds one to the stored level_comp, which PlayerPrefs reads as 0 if it was never set.
		PlayerPrefs.SetInt ("level_comp",PlayerPrefs.GetInt("level_comp") + 1);
	}

	IEnumerator hint () {
		// Waits two seconds of scaled time, then creates the hint bar prefab.
		yield return new WaitForSeconds(2f);
		Instantiate(Resources.Load("hint_bar"));
	}

	void Update () {
		// Whichever menu clone appears first triggers the interstitial; the names carry the
		// "(Clone)" suffix that Instantiate gives prefab copies.
		if (GameObject.Find ("pause_menu(Clone)") && isAdd) {
			GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
			isAdd = false;
		} 
		else if (GameObject.Find ("game_over_menu(Clone)") && isAdd) {
			GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
			isAdd=false;
		}
		else if (GameObject.Find ("level_comp_menu(Clone)") && isAdd) {
			GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
			isAdd=false;
		}
		if (GameObject.Find ("Player") && isHint) {
			StartCoroutine("hint");
			isHint = false;
		}
	 	if(GameObject.FindWithTag("hint_bar"))
		{GameObject.FindWithTag("hint_bar").guiText.text = kill_target.ToString();}
		if(GameObject.FindWithTag("bullet_bar"))
		{GameObject.FindWithTag("bullet_bar").guiText.text = ((50-PlayerPrefs.GetInt("bullets"))).ToString();}
		if (GameObject.FindWithTag("progress_stat")) {
			progress = GameObject.FindWithTag("progress_stat").guiText;
			// Progress is the average of the health percent and the kill percent. For example,
			// health 80 with 3 of 6 kills gives (80 + 50) / 2 = 65.0 %. While kill_target is still
			// 0, the kill term is 0.
			float health_percent = ((PlayerPrefs.GetInt("health_lost")/100f)*100);
			float kill_percent = kill_target > 0 ? ((PlayerPrefs.GetInt("killed")/kill_target)*100) : 0;
			progress.text = ((kill_percent+health_percent)/2).ToString("F1")+" % ";
		}
		if(GameObject.FindWithTag("kill_bar"))
		{GameObject.FindWithTag("kill_bar").guiText.text = PlayerPrefs.GetInt("killed").ToString();}
		if(GameObject.FindWithTag("health_bar"))
		{GameObject.FindWithTag("health_bar").guiText.text = PlayerPrefs.GetInt("health_lost").ToString();}
		
		// Only the first level_N object found counts, checked from level_1 upward, and its kill
		// target is set again every frame.
		if (GameObject.Find ("level_1")) {
			kill_target = 6;
			// The test uses equality, so the win fires on the frame kill_int reaches the target,
			// and isDone keeps it from firing again.
			if (kill_int == kill_target && isDone == false) {
				StartCoroutine("level_ended");
				PlayerPrefs.SetInt ("killed",kill_int);
				// level_comp advances only when it equals this level's number plus one: on level 1
				// a stored 2 becomes 3, while a stored 3 from a replay stays.
				if(PlayerPrefs.GetInt("level_comp")-1 == 1)
				{
					assign_player_prefs();
				}
				isDone = true;}
		} 
		else if (GameObject.Find ("level_2")) {
			kill_target = 10;
			// Same rule for level 2 with 10 kills: a stored level_comp of 3 becomes 4.
			if (kill_int == kill_target && isDone == false) {
				StartCoroutine("level_ended");
				PlayerPrefs.SetInt ("killed",kill_int);
				if(PlayerPrefs.GetInt("level_comp")-2 == 1)
				{
					assign_player_prefs();
				}
				isDone = true;}
		} 
		else if (GameObject.Find ("level_3")) {
			kill_target = 6;
			if (kill_int == kill_target && isDone == false) {
				StartCoroutine("level_ended");
				PlayerPrefs.SetInt ("killed",kill_int);
				if(PlayerPrefs.GetInt("level_comp")-3 == 1)
				{
					assign_player_prefs();
				}
				isDone = true;}
		} 
		else if (GameObject.Find ("level_4")) {
			kill_target = 10;
			if (kill_int == kill_target && isDone == false) {
				StartCoroutine("level_ended");
				PlayerPrefs.SetInt ("killed",kill_int);
				if(PlayerPrefs.GetInt("level_comp")-4 == 1)
				{
					assign_player_prefs();
				}
				isDone = true;}
		} 
		else if (GameObject.Find ("level_5")) {
			// Level 5 needs 12 kills and advances level_comp only from 6 to 7.
			kill_target = 12;
			if (kill_int == kill_target && isDone == false) {
				StartCoroutine("level_ended");
				PlayerPrefs.SetInt ("killed",kill_int);
				if(PlayerPrefs.GetInt("level_comp")-5 == 1)
				{
					assign_player_prefs();
				}
				isDone = true;}
		}

		// GameObject.Find only returns active objects, so player_hit_point must still be active at
		// this point. isFailed keeps level_failed from restarting while health stays at or below 0.
		if (health_int <=0 && isFailed==false) {GameObject.Find("player_hit_point").SetActive(false);
			StartCoroutine("level_failed");isFailed = true;}
	}

	/// <summary>
	/// Requests the next interstitial, then after three seconds of scaled time opens the
	/// level-complete menu unless one exists. It then removes one object for each of the tags 1 to
	/// 5, a, b and c; FindWithTag returns a single object, so any others with the same tag remain.
	/// </summary>
	IEnumerator level_ended () {
		if(Application.loadedLevel > 0)
			GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().RequestInterstitial ();
		yield return new WaitForSeconds (3f);
		if (!GameObject.Find ("level_comp_menu(Clone)"))
			Instantiate (Resources.Load ("level_comp_menu"));
		if(GameObject.FindWithTag("1"))
		{DestroyImmediate(GameObject.FindWithTag("1"));}
		if(GameObject.FindWithTag("2"))
		{DestroyImmediate(GameObject.FindWithTag("2"));}
		if(GameObject.FindWithTag("3"))
		{DestroyImmediate(GameObject.FindWithTag("3"));}
		if(GameObject.FindWithTag("4"))
		{DestroyImmediate(GameObject.FindWithTag("4"));}
		if(GameObject.FindWithTag("5"))
		{DestroyImmediate(GameObject.FindWithTag("5"));}
		if(GameObject.FindWithTag("a"))
		{DestroyImmediate(GameObject.FindWithTag("a"));}
		if(GameObject.FindWithTag("b"))
		{DestroyImmediate(GameObject.FindWithTag("b"));}
		if(GameObject.FindWithTag("c"))
		{DestroyImmediate(GameObject.FindWithTag("c"));}
	}
	/// <summary>
	/// Same steps as level_ended, but it opens the game-over menu instead.
	/// </summary>
	IEnumerator level_failed () {
		if(Application.loadedLevel > 0)
			GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().RequestInterstitial ();
		yield return new WaitForSeconds (3f);
		if (!GameObject.Find ("game_over_menu(Clone)"))
			Instantiate (Resources.Load ("game_over_menu"));
		if(GameObject.FindWithTag("1"))
		{DestroyImmediate(GameObject.FindWithTag("1"));}
		if(GameObject.FindWithTag("2"))
		{DestroyImmediate(GameObject.FindWithTag("2"));}
		if(GameObject.FindWithTag("3"))
		{DestroyImmediate(GameObject.FindWithTag("3"));}
		if(GameObject.FindWithTag("4"))
		{DestroyImmediate(GameObject.FindWithTag("4"));}
		if(GameObject.FindWithTag("5"))
		{DestroyImmediate(GameObject.FindWithTag("5"));}
		if(GameObject.FindWithTag("a"))
		{DestroyImmediate(GameObject.FindWithTag("a"));}
		if(GameObject.FindWithTag("b"))
		{DestroyImmediate(GameObject.FindWithTag("b"));}
		if(GameObject.FindWithTag("c"))
		{DestroyImmediate(GameObject.FindWithTag("c"));}
	}

	/// <summary>
	/// Does nothing while any menu is open; otherwise it opens the pause menu and sets timeScale to
	/// 0, which also stalls the WaitForSeconds waits in this class.
	/// </summary>
	void OnApplicationPause ()
	{
		if((GameObject.Find ("pause_menu(Clone)")))
		{
			return;
		}
		if(GameObject.Find ("game_over_menu(Clone)"))
		{
			return;
		}
		if(GameObject.Find ("level_comp_menu(Clone)"))
		{
			return;
		}
		Instantiate (Resources.Load ("pause_menu"));
		Time.timeScale = 0;
		// Turns off root motion on the static animators of the enemy kinds whose tag is present in
		// the scene, and ends gun zoom.
		if (GameObject.FindWithTag("a")) 
		{
			animation_control.anim.applyRootMotion = false;
		}
		if (GameObject.FindWithTag("b")) 
		{
			animation_control_left.anim.applyRootMotion = false;
		}
		if (GameObject.FindWithTag("c")) 
		{
			animation_control_right.anim.applyRootMotion = false;
		}
		if (Gun.Zooming) 
		{
			Gun.Zooming = false;
		}
	}
	/// <summary>
	/// Resets only the stored values; kill_int, health_int and both texts keep their current
	/// numbers.
	/// </summary>
	void reset()
	{
		PlayerPrefs.SetInt ("killed", 0);
		PlayerPrefs.SetInt ("health_lost", 100);
	}
	void kill_stat()
	{
		// The on-screen text is the source of the count, so it must hold an integer or int.Parse
		// throws; for example "5" becomes "6", and then kill_int and "killed" copy it.
		kill.text = (int.Parse(kill.text) + 1).ToString ();
		kill_int = int.Parse(kill.text);
		PlayerPrefs.SetInt ("killed", kill_int);

	}
	void health_stat()
	{
		// Each hit takes 10 from the shown health, so starting from 100 the tenth call reaches 0
		// and Update starts level_failed.
		health.text = (int.Parse(health.text) - 10).ToString ();
		health_int = int.Parse(health.text); 
		PlayerPrefs.SetInt ("health_lost", health_int);
	}

}
