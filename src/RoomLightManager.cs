/*
 * Reacts to the player entering, staying in and leaving a room trigger. It moves the camera to the
 * room, fades the room light and opens or closes doors through the parent DoorManager. With an
 * EnemyManager in a parent, the first entry spawns enemies or a boss, and the doors then follow
 * EnemyManager.EnemiesAlive on each physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine;

public class RoomLightManager : MonoBehaviour
{
    public Light2D roomsLight;
    CameraFollow cam;
    DoorManager doorMan;
    EnemyManager eMan;
    Vector3 PlayerPos;
    private bool isDoorOpen = false;

    private int spawnCount = 0;
    Coroutine lightLerp;

    private void Start()
    {
        doorMan = gameObject.GetComponentInParent<DoorManager>();
        cam = GameObject.Find("Main Camera").GetComponent<CameraFollow>();
        eMan = gameObject.GetComponentInParent<EnemyManager>();

        // Holds the light at intensity 0 for the first second.
        lightLerp = StartCoroutine(LerpLight(0, 0, 1));
    }

    /// <summary>
    /// On entry the camera moves here, the light fades in and the doors close; enemies or the boss
    /// spawn only on the first visit with no living enemies, since spawnCount only ever increases.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.CompareTag("Player"))
        {
            // The camera's current position is passed as the start point, so an interrupted camera
            // move continues from where the camera is.
            cam.MoveCamToNextRoom(transform.position, cam.transform.position);

            lightLerp = StartCoroutine(LerpLight(0, 1, 1));
            doorMan.CloseDoors();
            

            
            isDoorOpen = false;
            if (eMan != null)
            {
                if (eMan.EnemiesAlive == false && spawnCount ==0)
                {
                    Debug.Log(this.transform.parent.tag);
                    if (this.transform.parent.tag == "BossRoom")
                    {
                        eMan.SpawnBoss();
                    }
                    else
                        eMan.SpawnEnemies();
                    spawnCount++;
                }

                // Set right away so the stay handler keeps the doors closed until EnemiesAlive
                // turns false again.
                eMan.EnemiesAlive = true;
                return;
            }
            {
                // Without an EnemyManager the doors open again right after the CloseDoors call
                // above, and a second light fade starts.
                lightLerp = StartCoroutine(LerpLight(0, 1, 1));
                doorMan.OpenDoors();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            lightLerp = StartCoroutine(LerpLight(1, 0, 1f));
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            roomsLight.GetComponent<Light2D>().enabled = true;
        }

        // This part runs for every collider staying in the trigger, not only the player.
        // isDoorOpen keeps OpenDoors and CloseDoors from being called again on each step once the
        // doors match EnemiesAlive.
        if (eMan != null)
        {
            if (eMan.EnemiesAlive == false && isDoorOpen == false)
            {
                doorMan.OpenDoors();
                isDoorOpen = true;
                return;
            }
            if (eMan.EnemiesAlive == true && isDoorOpen == true)
            {
                doorMan.CloseDoors();
                isDoorOpen = false;
            }
        }
    }

    private IEnumerator LerpLight(float startLight, float endLight, float lerpDuration)
    {

        float timeElapsed = 0;
        while (timeElapsed < lerpDuration)
        {
            // Intensity is set only inside the loop, so it ends at the last sampled fraction, just
            // short of endLight.
            roomsLight.intensity = Mathf.Lerp(startLight, endLight, timeElapsed / lerpDuration);
            timeElapsed += Time.deltaTime;
            yield return null;
        }
    }
}
