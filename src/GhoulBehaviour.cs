/*
 * Moves an enemy toward the player in a repeating cycle of chase, stronger rage push and rest,
 * timed by GhoulData, after a one-second hold at spawn. Bosses also fire from every shoot point
 * through the scene's BulletPool during the rage phase. Only player bullets cost health, the
 * object is destroyed at exactly zero, and walls push it away.
 */
using UnityEngine;

public class GhoulBehaviour : MonoBehaviour
{
    Health health = new Health();
    BulletPool bulletPool;

    GameObject player;
    Rigidbody2D rb;
    public GhoulData ghoulData;

    public GameObject[] ShootPoints;
    float time;
    float bulletTime;
    float startMoveDelay;
    Vector2 dir;


   

     

    void Start()
    {
        health.health = ghoulData.Health;
        // The player object is found by name, once, at start.
        player = GameObject.Find("Player");

        rb = gameObject.GetComponent<Rigidbody2D>();

        bulletPool = GameObject.Find("BulletPool").GetComponent<BulletPool>();
    }

    void FixedUpdate()
    {
        time += Time.deltaTime;
        // bulletTime runs apart from the phase timer, so firing keeps its own fireRate pace.
        bulletTime += Time.deltaTime;
        if(startMoveDelay < 1)
        {
            startMoveDelay += Time.deltaTime;
            return;
        }
        
        // Example with rageDelay 2 and agroTime 3: chase until 2 s, rage from 2 to 5 s, no force
        // from 5 to 7 s, then time resets to start the cycle again.
        if (time < ghoulData.rageDelay)
        {
            FollowPlayer();
            
        }
        else if(time > ghoulData.rageDelay + ghoulData.agroTime + ghoulData.rageDelay)
        {
            time = 0;
        }
        else if(time <= ghoulData.rageDelay + ghoulData.agroTime && time > ghoulData.rageDelay)
        {
            AgroMode();
            
        }


    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Bullet"))
        {
            if (collision.gameObject.GetComponent<Bullet>().goodOrBad == 0)
            {
               health.LoseHp();
            }


            // Health falls in whole steps from an integer start, so the exact comparison with zero
            // is reached.
            if (health.health == 0)
            {
                Destroy(this.gameObject);
            }
            Debug.Log(health.health);
        }

        if (collision.gameObject.CompareTag("Wall"))
        {
            dir = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y) - new Vector2(collision.gameObject.transform.position.x, collision.gameObject.transform.position.y);
            gameObject.GetComponent<Rigidbody2D>().AddForce(dir * 200);
            
        }
    }

    void FollowPlayer()
    {
        // Normalized, so the pull has the same strength at any distance.
        rb.AddForce((player.transform.position - transform.position).normalized * ghoulData.walkSpeed);
    
    }

    void AgroMode()
    {

        rb.AddForce((player.transform.position - transform.position).normalized * ghoulData.agrospeed);
        
        if (ghoulData.isBoss)
        {
            Shoot();
        }
    }
    void Shoot()
    {

        // Reached only from AgroMode for bosses, so non-bosses never fire.
        if (bulletTime > ghoulData.fireRate)
        {
            foreach (GameObject ShootPoint in ShootPoints)
            {
                bulletPool.GrabBullet(ShootPoint.transform.position, ShootPoint.transform.rotation, 1);
            }
            bulletTime = 0;
        }

    }
    

}
