/*
 * A companion that shoots at enemies. Its trigger collider adds enemies to a list when they enter
 * and removes them when they leave. When it has no target, Update picks a random live enemy from
 * that list. It then fires a bullet at the target every resetTimer seconds. Movement only feeds
 * the input axes to the animator so the companion faces the way the player steers.
 */
using System.Collections.Generic;
using UnityEngine;

public class GhostCompanion : BaseCharacterBehaviour
{
    #region Variables

    public static GhostCompanion instance;

    [Tooltip("Bullet Prefab")]
    public GameObject mayorBullet;

    [Header("Bullet Settings")]
    public float bulletSpeed;
    public float bulletTimer;
    public float bulletHealth;
    public float resetTimer = 3f;

    GameObject target;
    GameObject bullet;
    List<GameObject> enemiesInRange = new List<GameObject>();

    #endregion

    #region Unity Functions

    private void Awake()
    {
        instance = this;
    }

    #endregion

    #region Functions

    protected override void Movement()
    {
        var horizontal = Input.GetAxis("Horizontal");
        var vertical = Input.GetAxis("Vertical");

        var movement = new Vector3(horizontal, vertical);

        // Updating only on nonzero input keeps the last facing direction while the stick is idle.
        if (movement.magnitude != 0)
        {
            animator.SetFloat("xPos", horizontal);
            animator.SetFloat("yPos", vertical);
        }
    }

    private void Update()
    {
        // Unity's null check is also true for a destroyed enemy, so a killed target is replaced
        // here.
        if (target == null)
            GetRandomEnemy();
        else if (target != null)
        {
            // The first shot waits for the inspector's bulletTimer value; each later shot waits
            // resetTimer.
            bulletTimer -= Time.deltaTime;

            if (bulletTimer <= 0)
            {
                ShootBullet();
                bulletTimer = resetTimer;
            }

        }
    }

    void ShootBullet()
    {
        Vector2 direction = target.transform.position - transform.position;

        bullet = Instantiate(mayorBullet, transform.position, Quaternion.identity);
        // Normalizing fixes the speed regardless of distance: direction (3, 4) with bulletSpeed 5
        // gives velocity (3, 4).
        bullet.GetComponent<Rigidbody2D>().velocity = direction.normalized * bulletSpeed;

        // The bullet is removed after bulletHealth seconds whether or not it hits anything.
        Destroy(bullet, bulletHealth);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            // The player's collider is ignored before the enemy check.
            return;
        }

        if (collision.gameObject.tag == "Enemy")
        {
            enemiesInRange.Add(collision.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            enemiesInRange.Remove(collision.gameObject);
            // An enemy that leaves the range is no longer the target.
            if (collision.gameObject == target)
                target = null;
        }
    }

    void GetRandomEnemy()
    {
        if (enemiesInRange.Count > 0)
        {
            int rndIndex = Random.Range(0, enemiesInRange.Count);
            GameObject enemy = enemiesInRange[rndIndex];

            if (enemy != null)
            {
                target = enemy;
            }
            else
            {
                // A destroyed entry is dropped and the pick is retried; the recursion ends when a
                // live enemy is found or the list is empty.
                enemiesInRange.Remove(enemy);
                GetRandomEnemy();
            }
        }
    }

    #endregion
}
