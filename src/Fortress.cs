/*
 * Drives an enemy through FixedUpdate: after a one-second hold it drifts in random directions,
 * fires from every shoot point each fireRate seconds, and turns back and forth. Stats come from a
 * FortressData asset, and bullets come from the scene's BulletPool with goodOrBad 1 so they hurt
 * the player. Player bullets cost one health each, and the object is destroyed when health reaches
 * exactly zero; hitting a wall pushes it away from the wall's position.
 */
using UnityEngine;

public class Fortress : MonoBehaviour
{
    public FortressData fortressData;
    /// <summary>
    /// Each instance has its own counter, filled from fortressData in Start.
    /// </summary>
    Health health = new Health();
    Rigidbody2D rb2D;
    BulletPool bulletPool;
    public GameObject[] ShootPoints;
    Vector2 dir;
    float time;
    float fireRate;
    float rotateTime;
    float startMoveDelay;
    float rotateDuration;
    float targetAngle;
    bool leftOrRight;
    bool hasDir;
    // Start is called before the first frame update
    void Start()
    {
        health.health = fortressData.Health;
        
        rb2D = gameObject.GetComponent<Rigidbody2D>();
        bulletPool = GameObject.Find("BulletPool").GetComponent<BulletPool>();
        fireRate = fortressData.fireRate;
    }

    void FixedUpdate()
    {
        // time keeps counting during the hold below, so a fireRate under 1 second fires on the
        // first active step.
        time += Time.deltaTime;
        
        // No movement, firing or turning for the first second after spawning.
        if(startMoveDelay < 1)
        {
            startMoveDelay += Time.deltaTime;
            return;
        }

        Idle(fortressData.MoveSpeed);
        Shoot();
        Rotate();
    }

    void Idle(float walkSpeed)
    {
        if(!hasDir)
        {
            // Integer Random.Range gives 0 to 5, and only 0 to 3 push, so each step has a 4 in 6
            // chance of a push in one of four directions.
            switch (Random.Range(0, 6))
            {

                case 0:
                    rb2D.AddForce(Vector2.up * walkSpeed);
                    break;
                case 1:
                    rb2D.AddForce(Vector2.right * walkSpeed);
                    break;
                case 2:
                    rb2D.AddForce(Vector2.left * walkSpeed);
                    break;
                case 3:
                    rb2D.AddForce(Vector2.down * walkSpeed);
                    break;
            }
        }
        else
        {
            gameObject.GetComponent<Rigidbody2D>().AddForce(dir * 200);
           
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
            // The push scales with the distance to the wall object's pivot, not to the contact
            // point.
            dir = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y) - new Vector2(collision.gameObject.transform.position.x, collision.gameObject.transform.position.y);
            gameObject.GetComponent<Rigidbody2D>().AddForce(dir * 200);
         
        }
    }

    void Shoot()
    {
        if (time > fireRate)
        {
            // One pooled bullet per shoot point, each along that point's rotation.
            foreach (GameObject ShootPoint in ShootPoints)
            {
                bulletPool.GrabBullet(ShootPoint.transform.position, ShootPoint.transform.rotation, 1);
            }
            time = 0;
        }

    }
    void Rotate()
    {
        // rotateDuration starts at 0, so the very first step already flips the turning direction.
        rotateTime += Time.deltaTime;
        
        if (leftOrRight)
        {
            // With a 0.02 s physics step, 10 * deltaTime is 0.2, so each step covers a fifth of
            // the remaining angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,0,targetAngle),10 * Time.deltaTime);
            // targetAngle grows or shrinks by 1 degree every physics step, and the Slerp eases
            // the rotation toward it.
            targetAngle += 1;
            if(rotateTime > rotateDuration)
            {
                rotateTime = 0;
                // Integer Random.Range gives a whole-second spell of 0 to 4 seconds before turning
                // the other way.
                rotateDuration = Random.Range(0, 5);
                leftOrRight = false;
            }
        }
        else if (!leftOrRight)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0,0,targetAngle),10 * Time.deltaTime);
            targetAngle -= 1;
            if(rotateTime > rotateDuration)
            {
                rotateTime = 0;
                rotateDuration = Random.Range(0, 5);
                leftOrRight = true;
            }
        }
    }
    
}
