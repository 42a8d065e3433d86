/*
 * When this object is destroyed, spawns the nextLvl prefab at its position with no rotation.
 */
using UnityEngine;

public class SpawnNextRoomDoor : MonoBehaviour
{
    public GameObject nextLvl;
    

   

    public void SpawnNextSceneBlock(GameObject door)
    {
        Instantiate(door, transform.position, Quaternion.identity);
        
    }

    private void OnDestroy()
    {
        SpawnNextSceneBlock(nextLvl);
    }
}
