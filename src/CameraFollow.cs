/*
 * Moves the camera in x and y from a start point to a target over one second, clearing
 * playerCanMove until the move ends. A new request stops any running move and starts over from the
 * start point it is given. Update keeps camPosX and camPosY in step with the camera between moves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Camera cam;

    private bool crIsRunning;

    private float lerpDuration = 1;

    private Coroutine lerp;

    public bool playerCanMove = true;

    private float camPosX;
    private float camPosY;

    private void Update()
    {
        camPosX = cam.transform.position.x;
        camPosY = cam.transform.position.y;
    }
    public void MoveCamToNextRoom(Vector3 MovePos, Vector3 oldPos)
    {
        if (crIsRunning)
        {
            StopCoroutine(lerp);
            lerp = StartCoroutine(Lerp(MovePos, oldPos));
            return;
           
        }
        lerp = StartCoroutine(Lerp(MovePos, oldPos));
       
    }

    private IEnumerator Lerp(Vector3 MovePos, Vector3 oldPos)
    {
        crIsRunning = true;
        playerCanMove = false;
        float timeElapsed = 0;
        while (timeElapsed < lerpDuration)
        {

            // The fraction timeElapsed / lerpDuration rises from 0 toward 1; with lerpDuration 1,
            // after 0.5 s the camera sits halfway between oldPos and MovePos.
            camPosX = Mathf.Lerp(oldPos.x, MovePos.x, timeElapsed / lerpDuration);
            camPosY = Mathf.Lerp(oldPos.y, MovePos.y, timeElapsed / lerpDuration);

            cam.transform.position = new Vector3(camPosX,camPosY,cam.transform.position.z);

            timeElapsed += Time.deltaTime;

            yield return null;
        }
        // The loop exits before the fraction reaches 1, so the target is set directly.
        cam.transform.position = new Vector3(MovePos.x, MovePos.y, cam.transform.position.z);
        playerCanMove = true;
        crIsRunning = false;
    }
}
