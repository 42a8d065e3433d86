/*
 * Creates 200 inactive bullets at Start and hands them out by reactivating the first inactive one,
 * so firing does not instantiate new objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletPool : MonoBehaviour
{
    public GameObject Bullet;
    public List<GameObject> bullets;
    public GameObject BulletToSpawn;
    


    void Start()
    {
        
       
        for (int i = 0; i < 200; i++)
        {
            // Each bullet is made at the pool's position and stays disabled until GrabBullet takes
            // it.
            GameObject bullet = Instantiate(Bullet, transform.position, Quaternion.identity);
            bullets.Add(bullet);
            bullet.SetActive(false);
           
        }
        
    }

    public void GrabBullet(Vector3 spawnPos,Quaternion rotation, int goodOrBad)
    {
        bool hasSpawned = false;
        
        // If all 200 are active, the call places nothing and the shot is dropped.
        for (int i = 0; i < bullets.Count; i++)
        {
            
            // hasSpawned stops later inactive bullets from being taken in the same call.
            if (!bullets[i].activeInHierarchy && hasSpawned == false)
            {
                bullets[i].SetActive(true);
                // A reused bullet keeps no speed from its last shot.
                bullets[i].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                bullets[i].GetComponent<Bullet>().goodOrBad = goodOrBad;
                bullets[i].transform.position = spawnPos;
                bullets[i].transform.rotation = rotation;
                hasSpawned = true;
            }
        }
    }
}
