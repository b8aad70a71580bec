/*
 * Moves a shell straight toward its target at 7 units per second and destroys it on arrival within
 * 0.1 units. When the target is gone, it destroys itself and every object tagged "Shell".
 */
using UnityEngine;
using UnityEngine.U2D;

public class ProjectTileScripts : MonoBehaviour
{
    private float speed = 7f;
    private Transform target;
    private GameObject[] shells;

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    public void SetTarget(Transform enemy)
    {
        target = enemy;
    }

    private void Move()
    {
        if (target != null)
        {
            if (Vector2.Distance(transform.position, target.position) < 0.1f)
            {
                Destroy(gameObject);
                return;
            }
            Vector2 dir = target.position - transform.position;
            // The direction is normalized so speed does not depend on distance; Translate works in
            // the object's local axes.
            transform.Translate(dir.normalized * Time.deltaTime * speed);
        }
        else
        {
            Destroy(gameObject);
            shells = GameObject.FindGameObjectsWithTag("Shell");
            for (int i = 0; i < shells.Length; i++)
            {
                Destroy(shells[i]);
            }
        }
    }
}
