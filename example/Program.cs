// Does Unity's part for the scripts: builds the objects of each scene with the components and inspector values
// that the scripts expect, runs the frames, and taps what the command line names, in order.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Layer of the cells. Box's mask is 1 &lt;&lt; 8 = 256, and Physics.Raycast skips any object
	/// whose layer bit is not in the mask, so rays cast with that mask meet only cells.
	/// </summary>
	const int GridLayer = 8;

	// A first argument "LevelLoader:N" starts the grid scene of the first loader; with no taps, the menu plays level 0.
	public static void Main(string[] args)
	{
		// For example "LevelLoader:2 C1" opens the scene named "LevelLoader:2", which Build reads
		// as level index 2, and then taps only "C1", since the first argument is skipped.
		bool levelLoader = args.Length > 0 && args[0].StartsWith("LevelLoader:");
		Open(levelLoader ? args[0] : "Menu");
		// Defaults apply only when there are no arguments at all; "LevelLoader:N" on its own opens
		// the scene and taps nothing.
		if (args.Length == 0)
			args = new[] { "MenuManager.changeState", "MenuManager.setTargetScene:0", "C1" };
		foreach (string tap in args.Skip(levelLoader ? 1 : 0))
			Tap(tap);
		Print();
	}

	// Loads a scene and runs its first frame.
	public static void Open(string scene)
	{
		// RunFrame calls build with the scene name when it handles a pending load, so the hook
		// must be set before that frame.
		SceneManager.build = Build;
		SceneManager.LoadScene(scene);
		// LoadScene only records the name; this frame builds the scene and runs Start, then one
		// Update, on its behaviours.
		SceneManager.RunFrame(0.05f);
	}

	// "Type.method" or "Type.method:value" calls that public method on the scene's component of that type, "C1".."C3"
	// clicks that group button; then frames run, enough for a fade to finish.
	public static void Tap(string tap)
	{
		Console.WriteLine("> " + tap);
		// Splitting on both signs gives "MenuManager.setTargetScene:0" as three parts and "C1" as
		// one.
		string[] parts = tap.Split('.', ':');
		if (parts.Length == 1) {
			// Only active objects match, so "C2" clicks the button in whichever group panel is
			// shown; with no active match, First throws.
			SceneManager.objects.First(g => g.name == tap && g.activeInHierarchy).GetComponent<Button>().onClick.Invoke();
		} else {
			// The type name is looked up in the assembly that holds MenuManager, and the first
			// component of that type on an active object is called.
			object target = Object.FindObjectOfType(typeof(MenuManager).Assembly.GetType(parts[0]));
			var method = target.GetType().GetMethod(parts[1]);
			// The value text is converted to the method's first parameter type, for example to an
			// int when that parameter is an int.
			method.Invoke(target, parts.Length == 2 ? null : new[] { Convert.ChangeType(parts[2], method.GetParameters()[0].ParameterType) });
		}
		// 60 frames of 0.05 s are 3 s of game time; a fade at FadeEffect's 0.8 per second gains
		// 0.04 a frame and reaches 1 after 25 frames, and the scene it loads is built at the start
		// of the next frame.
		for (int i = 0; i < 60; i++)
			SceneManager.RunFrame(0.05f);
	}

	public static void Build(string scene)
	{
		if (scene == "Menu") {
			BuildMenu();
			return;
		}
		GameObject manager = Make("Game Manager", null, typeof(GridManager), typeof(SoundManager), typeof(AudioSource));
		GridManager grid = manager.GetComponent<GridManager>();
		grid.gridCount = 4;
		grid.gridMargin = 0.1f;
		// The cell prefab's height, -1, is the height at which GridManager lays out every cell.
		grid.cell = Prefab("Cell", "Grid", typeof(Grid), typeof(BoxCollider));
		grid.cell.layer = GridLayer;
		grid.cell.transform.position = new Vector3(0, -1, 0);
		// SoundManager.PlaySound finds a clip by name, so these names are the ones it can play.
		manager.GetComponent<SoundManager>().clips = new[] { new AudioClip { name = "wall" }, new AudioClip { name = "box" } };
		GameObject cube = Prefab("Cube", "Box", typeof(Renderer), typeof(Box), typeof(BoxCollider));
		cube.GetComponent<Box>().mask = 1 << GridLayer;
		GameObject group = Prefab("Parent", "Untagged", typeof(MoveTask), typeof(BoxCollider));
		// A "LevelLoader:N" scene gets only the shared objects and the first loader, with no
		// canvas or buttons.
		if (scene.StartsWith("LevelLoader:")) {
			LevelLoader first = Make("Level Loader", null, typeof(LevelLoader)).GetComponent<LevelLoader>();
			first.levelIndex = int.Parse(scene.Split(':')[1]);
			first.box1 = cube;
			first.box2 = cube;
			first.parent = group;
			return;
		}
		LevelLoaderV2 loader = Make("Level Loader", null, typeof(LevelLoaderV2), typeof(ButtonManager), typeof(Algoritm)).GetComponent<LevelLoaderV2>();
		loader.boxDefault = cube;
		loader.parentDefault = group;
		Make("Interstitial", null, typeof(ReklamInterstitial));
		Make("BG", null, typeof(Renderer));
		Make("ParentsOrigins", null);
		GameObject canvas = Make("Canvas", null);
		Make("Main", Make("Solution", Make("Top Panel", canvas)), typeof(Image));
		Make("CubePreview", canvas, typeof(Image));
		GameObject bottom = Make("Bottom Panel", canvas);
		// Panels "1 Parent" to "3 Parent" hold that many buttons and all start hidden, so a "C"
		// tap finds nothing until one of them is activated.
		for (int n = 1; n <= 3; n++) {
			GameObject panel = Make(n + " Parent", bottom);
			panel.SetActive(false);
			for (int c = 1; c <= n; c++)
				Make("C" + c, panel, typeof(Image), typeof(Button));
		}
		Make("Up", Make("Left Panel", canvas, typeof(HideButton))).tag = "vertical";
		GameObject right = Make("Right Panel", canvas, typeof(HideButton));
		Make("Move", right).tag = "horizontal";
		Make("Turn", right).tag = "rotate";
	}

	static void BuildMenu()
	{
		GameObject menu = Make("MenuManager", null, typeof(MenuManager), typeof(FadeEffect));
		menu.GetComponent<FadeEffect>().fadeImage = Make("Fade", menu, typeof(Image)).GetComponent<Image>();
		MenuManager m = menu.GetComponent<MenuManager>();
		m.mainPanel = Make("Main", null);
		m.levelsPanel = Make("Levels", null);
		m.soundOn = new[] { Make("Sound On", m.mainPanel) };
		m.soundOff = new[] { Make("Sound Off", m.mainPanel) };
		m.firstPanel = Make("Page 1", m.levelsPanel);
		m.secondPanel = Make("Page 2", m.levelsPanel);
		m.thirdPanel = Make("Page 3", m.levelsPanel);
		m.prevButton = Make("Prev", m.levelsPanel);
		m.nextButton = Make("Next", m.levelsPanel);
		m.secondPanel.SetActive(false);
		m.thirdPanel.SetActive(false);
		m.prevButton.SetActive(false);
		m.rotateCube = Make("Cube", null, typeof(RandomRotate), typeof(Renderer));
		Make("Banner", null, typeof(AdManager));
	}

	static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject g = new GameObject(name);
		foreach (Type t in components)
			g.AddComponent(t);
		if (parent != null)
			g.transform.SetParent(parent.transform);
		return g;
	}

	// A prefab is an asset, not a scene object.
	static GameObject Prefab(string name, string tag, params Type[] components)
	{
		GameObject g = Make(name, null, components);
		g.tag = tag;
		// Off the scene list, the prefab gets no Start or Update and is not found, hit or printed;
		// its Instantiate copies are listed and receive its public field values, such as Box.mask.
		SceneManager.objects.Remove(g);
		return g;
	}

	// What the scripts left in the scene.
	public static void Print()
	{
		Console.WriteLine("Scene: " + SceneManager.current);
		if (SceneManager.current == "Menu") {
			foreach (string n in new[] { "Main", "Levels", "Page 1", "Page 2", "Page 3", "Prev", "Next", "Sound On", "Sound Off" })
				Console.WriteLine(n + (GameObject.Find(n).activeSelf ? ": on" : ": off"));
			Console.WriteLine(GameObject.Find("Cube").GetComponent<Renderer>().enabled ? "Cube: turning" : "Cube: hidden");
			return;
		}
		LevelLoaderV2 loader = Object.FindObjectOfType<LevelLoaderV2>();
		if (loader)
			Console.WriteLine("Level: " + loader.levelName + ", category " + loader.categoryName);
		foreach (GameObject g in SceneManager.objects.Where(g => g.GetComponent<MoveTask>() != null))
			Console.WriteLine(g.name + " at " + g.transform.position + (g.GetComponent<MoveTask>().control ? ", under control" : "")
				+ ", cubes " + string.Join(" ", g.transform.Cast<Transform>().Select(c => c.position)));
		if (loader)
			Console.WriteLine("Control buttons: " + string.Join(", ", SceneManager.objects.Where(g => new[] { "vertical", "horizontal", "rotate" }.Contains(g.tag) && g.activeSelf).Select(g => g.tag)));
		// Objects without a Grid give null here, which is not true, so only cells are listed.
		Console.WriteLine("Active cells: " + string.Join(" ", SceneManager.objects.Where(g => g.GetComponent<Grid>()?.active == true).Select(g => g.transform.position)));
	}
}
