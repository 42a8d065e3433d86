/*
 * Runs an enemy that idles until the player enters its trigger, then dashes along the offset to
 * the player. FixedUpdate alternates: when aggressive it waits reactionTime seconds, dashes and
 * turns idle; when idle it nudges along the last known offset about once a second. OnTriggerStay2D
 * makes it aggressive again whenever the player is inside. Walls push it away on every contact
 * step, and only player bullets cost health.
 */
using UnityEngine;

public class SpiderBehaviour : MonoBehaviour
{
    Health health = new Health();
    public SpiderAi spiderData;
    Rigidbody2D rb2D;
    /// <summary>
    /// Last offset to the player, not normalized, so dash and idle forces grow with distance.
    /// </summary>
    Vector2 playerOffset;
    float time;
    float reactionTime = 2;
    float startMoveDelay;
    bool isIdle;
    
    void Start()
    {
        health.health = spiderData.Health;
        rb2D = gameObject.GetComponent<Rigidbody2D>();

    }

    void FixedUpdate()
    {
        time += Time.deltaTime;
        if(startMoveDelay < 1)
        {
            startMoveDelay += Time.deltaTime;
            return;
        }
        if (isIdle)
        {
            // Half of reactionTime, so idle nudges come after more than 1 second each.
            if (time > reactionTime/2)
            {                       
                    Idle(spiderData.moveSpeed);
                    time = 0;                       
            }
        }
        else
        {
            // isIdle starts false, so the first dash comes about 2 seconds in, with no force if
            // the player has not been seen.
            if(time > reactionTime)
            {
                Agressive(spiderData.DashSpeed); 
                time = 0;
                isIdle = true;
                
            }
            
        }
      
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            playerOffset = collision.gameObject.transform.position - transform.position;
            isIdle = false;
        }
    }

    /// <summary>
    /// Stay rather than Enter, so the push repeats every physics step while touching the wall.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Wall"))
        {
            Vector2 dir = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y) - new Vector2(collision.gameObject.transform.position.x, collision.gameObject.transform.position.y);
            gameObject.GetComponent<Rigidbody2D>().AddForce(dir * 200);

        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("Bullet"))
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
    }

    void Agressive(float DashSpeed)
    {
        
            rb2D.AddForce(playerOffset * DashSpeed);
       
    }

    
        void Idle(float walkSpeed)
        {
            // Before the player is first seen, playerOffset is zero, so idle movement applies no
            // force.
            rb2D.AddForce(playerOffset * walkSpeed);
        }
        
    

  
}
