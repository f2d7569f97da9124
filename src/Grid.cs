using UnityEngine;

public class Grid : MonoBehaviour {

	// Set by Box while a cube stands above this cell.
	public bool active = false;
}
