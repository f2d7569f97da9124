using UnityEngine;
using System.Collections;

public class Algoritm : MonoBehaviour {

	// The loaded level's solution cells (Vector2).
	public ArrayList solution = new ArrayList();

	public void setLevelSolution(ArrayList levelSolution){
		solution = levelSolution;
	}
}
