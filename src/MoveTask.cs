using UnityEngine;

public class MoveTask : MonoBehaviour {

	// The player steers this group.
	public bool control = false;
	public bool collision = false;

	// The group hit a wall or a box, which ends its move.
	public void setCollision(){
		collision = true;
	}

	// Fits the group's BoxCollider around all its child cubes (unit cubes).
	public void CalculateCollider(){
		Vector3 half = new Vector3(0.5f, 0.5f, 0.5f);
		Vector3 min = transform.position;
		Vector3 max = transform.position;
		bool first = true;
		foreach(Transform child in transform){
			min = first ? child.position - half : Vector3.Min(min, child.position - half);
			max = first ? child.position + half : Vector3.Max(max, child.position + half);
			first = false;
		}
		BoxCollider box = GetComponent<BoxCollider>();
		box.center = (min + max) / 2f - transform.position;
		box.size = max - min;
	}
}
