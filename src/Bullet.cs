/*
 * Moves a pooled bullet by steady force and hides it again on impact so BulletPool can reuse it;
 * goodOrBad marks whose shot it is, 0 for the player's and 1 for enemies'.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    
    Rigidbody2D bulletRb;
    ParticleSystem destroyEffect;
    TrailRenderer trail;
   
    public float pleaseFix;
    public float bulletSpeed;
    public float time;
    public int goodOrBad;
    void Start()
    {
        bulletRb = gameObject.GetComponent<Rigidbody2D>();
        
    }

    void FixedUpdate()
    {
        
        MoveBullet();
    }

    public void MoveBullet()
    {
        // Force is added on every physics step, so the bullet keeps speeding up until it hits
        // something.
        bulletRb.AddForce(transform.up * bulletSpeed * Time.deltaTime*10);
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
       
        // A hit on anything outside layer 0 hides the bullet; a hit on a layer-0 object hides it
        // only under the tag rules below.
        if (collision.gameObject.layer != 0)
        {
            gameObject.SetActive(false);
            
            
        }
        if (collision.gameObject.CompareTag("Enemy") && goodOrBad == 0)
        {
            gameObject.SetActive(false);
            
        }
        if (collision.gameObject.CompareTag("Player") && goodOrBad == 1)
        {
            gameObject.SetActive(false);
            
        }
        if (collision.gameObject.CompareTag("Bullet"))
        {
            gameObject.SetActive(false);
        }
        // The trail is cleared on every hit so a reused bullet does not draw a streak from where
        // it last stopped.
        trail = gameObject.GetComponent<TrailRenderer>();
        trail.Clear();
    }
}
