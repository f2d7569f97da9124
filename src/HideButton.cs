using UnityEngine;

public class HideButton : MonoBehaviour {

	// Whether this side panel is shown once a group is chosen.
	public bool show = false;
}
