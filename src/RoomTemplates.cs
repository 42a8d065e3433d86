/*
 * Once waitTime, ten seconds of fixed updates, has passed, tags one entry of rooms as BossRoom and
 * retries on every fixed step until one is tagged.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomTemplates : MonoBehaviour
{
    public GameObject[] topRooms;
    public GameObject[] bottomRooms;
    public GameObject[] rightRooms;
    public GameObject[] leftRooms;

    public GameObject ClosedRooms;
    public List<GameObject> rooms;

    private float time;

    private float waitTime = 10f;

    private bool hasBossRoom = false;

    private void FixedUpdate()
    {
        time += Time.deltaTime;
        if(time > waitTime && hasBossRoom==false)
        {
            CreateBossRoom();
        }

        
    }

    void CreateBossRoom()
    {
        int bossIndex;
        if(rooms.Count < 8)
        {
            // The range starts at 1 and excludes its upper bound, so index 0 is never picked; with
            // 5 rooms, bossIndex is 1 to 4.
            bossIndex = Random.Range(1, rooms.Count);

            int i = 0;
            foreach (GameObject room in rooms)
            {
                if (bossIndex == i)
                {
                    room.tag = "BossRoom";
                    hasBossRoom = true;
                }
                i++;
            }
        }
        else
        {

            // With eight or more rooms, only indexes 1 to 7 can be chosen.
            bossIndex = Random.Range(1, 8);

            int i = 0;
            foreach (GameObject room in rooms)
            {
                if (bossIndex == i)
                {
                    room.tag = "BossRoom";
                    hasBossRoom = true;
                }
                i++;
            }
        }
       
    }

}
