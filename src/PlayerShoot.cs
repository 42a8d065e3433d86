/*
 * Fires player bullets from this object's position and rotation through the BulletPool, at most
 * once per fireRate seconds; time counts in FixedUpdate and resets on each shot.
 */
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    public GameObject bullet;

    GameObject shootPoint;
    BulletPool bulletPool;
    float time;
    public float fireRate;
    void Start()
    {
        shootPoint = gameObject;
        bulletPool = GameObject.Find("BulletPool").GetComponent<BulletPool>();
    }

    private void FixedUpdate()
    {
        time += Time.deltaTime;
    }

    public void Shoot()
    {

        if (time > fireRate)
        {
            // 0 marks the bullet as the player's.
            bulletPool.GrabBullet(transform.position, transform.rotation,0);
            time = 0;
        }
    }
}
