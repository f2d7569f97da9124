using UnityEngine;

public class GridManager : MonoBehaviour {

	public int gridCount;
	public float gridMargin;

	public GameObject cell;

	// Lays out gridCount x gridCount cells centred on the origin, at the height of the cell prefab. A grid
	// coordinate n sits at n + n*gridMargin, plus half a cell and half a margin on an even grid, as the
	// loaders place their groups.
	void Start () {
		float addedFloat = 0f;
		if (gridCount % 2 == 0) {
			addedFloat = 0.5f + gridMargin/2f;
		}
		for(int x=-gridCount/2;x<gridCount-gridCount/2;x++){
			for(int z=-gridCount/2;z<gridCount-gridCount/2;z++){
				Vector3 position = new Vector3(x + x*gridMargin + addedFloat, cell.transform.position.y, z + z*gridMargin + addedFloat);
				Instantiate (cell, position, Quaternion.identity);
			}
		}
	}
}
