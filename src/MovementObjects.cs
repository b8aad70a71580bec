using UnityEngine;

public class MovementObjects : Loader<MovementObjects>
{
    private Collider Collider;
    private Vector3 offset;
    Vector3 startpos;
    private RaycastHit2D hit;
    private Vector2 mp;
    private GameObject gm;
    private GameObject[] g;
    void Start()
    {
        startpos = GetComponent<Transform>().position;
    }

    private void OnMouseDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
        }
    }

    private void OnMouseDrag()
    {

        Vector2 currentPosition = new Vector2((Input.mousePosition.x-50), Input.mousePosition.y);
        transform.position = Camera.main.ScreenToWorldPoint(currentPosition) + offset;
        TowerControll tower = gameObject.GetComponent<TowerControll>();
        if (tower != null)
        {
            tower.enabled = false;

        }
    }

    public void Update()
    {
        mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        hit = Physics2D.Raycast(mp, Vector2.zero);
    }
    private void OnMouseUp()
    {
        if (hit.collider != null && hit.collider.tag == "GearsSide")
         {
            if (GameObject.FindGameObjectWithTag("SpawnDell"))
            {
                g = GameObject.FindGameObjectsWithTag("SpawnDell");
                for (int i = 0; i < g.Length; i++)
                {
                    if (g[i].transform.position == startpos)
                    {
                        g[i].tag = "SpawnPointsGears";
                    }
                }
            }
            TowerControll tower = gameObject.GetComponent<TowerControll>();
            if (tower != null)
            {
                tower.enabled = true;

            }
            gameObject.transform.position = hit.collider.transform.position;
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
                g = GameObject.FindGameObjectsWithTag("SideFull");
                for (int i = 0; i < g.Length; i++)
                {
                    if (g[i].transform.position == startpos)
                    {
                        g[i].tag = "GearsSide";
                    }
                }
            }
            if (GameObject.FindGameObjectWithTag("SpawnDell"))
            {
                g = GameObject.FindGameObjectsWithTag("SpawnDell");
                for (int i = 0; i < g.Length; i++)
                {
                    if (g[i].transform.position == startpos)
                    {
                        g[i].tag = "SpawnPointsGears";
                    }
                }
            }
            Loader<Manager>.Instance.AudioSource.PlayOneShot(SoundManager.Instance.Arrow);
            Loader<Manager>.Instance.TotalMoney += Loader<Manager>.Instance.PriceTow/2;
        }
        
    }
}
