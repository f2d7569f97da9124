/*
 * Opens the grid scene at a chosen level index and checks what was built, by name or path:
 * positions, the fitted collider, colours, shown panels, category and solution, control after
 * button taps, marked cells and hit sounds. Positions follow Program.Build's 4-cell grid with
 * margin 0.1, where grid coordinate n lands at n·1.1 + 0.55.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GridSceneTests
{
	static LevelLoaderV2 Load(int level)
	{
		// Set before opening, so the index is in place when the scene is built.
		MenuManager.loadLevelIndex = level;
		Play.Open("Scenes/Grid");
		return Object.FindObjectOfType<LevelLoaderV2>();
	}

	static string[] Cubes(string group) =>
		GameObject.Find(group).transform.Cast<Transform>().Select(c => c.position.ToString()).ToArray();

	[Fact]
	public void LoadingALevelBuildsItsGroupsControlsAndColours()
	{
		LevelLoaderV2 loader = Load(1);
		// Grid coordinate -1 gives -1.1 + 0.55 = -0.55 and 0 gives 0.55, so the group stands on
		// its first cube.
		Assert.Equal("(-0.55, 0, -0.55)", GameObject.Find("1. Parent").transform.position.ToString());
		Assert.Equal(new[] { "(-0.55, 0, -0.55)", "(0.55, 0, -0.55)" }, Cubes("1. Parent"));
		Assert.Equal(new[] { "(1.65, 0, 1.65)", "(1.65, 1.1, 1.65)" }, Cubes("2. Parent"));
		BoxCollider collider = GameObject.Find("2. Parent").GetComponent<BoxCollider>();
		// Cubes at y 0 and 1.1 span -0.5 to 1.6, so size y is 2.1 and the centre sits 0.55 above
		// the group at (1.65, 0, 1.65); x and z span one cube.
		Assert.Equal("(0, 0.55, 0) (1, 2.1, 1)", collider.center + " " + collider.size);
		Material cube = GameObject.Find("2. Parent").transform.FindChild("1.1 cube").GetComponent<Renderer>().material;
		Assert.Equal(loader.hexToColor("0000FF"), cube.GetColor("_ColorLow"));
		Assert.Equal(loader.hexToColor("000080"), cube.GetColor("_ColorY"));
		Color button = GameObject.Find("Canvas/Bottom Panel/2 Parent/C1").GetComponent<Image>().color;
		// Alpha 190/255, about 0.745, matches a byte alpha of 190 scaled to 0..1.
		Assert.Equal(new Color(0, 1, 0, 190f / 255f), button);
		Assert.True(GameObject.Find("Canvas/Bottom Panel/2 Parent").activeSelf);
		Assert.False(GameObject.Find("Up").activeSelf);
		Assert.True(GameObject.Find("Move").activeSelf && GameObject.Find("Turn").activeSelf);
		Assert.Equal("Kolay", loader.categoryName);
		Assert.Equal(loader.hexToColor("402020"), GameObject.Find("BG").GetComponent<Renderer>().material.GetColor("_Color"));
		Assert.Equal("solutions/2", GameObject.Find("Canvas/Top Panel/Solution/Main").GetComponent<Image>().sprite.name);
		Assert.Same(loader.loadedLevel.solution, loader.GetComponent<Algoritm>().solution);
		Assert.Equal(new Vector2(1, 1), loader.loadedLevel.solution[2]);
	}

	[Fact]
	public void ALevelPastTheBackgroundsKeepsTheDefaultColours()
	{
		LevelLoaderV2 loader = Load(2);
		// No background colour is set, so the material returns default(Color), all zero.
		Assert.Equal(default(Color), GameObject.Find("BG").GetComponent<Renderer>().material.GetColor("_Color"));
		Assert.Contains("Default renkler kullanılıyor", Play.Output.ToString());
		Assert.Equal("Zor", loader.categoryName);
	}

	[Fact]
	public void AMissingSolutionImageThrowsBeforeTheLevelIsRead()
	{
		LevelLoaderV2 loader = Load(0);
		// The message must name [4] and levels must still hold one entry, so the throw comes
		// before this level is added.
		Exception e = Assert.Throws<Exception>(() => loader.LoadLevel(3));
		Assert.Contains("[4]", e.Message);
		Assert.Single(loader.levels);
	}

	[Fact]
	public void TappingAGroupButtonGivesOnlyThatGroupControlAndShowsTheFlaggedPanels()
	{
		Load(1);
		Assert.False(GameObject.Find("Right Panel").activeSelf);
		// Buttons are reached by path because every group panel has its own C1, and Find by a bare
		// name returns the first in scene order.
		GameObject.Find("Canvas/Bottom Panel/2 Parent/C2").GetComponent<Button>().onClick.Invoke();
		Assert.True(GameObject.Find("2. Parent").GetComponent<MoveTask>().control);
		Assert.False(GameObject.Find("1. Parent").GetComponent<MoveTask>().control);
		Assert.True(GameObject.Find("Right Panel").activeSelf);
		Assert.False(GameObject.Find("Left Panel").activeSelf);
		Assert.Equal(new Color(0, 0, 1, 190f / 255f), GameObject.Find("CubePreview").GetComponent<Image>().color);
		GameObject.Find("Canvas/Bottom Panel/2 Parent/C1").GetComponent<Button>().onClick.Invoke();
		Assert.False(GameObject.Find("2. Parent").GetComponent<MoveTask>().control);
		Assert.True(GameObject.Find("1. Parent").GetComponent<MoveTask>().control);
	}

	static string[] ActiveCells() => UnityEngine.SceneManagement.SceneManager.objects
		.Where(g => g.GetComponent<Grid>()?.active == true).Select(g => g.transform.position.ToString()).ToArray();

	[Fact]
	public void EachCubeMarksTheCellBeneathItAndACellIsClearedOnceNoCubeIsAbove()
	{
		Load(0);
		Assert.Equal(new[] { "(0.55, -1, 0.55)", "(1.65, -1, 0.55)" }, ActiveCells());
		// Moving the group moves its cubes with it by one grid step of 1.1; after a frame the cell
		// at x 1.65 is cleared and the one at -0.55 is marked.
		GameObject.Find("1. Parent").transform.position += new Vector3(-1.1f, 0, 0);
		Play.Frame();
		Assert.Equal(new[] { "(-0.55, -1, 0.55)", "(0.55, -1, 0.55)" }, ActiveCells());
	}

	[Fact]
	public void ACubeMeetingAWallOrABoxEndsItsMoveAndPlaysTheSoundWhileSoundIsOn()
	{
		MenuManager.soundStatus = true;
		Load(1);
		GameObject cube = GameObject.Find("0.0 cube");
		GameObject wall = new GameObject("Wall") { tag = "Wall" };
		// The wall's GameObject constructor puts it on the scene list; the trigger is sent
		// straight to the cube, and only its own group's move is expected to end.
		cube.SendMessage("OnTriggerEnter", wall.AddComponent<BoxCollider>());
		Assert.True(GameObject.Find("1. Parent").GetComponent<MoveTask>().collision);
		Assert.False(GameObject.Find("2. Parent").GetComponent<MoveTask>().collision);
		cube.SendMessage("OnTriggerEnter", GameObject.Find("1.0 cube").GetComponent<BoxCollider>());
		// With sound off the third hit plays nothing, so only two lines are expected.
		MenuManager.soundStatus = false;
		cube.SendMessage("OnTriggerEnter", wall.GetComponent<BoxCollider>());
		MenuManager.soundStatus = true;
		Assert.Equal(new[] { "Playing wall", "Playing box" }, Play.Printed("Playing"));
	}
}
