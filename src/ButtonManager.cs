using UnityEngine;

public class ButtonManager : MonoBehaviour {

	// The transforms of the level's groups, by index.
	public Transform[] parents;

	public void Prepare(int count){
		parents = new Transform[count];
	}

	public void Add(Transform parent, int index){
		parents[index] = parent;
	}
}
