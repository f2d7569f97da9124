/*
 * Builds one puzzle level in the scene from the "level2" JSON resource. Start reads the background
 * colour pairs and the levels array, then picks the category whose inclusive id range holds
 * MenuManager.loadLevelIndex before calling LoadLevel. LoadLevel sets the solution sprite and
 * copies the matching JSON entry into a Level with one MoveCube per movable group. It then spawns
 * each group's parent and coloured boxes, wires the bottom-panel buttons so each selects its
 * group, keeps only the control buttons the level lists, and hands the solution cells to Algoritm.
 * setControllable is the buttons' target and gives control to one group at a time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;


public class LevelLoaderV2 : MonoBehaviour {

	public string levelName;
	public int currentIndex;

	public GameObject boxDefault;
	public GameObject parentDefault;
	
	GridManager manager;

	public Level loadedLevel;

	private int parentCount;

	ButtonManager bm;
	private JSONArray levelsData;

	public Image levelSolutionImage;

	public string categoryName;

	public ArrayList levels = new ArrayList ();

	private GameObject leftPanel;

	private GameObject rightPanel;

	/// <summary>
	/// Every control name that can appear; any of these missing from a level's list has its tagged
	/// button switched off.
	/// </summary>
	string[] defaultControls = { "vertical", "horizontal", "rotate" };
	/// <summary>
	/// The side panels stay hidden until the first group is selected, and this flag makes that
	/// reveal happen only once.
	/// </summary>
	private bool firstClick = false;

	/// <summary>
	/// Holds BGColor pairs in file order and is indexed by level id modulo 10 in LoadLevel.
	/// </summary>
	public ArrayList bgColors = new ArrayList();

	public class BGColor{
		public Color topColor;
		public Color bottomColor;

		public BGColor(Color c1, Color c2){
			this.topColor = c1;
			this.bottomColor = c2;
		}
	}

	public class Level  {
		public string code;
		public string name;
		public int id;
		public GridManager manager;
		public int defaultMoveCount;
		public int minDefaultCount;
		public int maxDefaultCount;
		public ArrayList solution = new ArrayList ();
		public ArrayList parents = new ArrayList ();
		/// <summary>
		/// Fixed at three slots, and any slot the JSON does not fill stays null.
		/// </summary>
		public string[] controls = new string[3];
		public Level(){
		}
	}
	/// <summary>
	/// One movable group, holding two colours, its parent start position already converted to world
	/// units, its box offsets and the box objects spawned for it.
	/// </summary>
	public class  MoveCube{
		public Color color;
		public Color color2;
		public Vector3 position;
		public ArrayList cubesPosition = new ArrayList ();
		public ArrayList cubesGameObject =  new ArrayList();
		public MoveCube(){
		}
	}

	void Start(){
		manager = GameObject.Find ("Game Manager").GetComponent<GridManager>();

		TextAsset filedata = (TextAsset) Resources.Load("level2",typeof(TextAsset));
		string data = filedata.text;
		JSONNode parsed = JSON.Parse (data);
		levelsData = parsed ["levels"].AsArray;

		JSONArray bgcolors = parsed["backgrounds"].AsArray;
		for(int i=0;i<bgcolors.Count;i++){
			BGColor bgColor =  new BGColor(hexToColor(bgcolors[i][0].Value),hexToColor(bgcolors[i][1].Value));
			bgColors.Add(bgColor);
		}

		leftPanel = GameObject.Find("Left Panel");
		rightPanel = GameObject.Find("Right Panel");

		levelSolutionImage = GameObject.Find("Canvas/Top Panel/Solution/Main").GetComponent<Image>();

		int levelIndex = MenuManager.loadLevelIndex;
		print (levelIndex+". level yükleniyor.");

		// If several categories contain the index the last one wins, and if none does,
		// categoryName keeps its inspector value.
		for(int i=0;i<parsed["categorys"].Count;i++){
			if(levelIndex >= parsed ["categorys"][i] ["levels"][0].AsInt && levelIndex <= parsed ["categorys"][i] ["levels"][1].AsInt){
				this.categoryName = parsed ["categorys"] [i] ["name"].Value;
			}
		}

		LoadLevel (levelIndex);
	}

	public void LoadLevel(int _index){
		currentIndex = _index;

		// Check Solution Sprite!
		string solutionPath = "solutions/"+(_index+1);
		Sprite  solution = Resources.Load<Sprite>(solutionPath);
		if (solution) {
			this.levelSolutionImage.sprite = solution;
		} else {
			throw new System.Exception("Çözüm nesnesi yüklenemedi. Resources/solution içerisinde yüklenmeye çalışan [" + (_index+1)+"] kaynağını kontrol edin !");
		}
		// İstenilen Levelin Datasını yüklüyoruz.. Önce hayali bir sınıfa
		bool found = false;
		// The data is read from the entry whose id matches, wherever it stands in the array.
		int index = 0;
		// The loop does not break, so when ids repeat the last matching entry is used.
		for(int i=0;i<levelsData.Count;i++){
			if(levelsData[i] ["id"].AsInt == this.currentIndex){
				found = true;
				index = i;
			}
		}

		if(found){
			Level preLevel = new Level();
			preLevel.code = levelsData [index] ["code"];
			preLevel.name = levelsData [index] ["name"];
			preLevel.id = levelsData [index] ["id"].AsInt;
			preLevel.manager = manager;
			for(int i=0;i<levelsData[index]["controls"].Count;i++){
				preLevel.controls [i] = levelsData [index] ["controls"] [i].Value;
			}
			preLevel.defaultMoveCount = levelsData [index] ["defaultCount"].AsInt;
			preLevel.minDefaultCount = levelsData [index] ["moveCount"] [0].AsInt;
			preLevel.maxDefaultCount = levelsData [index] ["moveCount"] [1].AsInt;

			for(int i=0;i<levelsData[index]["solution"].Count;i++){
				Vector2 position = new Vector2(levelsData[index]["solution"][i][0].AsFloat,levelsData[index]["solution"][i][1].AsFloat);
				preLevel.solution.Add(position);
			}

			for(int i=0;i<levelsData[index]["parents"].Count;i++){
				MoveCube moveCube = new MoveCube();
				moveCube.color = hexToColor(levelsData[index]["parents"][i]["color"][0].Value);
				moveCube.color2 = hexToColor(levelsData[index]["parents"][i]["color"][1].Value);
				// x and z go through ConvertParentPosition, which adds the even-grid offset, while
				// y is only scaled by (1 + gridMargin), so a start y of 1 with margin 0.1 becomes
				// 1.1.
				moveCube.position = new Vector3(ConvertParentPosition(levelsData[index]["parents"][i]["start"][0].AsFloat),
				                                levelsData[index]["parents"][i]["start"][1].AsFloat + (levelsData[index]["parents"][i]["start"][1].AsFloat * manager.gridMargin),
				                                ConvertParentPosition(levelsData[index]["parents"][i]["start"][2].AsFloat));
				for(int j=0;j<levelsData[index]["parents"][i]["boxes"].Count;j++){
					Vector3 child = ConvertBoxPosition(levelsData[index]["parents"][i]["boxes"][j][0].AsFloat,
					                              levelsData[index]["parents"][i]["boxes"][j][1].AsFloat,
					                              levelsData[index]["parents"][i]["boxes"][j][2].AsFloat);
					moveCube.cubesPosition.Add(child);
				}
				preLevel.parents.Add(moveCube);
			}

			// Add level to array
			levels.Add(preLevel);
		} else {
			Debug.LogError("İstenilen level bulunamadı. İstenilen level id : " + this.currentIndex);
		}
		// Sonra Prefablere ekliyoruz.
		bm = this.GetComponent<ButtonManager> ();
		if (boxDefault != null || parentDefault != null) {
			// Setup background color!
			int color_index = this.currentIndex % 10;
			if(color_index < bgColors.Count){
				BGColor bgColor = (BGColor)bgColors[color_index];
				GameObject bg = GameObject.Find("BG");
				bg.GetComponent<Renderer>().material.SetColor("_Color",bgColor.topColor);
				bg.GetComponent<Renderer>().material.SetColor("_Color2",bgColor.bottomColor);
			} else {
				print("İstenilen renk datası yüklenemedi. Default renkler kullanılıyor.");
			}

			Level level = (Level)levels [0];
			loadedLevel = level;
			// Publishes the level code through a static field of MenuManager, which outlives scene
			// loads.
			MenuManager.loadLevelCode = level.code;
			levelName = level.name;
			this.parentCount = level.parents.Count;
			bm.Prepare (this.parentCount);

			// The bottom panel holds one child per group count, named for example "3 Parent". The
			// one matching this level is activated, and its buttons C1..CN are coloured and wired
			// below.
			GameObject panel = GameObject.Find("Canvas/Bottom Panel/"+this.parentCount.ToString()+ " Parent");
			panel.SetActive(true);
			// Kontrol büttonlarını atıyoruz..
			ArrayList controlList = new ArrayList();
			// kod kontrol için dolduruluyor.
			for(int i=0;i<loadedLevel.controls.Length;i++){
				controlList.Add(loadedLevel.controls[i]);
			}

			// tüm hareketleri offla
			for(int i=0;i<defaultControls.Length;i++){
				// A default control absent from the level's list has the button tagged with its
				// name switched off. FindWithTag only finds active objects, so each tagged button
				// must still be active at this point.
				if(controlList.IndexOf(defaultControls[i]) == -1){
					GameObject.FindWithTag(defaultControls[i]).SetActive(false);
				}
			}
			if(controlList.IndexOf("vertical") != -1){
				leftPanel.GetComponent<HideButton>().show = true;
			}
			if((controlList.IndexOf("horizontal") != -1) || (controlList.IndexOf("rotate") != -1)){
				rightPanel.GetComponent<HideButton>().show = true;
			}

			// Both side panels are hidden here. setControllable reveals them on the first
			// selection, according to the show flags set just above.
			leftPanel.SetActive(false);
			rightPanel.SetActive(false);
			for(int i=0;i<level.parents.Count;i++){
				Transform container = GameObject.Find("ParentsOrigins").transform;
				MoveCube moveCube = (MoveCube)level.parents[i];

				// Parents are placed relative to the "ParentsOrigins" object and named "1.
				// Parent", "2. Parent" and so on, which setControllable relies on to find them.
				GameObject parent = Instantiate (parentDefault, moveCube.position + container.position, Quaternion.identity) as GameObject;
				parent.name = (i +1)+ ". Parent";
				bm.Add(parent.transform,i);

				string pname = "C"+(i+1).ToString();
				Image img = panel.transform.FindChild(pname).GetComponent<Image>();
				Color c = moveCube.color;
				// An alpha of 190/255 is about 0.75, the same translucency the preview image gets
				// in setControllable.
				c.a = 190f/255f;
				img.color = c;
				Button btn = panel.transform.FindChild(pname).GetComponent<Button>();
				// Old listeners are removed so repeated loads don't stack handlers. The delegate
				// captures this iteration's parent and moveCube, because both are declared inside
				// the loop body.
				btn.onClick.RemoveAllListeners();
				btn.onClick.AddListener(delegate {
					this.setControllable(parent,moveCube.color);
				});

				for(int j=0;j<moveCube.cubesPosition.Count;j++){
					Vector3 cubePos = parent.transform.position + (Vector3)moveCube.cubesPosition[j];
					GameObject box = Instantiate (boxDefault, cubePos, Quaternion.identity) as GameObject;
					// The low/high and X/Y shader colours are both set from the group's two
					// colours.
					box.GetComponent<Renderer>().material.SetColor("_ColorLow",moveCube.color);
					box.GetComponent<Renderer>().material.SetColor("_ColorHigh",moveCube.color2);
					box.GetComponent<Renderer>().material.SetColor("_ColorX",moveCube.color);
					box.GetComponent<Renderer>().material.SetColor("_ColorY",moveCube.color2);
					box.transform.SetParent(parent.transform);
					box.name = i + "." + j + " cube";
					moveCube.cubesGameObject.Add(box);
				}
				// Runs only after every box of the group has been attached as a child.
				parent.GetComponent<MoveTask>().CalculateCollider();
			}
		} else {
			Debug.LogError("Level yükleyeciye tanımlanmayan gerekli objeler bulunmakta.");
		}
		// İstenilen Değerlerle duyuruyoruz..
		Algoritm algoritm = this.GetComponent<Algoritm>();
		// Runs after spawning, so Algoritm receives the solution cells of the level just built.
		algoritm.setLevelSolution(loadedLevel.solution);
	}

	public void setControllable(GameObject g , Color c){

		if(firstClick == false){
			if(leftPanel.GetComponent<HideButton>().show == true){
				leftPanel.SetActive(true);
			}
			if(rightPanel.GetComponent<HideButton>().show == true){
				rightPanel.SetActive(true);
			}
			firstClick = true;
		}
		// Clears control on every group, found by the names given in LoadLevel, so exactly one
		// group is controllable after the call.
		for(int i=1;i<=parentCount;i++){
			// Parentları kontrol etmesini engelle..
			GameObject obj = GameObject.Find(i.ToString()+". Parent");
			MoveTask task = obj.GetComponent<MoveTask>();
			task.control = false;
		}
		MoveTask movetask = g.GetComponent<MoveTask>();
		movetask.control = true;

		GameObject preview = GameObject.Find("CubePreview");
		Image img = preview.GetComponent<Image>();
		// Color is a struct, so changing alpha here leaves the caller's colour untouched.
		c.a = 190f/255f;
		img.color = c;
	}

	/// <summary>
	/// Accepts "RRGGBB" or "RRGGBBAA", with an optional "#" or "0x" prefix, and alpha defaults to
	/// 255. For example, "#FF8000" gives r 255, g 128, b 0 and a 255. Fewer than six hex digits
	/// make Substring throw.
	/// </summary>
	public Color hexToColor(string hex){
		hex = hex.Replace ("0x", "");
		hex = hex.Replace ("#", "");
		byte a = 255;
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		if(hex.Length == 8){
			a = byte.Parse(hex.Substring(6,2), System.Globalization.NumberStyles.HexNumber);
		}
		return new Color32(r, g, b, a);
	}

	/// <summary>
	/// Scales a grid coordinate by (1 + gridMargin) and adds half a cell plus half a margin on even
	/// grids. With margin 0.1 and def 2, an even count gives 2.75 and an odd count gives 2.2.
	/// </summary>
	public float ConvertParentPosition(float def){
		float addedFloat= 0f;
		if (manager.gridCount % 2 == 0) {
			addedFloat = 0.5f + manager.gridMargin/2f ;
		} 
		return def + (def*manager.gridMargin) + addedFloat;
	}
	/// <summary>
	/// Scales each component by (1 + gridMargin), so (1, 2, 0) with margin 0.1 becomes (1.1, 2.2,
	/// 0). The x = z = 0 branch scales only y, which matches because zero components stay zero.
	/// </summary>
	public Vector3 ConvertBoxPosition(float x,float y, float z){
		Vector3 newPos = new Vector3 (x, y, z);
		float margin = manager.gridMargin;
		if (x == 0 && z == 0) {
			if (y!=0){
				newPos.y = y + y*margin;
			}
		} else {
			newPos = new Vector3 (newPos.x + newPos.x * margin, newPos.y + newPos.y * margin, newPos.z+ newPos.z * margin);
		}
		return newPos;
	}

}
