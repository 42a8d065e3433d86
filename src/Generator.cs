/*
 * Spawn point that, 0.3 seconds after it starts, instantiates a random room prefab at its own
 * position, taken from the RoomTemplates array chosen by its opening direction. When it overlaps
 * another spawn point before either has spawned, it places the closed-room prefab instead and
 * deactivates itself. IsSpawned marks a point as done.
 */
using UnityEngine;

public class Generator : MonoBehaviour
{
    public enum OpeningDirection //Ein/Ausganges z.B oben/rechts/unten/links
    {
        bottom,
        top,
        left,
        right,
        empty
    }

    public OpeningDirection openingDirection;
    private RoomTemplates roomTemplates;
    [SerializeField] public bool IsSpawned = false;

    private void Start()
    {
        // Requires an active object named RoomManager that carries RoomTemplates.
        roomTemplates = GameObject.Find("RoomManager").GetComponent<RoomTemplates>();
        // The delay leaves time for trigger contacts with other spawn points to set IsSpawned
        // before any room is created.
        Invoke("Spawn", 0.3f); 
    }

    private void Spawn()
    {
        if (!IsSpawned)
        {
            // Each opening draws from the opposite array: bottom uses topRooms, top uses
            // bottomRooms, left uses rightRooms and right uses leftRooms, while empty spawns
            // nothing.
            switch (openingDirection)
            {
                case OpeningDirection.bottom:
                    SpawnRoomUp();
                    break;
                case OpeningDirection.top:
                    SpawnRoomDown();
                    break;
                case OpeningDirection.left:
                    SpawnRoomRight();
                    break;
                case OpeningDirection.right:
                    SpawnRoomLeft();
                    break;
                case OpeningDirection.empty:
                    break;


            }
            IsSpawned = true;
        }
        
    }

    private void SpawnRoomDown()
    {
        Vector3 RoomStartPos = new Vector3(transform.position.x, transform.position.y, 0);
        // The int overload of Random.Range excludes the upper bound, so any index of the array can
        // be drawn; the array must not be empty.
        int rand = Random.Range(0, roomTemplates.bottomRooms.Length);
        if (rand == 5) RoomStartPos = new Vector3(transform.position.x, transform.position.y,0);
        Instantiate(roomTemplates.bottomRooms[rand], RoomStartPos, Quaternion.identity);
    }
    private void SpawnRoomUp()
    {
        Vector3 roomPos = new Vector3(transform.position.x, transform.position.y, 0);
        int rand = Random.Range(0, roomTemplates.topRooms.Length);
        Instantiate(roomTemplates.topRooms[rand], roomPos, Quaternion.identity);
    }
    private void SpawnRoomRight()
    {
        Vector3 roomPos = new Vector3(transform.position.x, transform.position.y, 0);
        int rand = Random.Range(0, roomTemplates.rightRooms.Length);
        Instantiate(roomTemplates.rightRooms[rand], roomPos, Quaternion.identity);
    }

    private void SpawnRoomLeft()
    {
        Vector3 roomPos = new Vector3(transform.position.x, transform.position.y, 0);
        int rand = Random.Range(0, roomTemplates.leftRooms.Length);
        Instantiate(roomTemplates.leftRooms[rand], roomPos, Quaternion.identity);
    }



 

    private void OnTriggerEnter2D(Collider2D other)
    {

        // check auf den nebenraum
        if (other.CompareTag("Points"))
        {
            Generator neighbourGen = other.GetComponent<Generator>(); // hole nachbar
            // Both points must still be unspawned, so once one point has placed a closed room the
            // other sees it as spawned and places none.
            if (neighbourGen != null && !neighbourGen.IsSpawned && !IsSpawned && roomTemplates.ClosedRooms != null) //check ob nachbarn nichtgeneriert wurde
            {
                Instantiate(roomTemplates.ClosedRooms, transform.position, Quaternion.identity); // damit man nichts aus versehen aus dem schon generierten Bereich raus laufen kann
                gameObject.SetActive(false); // objekte werden nich leer gemacht und bleiben unnötiger ballast, spahre diesen müll 
                neighbourGen = null;
                
            }
            // Marked even when no room is placed, so the pending Spawn call does nothing.
            IsSpawned = true;
        }

    }
}
