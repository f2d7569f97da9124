/*
 * Marks the grid cell straight below this object as active each frame, and reports wall or box
 * collisions to the parent's MoveTask while playing a matching sound. The cell hit on one frame is
 * stored in the list and switched off at the start of the next frame, so a cell stays active only
 * while the downward raycast keeps hitting it.
 */
using UnityEngine;
using System.Collections;
using System;

public class Box : MonoBehaviour
{
    public LayerMask mask;
    public GameObject temp;
    private ArrayList list = new ArrayList();
    SoundManager soundManager;

    // Use this for initialization
    void Start()
    {
        soundManager = GameObject.Find("Game Manager").GetComponent<SoundManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Clears the active flag of cells marked on the previous frame before a new cell is
        // chosen.
        for (int i = 0; i < list.Count; i++)
        {
            GameObject grid = (GameObject)list[i];
            grid.GetComponent<Grid>().active = false;
            list.RemoveAt(i);
        }

        RaycastHit Hit;
        Ray ray = new Ray(transform.position, Vector3.down);

        // Casts at most 20 units down and hits only layers included in mask.
        if (Physics.Raycast(ray, out Hit, 20, mask))
        {
            if (Hit.collider.gameObject.tag == "Grid")
            {
                temp = Hit.collider.gameObject;
                GameObject grid = Hit.collider.gameObject;
                Grid cell = grid.GetComponent<Grid>();
                cell.active = true;
                Debug.DrawLine(ray.origin, Hit.point, Color.red);
                list.Add(grid);
            }
        }

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Wall")
        {
            Transform parent = this.transform.parent;
            MoveTask task = parent.GetComponent<MoveTask>();
            task.setCollision();
            // The collision is already reported, and any exception from playing the sound is
            // swallowed so trigger handling still completes.
            try
            {
                soundManager.PlaySound("wall");
            }
            catch (Exception)
            {
            }
        }

        if (other.tag == "Box")
        {
            Transform parent = this.transform.parent;
            MoveTask task = parent.GetComponent<MoveTask>();
            task.setCollision();
            try
            {
                soundManager.PlaySound("box");
            }
            catch (Exception)
            {
            }
        }
    }
}
