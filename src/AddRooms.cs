/*
 * Adds this room's object to the rooms list on the RoomTemplates component of the object named
 * RoomManager.
 */
using UnityEngine;

public class AddRooms : MonoBehaviour
{
    private RoomTemplates templates;
    void Start()
    {
        templates = GameObject.Find("RoomManager").GetComponent<RoomTemplates>();
        templates.rooms.Add(this.gameObject);
    }
}
