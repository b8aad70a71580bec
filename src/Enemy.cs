/*
 * Moves an enemy along the scene's "Path" waypoints, then toward the "Finish" object, and settles
 * hits, slowing, poison and death against the shared Manager. Start gathers the waypoints sorted
 * by name and registers with the Manager. Each trigger with a waypoint advances nextPoint, so name
 * order is path order. Reaching the finish unregisters the enemy and costs one HP, while a shell
 * hit goes through EnemiHit, which either damages and slows or pays the reward and calls Die.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : Loader<Enemy>
{
    [SerializeField] private float speed = 1f;
    [SerializeField] private float defspeed;
    /// <summary>
    /// Index into mPoint of the waypoint being approached; it equals mPoint.Count once all are
    /// passed, which sends the enemy to the exit.
    /// </summary>
    private int nextPoint;
    private bool slowed;
    [SerializeField] private GameObject[] array;
    private GameObject exit;
    [SerializeField] List<GameObject> mPoint;

    [SerializeField] private int health;
    [SerializeField] private int rewardAmount;
    private bool isDead;
    /// <summary>
    /// While true, EnemiHit does not set slowed through its second check; Poisonoff clears it.
    /// </summary>
    [SerializeField] private bool bafp;
    public bool IsDead { get { return isDead; } }
    private Collider2D enemycollider;
    Animator anim;

    void Start()
    {
        Find();
        exit = GameObject.FindWithTag("Finish");
        enemycollider = GetComponent<Collider2D>();
        anim = GetComponent<Animator>();
        Loader<Manager>.Instance.RegisterEnemy(this);
    }

    public void Find()
    {
        mPoint = GameObject.FindGameObjectsWithTag("Path").ToList();
        // Names are compared as strings, so "Point10" sorts before "Point2"; waypoint names must
        // sort in path order.
        mPoint = mPoint.OrderBy((value) => value.name).ToList();

    }
    // Update is called once per frame
    void Update()
    {
        if (!isDead)
        {
            // Schedules a single speed reset 3 seconds after a slow begins; the IsInvoking check
            // stops every frame from queuing another call.
            if (slowed && !IsInvoking("mFreez"))
            {
                Invoke("mFreez", 3f);
            }
            // Only the entry whose index equals nextPoint moves the enemy; the other iterations
            // just log.
            for (int i = 0; i < mPoint.Count; i++)
            {
                if (i == nextPoint)
                {
                    transform.position = Vector2.MoveTowards(transform.position, mPoint[i].transform.position, speed * Time.deltaTime);
                }
                Debug.Log("Итерация " + i);
                Debug.Log("nextPoint " + nextPoint);
            }

            if (nextPoint == mPoint.Count)
            {
                transform.position = Vector2.MoveTowards(transform.position, exit.transform.position, speed * Time.deltaTime);
            }
            else if (nextPoint > mPoint.Count) { Destroy(gameObject); }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        try
        {
            if (collision.gameObject.tag == "Path")
            {
                // Each waypoint touch advances the target by one, so touching the same waypoint
                // twice skips ahead.
                nextPoint += 1;
            }

            else if (collision.tag == "Finish")
            {
                Loader<Manager>.Instance.RoundEscaped += 1;
                Loader<Manager>.Instance.TotalEscaped += 1;
                Loader<Manager>.Instance.UnregisterEnemy(this);
                Loader<Manager>.Instance.IsWaveOver();
                Loader<Manager>.Instance.HP -= 1;
                if (Loader<Manager>.Instance.HP < 0)
                {
                    Loader<Manager>.Instance.HP = 0;
                }
            }

            else if (collision.tag == "Shell")
            {
                // Reads damage and slow amount from the shell's ProjectTiles, then destroys the
                // shell so it counts once; exceptions in this block are swallowed by the empty
                // catch.
                ProjectTiles projectile = collision.GetComponent<ProjectTiles>();
                EnemiHit(projectile.AttackDamage, projectile.FreezDmg);
                Destroy(collision.gameObject);

            }
        }
        catch
        {

        }
    }

    public void EnemiHit(int hitPoints, float Freez)
    {
        // A hit that would leave health at 0 or below takes the kill branch without lowering
        // health; for example, health 5 and hitPoints 5 gives 0, so the enemy dies.
        if (health - hitPoints > 0)
        {
            health -= hitPoints;
            if (!slowed)
            {
                // Only a hit landing while not slowed subtracts Freez, so slows do not stack;
                // mFreez later restores defspeed.
                speed -= Freez;
                slowed = true;
            }
            if (!bafp)
            {
                slowed = true;
            }
            Loader<Manager>.Instance.AudioSource.PlayOneShot(SoundManager.Instance.Hit);
            anim.Play("Hurt");
        }

        else
        {
            // Each kill adds 1/TotalEnemies to the progress fill, so with 5 enemies each kill adds
            // 0.2.
            Loader<Manager>.Instance.FILL += 1f / Loader<Manager>.Instance.TotalEnemies;
            Loader<Manager>.Instance.TotalMoney += rewardAmount;
            Loader<Manager>.Instance.TotalMoneyLabel.text = Loader<Manager>.Instance.TotalMoney.ToString();
            Die();
            anim.SetTrigger("DidDIe");
        }
    }

    public void Die()
    {
        // Disabling the collider stops further shell and path triggers while the death animation
        // plays; the object itself is not destroyed here.
        isDead = true;
        enemycollider.enabled = false;
        Loader<Manager>.Instance.AudioSource.PlayOneShot(SoundManager.Instance.Death);
        Loader<Manager>.Instance.TotalKilled += 1;
        Loader<Manager>.Instance.IsWaveOver();
    }

    public void mFreez()
    {
        speed = defspeed;
        slowed = false;
    }
    public void DmgPoison(int poison)
    {
        // Poison lowers health directly; at 0 or below, a zero-damage EnemiHit runs the kill
        // branch, and the isDead guard keeps it to once.
        health -= poison;
        if (health <= 0 && !isDead)
        {
            EnemiHit(0, 0f);
        }
    }
    public void Poisonoff()
    { bafp = false; }
}
