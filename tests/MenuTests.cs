/*
 * Drives the Menu scene through MenuManager: panels and sound icons on start, switching panels,
 * page arrows, fading into a chosen level, muting sound into the grid scene, and the printed link
 * and quit lines. Each test reopens the scene through OpenMenu, which sets the static flags only
 * for that load and then restores their defaults, so later tests start from them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
	static bool On(string name) => GameObject.Find(name).activeSelf;

	static MenuManager OpenMenu(bool sound = true, bool showLevels = false)
	{
		MenuManager.soundStatus = sound;
		MenuManager.showLevels = showLevels;
		Play.Open("Menu");
		// The flags are static and outlive the scene, so they are reset right after Open; left
		// set, they would carry into the next test's menu.
		MenuManager.soundStatus = true;
		MenuManager.showLevels = false;
		return Object.FindObjectOfType<MenuManager>();
	}

	[Fact]
	public void StartShowsTheMainPanelOrTheLevelsAndSoundIconsThatMatchTheSwitch()
	{
		OpenMenu();
		Assert.True(On("Main") && On("Sound On"));
		Assert.False(On("Levels") || On("Sound Off"));
		OpenMenu(sound: false, showLevels: true);
		Assert.True(On("Levels") && On("Sound Off"));
		Assert.False(On("Main") || On("Sound On"));
	}

	[Fact]
	public void ChangeStateSwitchesPanelsAndHidesTheCubeWhileTheLevelsAreOpen()
	{
		OpenMenu();
		Renderer cube = GameObject.Find("Cube").GetComponent<Renderer>();
		Program.Tap("MenuManager.changeState");
		Assert.True(On("Levels") && !On("Main") && !cube.enabled);
		// The angles are saved while the levels panel is open so the test can show the cube turned
		// once the main panel is back.
		Vector3 turned = cube.transform.eulerAngles;
		Program.Tap("MenuManager.changeState");
		Assert.True(On("Main") && !On("Levels") && cube.enabled);
		Assert.NotEqual(turned, cube.transform.eulerAngles);
	}

	[Fact]
	public void PageButtonsShowThePageAndArrowsTheirCodePicks()
	{
		MenuManager menu = OpenMenu();
		menu.clickNext();
		Assert.True(On("Page 2") && On("Prev") && On("Next") && !On("Page 1"));
		menu.clickNext();
		Assert.True(On("Page 3") && !On("Next") && !On("Page 2"));
		menu.clickPrev();
		menu.clickPrev();
		Assert.True(On("Page 1") && !On("Prev") && !On("Page 2"));
		// Unlike the arrows, toggleLevels(false) lands on page 2 with Next off, as the assert
		// below expects.
		menu.toggleLevels(false);
		Assert.True(On("Page 2") && On("Prev") && !On("Next") && !On("Page 1"));
		menu.clickPrev();
		Assert.True(On("Page 1") && !On("Page 3"));
	}

	[Fact]
	public void SetTargetSceneFadesToBlackThenLoadsTheChosenLevel()
	{
		MenuManager menu = OpenMenu();
		menu.setTargetScene(2);
		// After one 0.05 s frame the fade is only part-way and the scene is unchanged; thirty more
		// frames, 1.5 s, let it finish and load the grid scene.
		Play.Frame();
		Assert.Equal("Menu", SceneManager.current);
		Assert.InRange(GameObject.Find("Fade").GetComponent<UnityEngine.UI.Image>().color.a, 0.01f, 0.99f);
		for (int i = 0; i < 30; i++)
			Play.Frame();
		Assert.Equal("Scenes/Grid", SceneManager.current);
		Assert.Equal("Üç", Object.FindObjectOfType<LevelLoaderV2>().levelName);
	}

	[Fact]
	public void ToggleSoundFlipsTheIconsAndSilencesTheGridScene()
	{
		OpenMenu();
		Program.Tap("MenuManager.toggleSound");
		Assert.True(On("Sound Off") && !On("Sound On"));
		Program.Tap("MenuManager.enterGame");
		Assert.Equal("Scenes/Grid", SceneManager.current);
		// A Wall-tagged collider sent to a grid cube should mark its parent as collided, while the
		// muted sound prints no Playing line.
		GameObject.Find("0.0 cube").SendMessage("OnTriggerEnter", new GameObject("Wall") { tag = "Wall" }.AddComponent<BoxCollider>());
		// The flag is restored before the asserts, so a failing assert cannot leave sound off for
		// later tests.
		MenuManager.soundStatus = true;
		Assert.True(GameObject.Find("1. Parent").GetComponent<MoveTask>().collision);
		Assert.DoesNotContain("Playing", Play.Output.ToString());
	}

	[Fact]
	public void LinksOpenTheirUrlsAndExitQuits()
	{
		MenuManager menu = OpenMenu();
		menu.moreGames();
		menu.getGame();
		menu.ExitGame();
		Assert.EndsWith("Opening https://play.google.com/store/apps/dev?id=DEVELOPER_ID\n"
			+ "Opening https://play.google.com/store/apps/details?id=com.example.shadows.blockpuzzle\nQuitting\n", Play.Output.ToString());
	}
}
