/*
 * Drives the main menu: it switches between the main and levels panels, pages the level select
 * across three panels, toggles the sound icons and stores the chosen level before fading out. Its
 * static fields outlive scene loads, so they carry the sound setting, the selected level index and
 * the last loaded level code between the menu and the game scene. LevelLoaderV2 reads
 * loadLevelIndex and writes loadLevelCode.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {

	public static int gameEndCount = 0;
	public static  bool soundStatus = true;
	public static int loadLevelIndex = 0;
	/// <summary>
	/// When this is set before the scene loads, Start opens straight on the levels panel.
	/// </summary>
	public static bool showLevels = false;
	
	public GameObject levelsPanel;
	public GameObject mainPanel;

	public GameObject rotateCube;

	public GameObject[] soundOn;
	/// <summary>
	/// Paired with soundOn by index, so it needs at least as many entries.
	/// </summary>
	public GameObject[] soundOff;

	private int levelCount = 0;
	public bool main = true;

	public GameObject firstPanel;
	public GameObject secondPanel;
	public GameObject thirdPanel;

	public bool first = true;

	public Sprite starWhite;
	/// <summary>
	/// The current level-select page, from 1 to 3. prev is hidden on page 1 and next on page 3,
	/// which keeps paging within that range.
	/// </summary>
	private int levelNow = 1;

	public GameObject nextButton;
	public GameObject prevButton;
	public Sprite lockImage;

	public static bool setupRewardEvent = false;

	public static string loadLevelCode;

	void Start () {
		mainPanel.SetActive (true);
		levelsPanel.SetActive (false);

		for(int i=0;i<soundOn.Length;i++){
			if(soundStatus){
				soundOn [i].SetActive (true);
				soundOff [i].SetActive (false);
			} else {
				soundOn [i].SetActive (false);
				soundOff [i].SetActive (true);
			}
		}
		if(showLevels){
			changeState();
		}
	}

	/// <summary>
	/// Any value other than 1 or 2 shows the third page.
	/// </summary>
	public void clickNext(){
		levelNow++;
		if (levelNow == 1) {
			firstPanel.SetActive(true);
			secondPanel.SetActive(false);
			thirdPanel.SetActive(false);
			prevButton.SetActive(false);
			nextButton.SetActive(true);
		} else if(levelNow == 2){
			firstPanel.SetActive(false);
			secondPanel.SetActive(true);
			thirdPanel.SetActive(false);
			prevButton.SetActive(true);
			nextButton.SetActive(true);
		} else {
			firstPanel.SetActive(false);
			secondPanel.SetActive(false);
			thirdPanel.SetActive(true);
			prevButton.SetActive(true);
			nextButton.SetActive(false);
		}
	}
	
	public void clickPrev(){
		levelNow--;
		if (levelNow == 1) {
			firstPanel.SetActive(true);
			secondPanel.SetActive(false);
			thirdPanel.SetActive(false);
			prevButton.SetActive(false);
			nextButton.SetActive(true);
		} else if(levelNow == 2){
			firstPanel.SetActive(false);
			secondPanel.SetActive(true);
			thirdPanel.SetActive(false);
			prevButton.SetActive(true);
			nextButton.SetActive(true);
		} else {
			firstPanel.SetActive(false);
			secondPanel.SetActive(false);
			thirdPanel.SetActive(true);
			prevButton.SetActive(true);
			nextButton.SetActive(false);
		}
	}

	/// <summary>
	/// Resets to the first or second panel and sets levelNow to match, so paging counts from it.
	/// </summary>
	public void toggleLevels(bool f){
		this.first = f;
		levelNow = first ? 1 : 2;
		if(first){
			firstPanel.SetActive(true);
			secondPanel.SetActive(false);
			thirdPanel.SetActive(false);
			prevButton.SetActive(false);
			nextButton.SetActive(true);
		} else {
			firstPanel.SetActive(false);
			secondPanel.SetActive(true);
			thirdPanel.SetActive(false);
			prevButton.SetActive(true);
			nextButton.SetActive(false);
		}
	}

	/// <summary>
	/// The index is stored in the static field before the fade starts, so the next scene can read
	/// it.
	/// </summary>
	public void setTargetScene(int i){
		loadLevelIndex = i;
		this.gameObject.GetComponent<FadeEffect> ().BeginFade (1);
	}

	/// <summary>
	/// main starts true, so the call from Start flips it to false and shows the levels panel.
	/// RandomRotate's hide flag is true whenever the levels panel is shown.
	/// </summary>
	public void changeState () {
		this.main = !this.main;
		if (main) {
			mainPanel.SetActive (true);
			levelsPanel.SetActive (false);
			rotateCube.GetComponent<RandomRotate>().hide = false;
		} else {
			mainPanel.SetActive (false);
			levelsPanel.SetActive (true);
			rotateCube.GetComponent<RandomRotate>().hide = true;
		}
	}

	public void moreGames(){
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}

	public void getGame(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.shadows.blockpuzzle");
	}

	public void enterGame(){
		SceneManager.LoadScene ("Scenes/Grid");
	}

	/// <summary>
	/// Flips the shared static flag, so the choice persists across scenes for the rest of the run.
	/// </summary>
	public void toggleSound () {
		soundStatus = !soundStatus;
		for(int i=0;i<soundOn.Length;i++){
			if(soundStatus){
				soundOn [i].SetActive (true);
				soundOff [i].SetActive (false);
			} else {
				soundOn [i].SetActive (false);
				soundOff [i].SetActive (true);
			}
		}
	}
	
	/// <summary>
	/// Application.Quit has no effect when running in the editor.
	/// </summary>
	public void ExitGame () {
		Application.Quit ();
	}
}
