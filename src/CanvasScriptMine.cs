/*
 * Handles the main canvas: level labels, restart and player-switch keys, the profiler toggle,
 * quality and pop-up settings, and scene loading for menu actions. PlayerPrefs values carry level
 * progress and settings between scenes, and shown level numbers are scene indices minus 6.
 */
using UnityEngine;
using UnityEngine.UI;


using UnityEngine.SceneManagement;

public class CanvasScriptMine : MonoBehaviour {

	public UnityEngine.UI.Text mainMenuLevelIndicator;
	private GameObject[] players;
	public GameObject[] players2;
	bool isPaused;

	public UnityEngine.UI.Text levelTxt;
	public bool ChangeSwitchPlayer;
	public GameObject ImageToChange;
	public GameObject[] deactivate;
	public GameObject[] activate;
	public GameObject fps;
	public GameObject objrestart;
	public GameObject profiler1;
	public GameObject profiler2;

	public GameObject extra;
	public GameObject extra2;
	private int jumpToLevelDesire;



	void Start () {
		if(mainMenuLevelIndicator){
			// Saved LEVEL is a scene index; subtracting 6 gives the shown number, e.g. LEVEL 10
			// shows "4/144", and anything under 6 shows 0.
			int levelNumber=PlayerPrefs.GetInt("LEVEL")-6;  //OFFSET
			if(levelNumber<0){levelNumber=0;}
			mainMenuLevelIndicator.GetComponent<Text>().text=levelNumber + "/" + 144;
		}

		if (levelTxt != null) {
			levelTxt.GetComponent<Text>().text = string.Empty+(Application.loadedLevel-6);  //OFFSET
		}
		if (profiler1 != null) {
			// A stored 0, which an unset key also reads as, hides both profilers; any other value
			// shows them.
			if (PlayerPrefs.GetInt ("ShowProfiler") == 0) {
				profiler1.SetActive (false);
				profiler2.SetActive (false);
			} else {
				profiler1.SetActive (true);
				profiler2.SetActive (true);
			}
		}
	}
	public void ChangePopUp(bool hide){
		if(hide){
			PlayerPrefs.SetInt("HidePopUps",42);
		}else{
			PlayerPrefs.SetInt("HidePopUps",0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The else-if chain handles at most one of restart, switch and profiler toggle per frame.
		if (Input.GetKeyDown ("r") || Input.GetButtonDown("RestartController")) {
			Application.LoadLevel (Application.loadedLevel);
		} else if (Input.GetKeyDown ("c") || Input.GetButtonDown("SwitchPlayerController")) {
			SwitchPlayer ();
		}else if(Input.GetKeyDown(KeyCode.F1) && profiler1 != null){
			profiler1.SetActive(!profiler1.activeInHierarchy);
			profiler2.SetActive(!profiler2.activeInHierarchy);
			if(PlayerPrefs.GetInt ("ShowProfiler")==0){
				PlayerPrefs.SetInt ("ShowProfiler",1);
			}else{
				PlayerPrefs.SetInt ("ShowProfiler",0);
			}
		}
	}

	void ChangeQuality(){ 
		foreach (GameObject temp in deactivate) {
			temp.SetActive(false);
		}
		foreach (GameObject temp in activate) {
			temp.SetActive(true);
		}
	}
	void HighQuality(){
		QualitySettings.SetQualityLevel(0,true);
	}
	void NormalQuality(){
		QualitySettings.SetQualityLevel(2,true);
	}
	void LowQuality(){
		QualitySettings.SetQualityLevel(4,true);
	}
	void JumpLevel(){
		ImageToChange.SetActive (true);

	}
	void CancelJumpToLevel(){

		Application.LoadLevel(Application.loadedLevel);
	}
	void SkipLevel(){
		// Loads the scene after the saved level only when that index exceeds 7; e.g. LEVEL 7 loads
		// scene 8, while LEVEL 6 does nothing.
		int level = PlayerPrefs.GetInt ("LEVEL") + 1;
		if(level>7){
		Application.LoadLevel (level);
		}
	}
	void QuitGame(){
		Application.Quit ();
	}
	/// <summary>
	/// Empty text hides extra; otherwise extra is shown first, then non-numeric text makes
	/// int.Parse throw, leaving jumpToLevelDesire unchanged.
	/// </summary>
	public void ValueChanged(string text){

		if (text != string.Empty) {
			extra.SetActive (true);
			jumpToLevelDesire = int.Parse (text);
		} else {
			extra.SetActive(false);		
		}
		

	}
	void JumpRightNow(){
		// Adds the same offset of 6: entering 3 loads scene 9 if the build has more than 9 scenes,
		// otherwise extra2 is shown.
		if (jumpToLevelDesire+6 < Application.levelCount) {
			Application.LoadLevel (jumpToLevelDesire+6);
		} else {
			extra2.SetActive(true);		
		}
	}
	void Survive(){
		Application.LoadLevel (4);
	}
	void Settings(){
		Application.LoadLevel (3);
	}
	void Back(){
		Application.LoadLevel (1);
	}
	void MiniGame(){
		Application.LoadLevel (4);
	}
	void BackToMainMenu(){
		Application.LoadLevel (1);
	}
	void RestartGame(){
		PlayerPrefs.SetInt ("HidePopUps", 42);
		PlayerPrefs.SetInt("KillNumber",0);
		PlayerPrefs.SetInt ("NumberOfRestarts", 0);
		Application.LoadLevel (5);
	}
	void RestartGame2(){
		objrestart.SetActive (true);
	}
	void NewGame(){		
		// Resumes at the saved level if it is above 5, else starts at scene 5.
		if (PlayerPrefs.GetInt ("LEVEL") > 5) {
			Application.LoadLevel(PlayerPrefs.GetInt ("LEVEL"));
		}else{
			Application.LoadLevel (5);
		}
	}
	void EndlessRunner(){		
			Application.LoadLevel (5);
	}
	void ShowCredits(){
		Application.LoadLevel(2);
	}
	void PauseGame(){
		if(isPaused){
			// Unpausing sets the time scale to 1.5, not 1.
			Time.timeScale=1.5f;
			isPaused=false;
		}else{
			Time.timeScale=0;
			isPaused=true;
		}
	}
	public void SwitchplayerStatusCanChange(){
		ImageToChange.SetActive (false);
	}
	void SwitchPlayer(){
		// Once a yellow Button has set ChangeSwitchPlayer, switching is ignored; otherwise
		// SwitchStatus runs on every Player and PlayerWithSuperPowers object found right now.
		if (!ChangeSwitchPlayer) {
			players = GameObject.FindGameObjectsWithTag("Player");
			if(players.Length!=0){
				foreach(GameObject temp in players){
				temp.GetComponent<PlayerMove>().SwitchStatus ();
				}
			}
			players2 = GameObject.FindGameObjectsWithTag("PlayerWithSuperPowers");
			if(players2.Length!=0){
				foreach(GameObject temp in players2){
					temp.GetComponent<PlayerMove>().SwitchStatus ();
				}
			}
		}
	}

}
