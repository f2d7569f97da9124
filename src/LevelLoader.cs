/*
 * Reads the "level" text resource as JSON and turns each entry of its "levels" array into a Level.
 * Each Level holds two group centres, per-box offsets and a list of 2D solution cells, with
 * positions scaled by the grid manager's margin. Start then spawns one parent object per group for
 * the entry chosen by levelIndex and builds that group's boxes as its children. The GridManager on
 * the object named "Game Manager" must exist when Start runs, since the centres and every Level
 * read its gridCount and gridMargin.
 */
using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour {
	
	public int levelIndex;

	public GameObject box1,box2,parent;

	public GridManager manager;

	public ArrayList levels =  new ArrayList();

	void Start () {
		manager = GameObject.Find ("Game Manager").GetComponent<GridManager>(); 
		TextAsset filedata = (TextAsset) Resources.Load("level",typeof(TextAsset));
		string data = filedata.text;
		SimpleJSON.JSONNode parsed = SimpleJSON.JSON.Parse (data);
		SimpleJSON.JSONArray results = parsed ["levels"].AsArray;
		for(int i=0;i<results.Count;i++){
			Level level =  new Level(results[i]["name"].Value,results[i]["number"].AsInt,manager);
			SimpleJSON.JSONArray box1Data = results[i]["box1"].AsArray;
			SimpleJSON.JSONArray box2Data = results[i]["box2"].AsArray;
			SimpleJSON.JSONArray solution = results [i]["solution"].AsArray;

			// An even grid count has no cell centred on the origin, so centres get an extra half
			// cell plus half a margin. With gridMargin 0.1 and x = 2 this gives 2 + 0.2 + 0.55 =
			// 2.75, while an odd count gives 2.2. The y coordinate is taken unchanged in both
			// branches.
			if (manager.gridCount % 2 == 0) {
				float addedFloat = 0.5f + manager.gridMargin/2f ;
				level.box1Center = new Vector3 (results [i] ["box1_parent"] ["x"].AsInt + results [i] ["box1_parent"] ["x"].AsInt*manager.gridMargin+addedFloat, 
					results [i] ["box1_parent"] ["y"].AsInt,
					results [i] ["box1_parent"] ["z"].AsInt + results [i] ["box1_parent"] ["z"].AsInt*manager.gridMargin+addedFloat);
				level.box2Center  = new Vector3(results [i] ["box2_parent"] ["x"].AsInt + results [i] ["box2_parent"] ["x"].AsInt*manager.gridMargin+addedFloat,
					results[i]["box2_parent"]["y"].AsInt,
					results [i] ["box2_parent"] ["z"].AsInt + results [i] ["box2_parent"] ["z"].AsInt*manager.gridMargin + addedFloat);
			} else {
				level.box1Center = new Vector3 (results [i] ["box1_parent"] ["x"].AsInt+ results [i] ["box1_parent"] ["x"].AsInt*manager.gridMargin , results [i] ["box1_parent"] ["y"].AsInt, results [i] ["box1_parent"] ["z"].AsInt+ results [i] ["box1_parent"] ["z"].AsInt*manager.gridMargin);
				level.box2Center  = new Vector3(results [i] ["box2_parent"] ["x"].AsInt+ results [i] ["box2_parent"] ["x"].AsInt*manager.gridMargin, results[i]["box2_parent"]["y"].AsInt, results [i] ["box2_parent"] ["z"].AsInt+ results [i] ["box2_parent"] ["z"].AsInt*manager.gridMargin);
			}


			for(int j=0;j<box1Data.Count;j++){
				level.setBox1(box1Data[j]["x"].AsInt,box1Data[j]["y"].AsInt,box1Data[j]["z"].AsInt);
			}

			for(int j=0;j<box2Data.Count;j++){
				level.setBox2(box2Data[j]["x"].AsInt,box2Data[j]["y"].AsInt,box2Data[j]["z"].AsInt);
			}

			for(int j=0;j<solution.Count;j++){
				level.setSolution(solution[j]["x"].AsInt,solution[j]["y"].AsInt);
			}

			levels.Add (level);
		}
		// Reports how many entries the JSON held, not how many groups were spawned.
		print (parsed ["levels"].Count + " adet level yüklendi.");
		if(box1 != null || box2 !=null || parent != null){
			// levelIndex must lie between 0 and the number of loaded entries minus one.
			Level nowLevel = (Level)levels [levelIndex];
			ArrayList boxes1 = nowLevel.box1;
			Vector3 pos1 = nowLevel.box1Center;
			GameObject par1 = Instantiate (parent, pos1, Quaternion.identity) as GameObject;
			Vector3 pos2 = nowLevel.box2Center;
			GameObject par2 = Instantiate (parent, pos2, Quaternion.identity) as GameObject;
			for (int i = 0; i < boxes1.Count; i++) {
				// Each box sits at the parent's position plus its already scaled offset, and is
				// then parented so the group moves as one.
				Vector3 c1 = par1.transform.position + (Vector3)boxes1 [i];
				GameObject g1 = Instantiate (box1, c1, Quaternion.identity) as GameObject;
				g1.transform.SetParent(par1.transform);
			}

			ArrayList boxes2 = nowLevel.box2;
			for (int i = 0; i < boxes2.Count; i++) {
				Vector3 c2 = par2.transform.position + (Vector3)boxes2 [i];
				GameObject g2 = Instantiate (box2, c2, Quaternion.identity) as GameObject;
				g2.transform.SetParent(par2.transform);
			}

			par1.transform.position = nowLevel.box1Center;
			par2.transform.position = nowLevel.box2Center;

		}
	}
	
	/// <summary>
	/// Plain data for one entry. margin is copied from the manager at construction, so later
	/// changes to gridMargin don't reach offsets added afterwards.
	/// </summary>
	public class Level{
		public string name;
		public int number;
		public Vector3 box1Center;
		public Vector3 box2Center;
		public ArrayList box1 = new ArrayList();
		public ArrayList box2 =  new ArrayList();
		public ArrayList solution =  new ArrayList();
		public float margin;

		public Level(string name , int number , GridManager manager){
			this.name = name;
			this.number = number;
			this.margin = manager.gridMargin;
		}

		/// <summary>
		/// Scales each component of the offset by (1 + margin), so (1, 2, 0) with margin 0.1
		/// becomes (1.1, 2.2, 0). The x = z = 0 branch scales only y, which gives the same result
		/// because the other components are zero.
		/// </summary>
		public void setBox1(int x ,int y, int z){
			Vector3 box = new Vector3 (x, y, z);
			if (x == 0 && z == 0) {
				if (y!=0){
					box.y = y + y*margin;
				}
				box1.Add (box);
			} else {
				box = new Vector3 (box.x + box.x * margin, box.y + box.y * margin, box.z + box.z * margin);
				box1.Add (box);
			}
		}

		public void setBox2(int x ,int y, int z){
			Vector3 box = new Vector3 (x, y, z);
			if (x == 0 && z == 0) {
				if (y!=0){
					box.y = y + y*margin;
				}
				box2.Add (box);
			} else {
				box = new Vector3 (box.x + box.x * margin, box.y + box.y * margin, box.z + box.z * margin);
				box2.Add (box);
			}
		}

		/// <summary>
		/// Solution cells stay as unscaled integer grid coordinates.
		/// </summary>
		public void setSolution(int x ,int y){
			Vector2 position = new Vector2 (x, y);
			solution.Add (position);
		}

		/// <summary>
		/// Formats as "number. name", followed by a space and a newline.
		/// </summary>
		public string toString(){
			return number + ". " + name +" \n";
		}

	}


}
