/*
 * Lets the player drag a tower with the mouse and drop it on a free slot. A raycast under the
 * cursor each frame records what the pointer is over. On release over a "GearsSide" slot, the
 * object snaps there, the slot becomes "SideFull" and the object is tagged as a placed tower;
 * otherwise it returns to its last position. Touching a "Delete" area destroys it, frees its slot
 * and refunds half the tower price.
 */
using UnityEngine;

public class MovementObjects : Loader<MovementObjects>
{
    private Collider Collider;
    private Vector3 offset;
    /// <summary>
    /// Last resting position; it is used to snap back after a failed drop and to find the slot or
    /// spawn point this object occupies by exact position match.
    /// </summary>
    Vector3 startpos;
    private RaycastHit2D hit;
    private Vector2 mousePosition;
    private GameObject gm;
    private GameObject[] points;
    void Start()
    {
        startpos = GetComponent<Transform>().position;
    }

    private void OnMouseDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Stores the gap between object and cursor so the grab point stays put while dragging.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
        }
    }

    private void OnMouseDrag()
    {

        // Shifting the cursor 50 screen pixels left offsets the dragged object from the pointer.
        Vector2 currentPosition = new Vector2((Input.mousePosition.x-50), Input.mousePosition.y);
        transform.position = Camera.main.ScreenToWorldPoint(currentPosition) + offset;
        TowerControll tower = gameObject.GetComponent<TowerControll>();
        if (tower != null)
        {
            // The tower's behaviour stays off while dragged and is turned back on only after a
            // valid drop.
            tower.enabled = false;

        }
    }

    public void Update()
    {
        mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A zero-direction 2D raycast returns the collider at the point itself, which OnMouseUp
        // then reads.
        hit = Physics2D.Raycast(mousePosition, Vector2.zero);
    }
    private void OnMouseUp()
    {
        if (hit.collider != null && hit.collider.tag == "GearsSide")
         {
            if (GameObject.FindGameObjectWithTag("SpawnDell"))
            {
                // The spawn point this object started from is tagged "SpawnPointsGears" again,
                // found by exact equality with startpos.
                points = GameObject.FindGameObjectsWithTag("SpawnDell");
                for (int i = 0; i < points.Length; i++)
                {
                    if (points[i].transform.position == startpos)
                    {
                        points[i].tag = "SpawnPointsGears";
                    }
                }
            }
            TowerControll tower = gameObject.GetComponent<TowerControll>();
            if (tower != null)
            {
                tower.enabled = true;

            }
            gameObject.transform.position = hit.collider.transform.position;
            // Marks the slot occupied so no other tower can drop there; startpos moves to it for
            // later snap-backs and freeing.
            hit.collider.tag = "SideFull";
            startpos = hit.collider.transform.position;
            gameObject.tag = "Gearss";
        }
        else if(hit.collider == null || hit.collider.tag != "GearsSide")
        {
            transform.position = startpos;
        }        
        Loader<Manager>.Instance.AudioSource.PlayOneShot(SoundManager.Instance.Towerbuild);
    }
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Delete")
        {
            Destroy(gameObject);
            if (GameObject.FindGameObjectWithTag("SideFull"))
            {
                points = GameObject.FindGameObjectsWithTag("SideFull");
                for (int i = 0; i < points.Length; i++)
                {
                    // Frees the slot this tower occupied, matched by startpos.
                    if (points[i].transform.position == startpos)
                    {
                        points[i].tag = "GearsSide";
                    }
                }
            }
            if (GameObject.FindGameObjectWithTag("SpawnDell"))
            {
                points = GameObject.FindGameObjectsWithTag("SpawnDell");
                for (int i = 0; i < points.Length; i++)
                {
                    if (points[i].transform.position == startpos)
                    {
                        points[i].tag = "SpawnPointsGears";
                    }
                }
            }
            Loader<Manager>.Instance.AudioSource.PlayOneShot(SoundManager.Instance.Arrow);
            // The refund uses integer division, so a price of 3 returns 1.
            Loader<Manager>.Instance.TotalMoney += Loader<Manager>.Instance.PriceTow/2;
        }
        
    }
}
