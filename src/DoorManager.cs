/*
 * Slides doors 0 to 3 between their starting positions and positions offset by 2.5 units, with one
 * coroutine per door. Start records both sets of endpoints, so the doors must sit at their
 * starting spots when the scene begins. CloseDoors and OpenDoors then lerp each door in opposite
 * directions over two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorManager : MonoBehaviour
{
    public GameObject[] doors;

    bool lerpDone;
    private float lerpDuration = 2;
    
    Coroutine lerpDoor;

    public List<Vector3> oldPos;
    public List<Vector3> movePosX;
    public List<Vector3> movePosY;

    float doorPosX;
    float doorPosY;

    void Start()
    {
        // Doors 0 and 1 move 2.5 units down and doors 2 and 3 move 2.5 units right, so doors needs
        // at least four entries.
        movePosX.Add(doors[0].transform.position - new Vector3(0, 2.5f, 0));
        movePosX.Add(doors[1].transform.position - new Vector3(0, 2.5f, 0));
        movePosY.Add(doors[2].transform.position + new Vector3(2.5f, 0, 0));
        movePosY.Add(doors[3].transform.position + new Vector3(2.5f, 0, 0));

        // oldPos[k] holds the start position of doors[k], matched by index.
        for (int k = 0; k < doors.Length; k++)
        {
            oldPos.Add(doors[k].transform.position);
        }

    }



    void Update()
    {
    }

    /// <summary>
    /// lerpDone is shared by all four coroutines, so it turns true as soon as any one door finishes.
    /// </summary>
    IEnumerator LerpDoor(Vector3 MovePos, Vector3 startPos, int i)
    {
        lerpDone = false;
        float timeElapsed = 0;
        while (timeElapsed < lerpDuration)
        {

            doorPosX = Mathf.Lerp(startPos.x, MovePos.x, timeElapsed / lerpDuration);
            doorPosY = Mathf.Lerp(startPos.y, MovePos.y, timeElapsed / lerpDuration);
          
            doors[i].transform.position = new Vector3(doorPosX, doorPosY, doors[i].transform.position.z);

            timeElapsed += Time.deltaTime;
            
            yield return null;
        }
        // Snaps to the end point because the loop stops before the fraction reaches 1.
        doors[i].transform.position = new Vector3(MovePos.x, MovePos.y, doors[i].transform.position.z);
        lerpDone = true;
    }


    public void CloseDoors()
    {
        // Stopping every coroutine on this component first keeps an earlier open or close from
        // moving a door at the same time as the new one. The new lerps start from the stored
        // endpoints rather than from where a stopped door was.
        StopAllCoroutines();
        lerpDoor = StartCoroutine(LerpDoor(movePosX[0], oldPos[0], 0));
        lerpDoor = StartCoroutine(LerpDoor(movePosX[1], oldPos[1], 1));
        lerpDoor = StartCoroutine(LerpDoor(movePosY[0], oldPos[2], 2));
        lerpDoor = StartCoroutine(LerpDoor(movePosY[1], oldPos[3], 3));
    }
    public void OpenDoors()
    {
        StopAllCoroutines();
        lerpDoor = StartCoroutine(LerpDoor(oldPos[0], movePosX[0], 0));
        lerpDoor = StartCoroutine(LerpDoor(oldPos[1], movePosX[1], 1));
        lerpDoor = StartCoroutine(LerpDoor(oldPos[2], movePosY[0], 2));
        lerpDoor = StartCoroutine(LerpDoor(oldPos[3], movePosY[1], 3));
    }
}
