/*
 * Spawns and tracks a room's enemies. SpawnEnemies places zero to four random enemy prefabs as
 * children at positions from enemySpawnData, and SpawnBoss places one from bossList at the first
 * position; both add to enemiesInRoom. CheckList runs every frame and clears EnemiesAlive once
 * every listed enemy has been destroyed, which also holds for an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    
    public List<GameObject> enemiesInRoom;
    public bool EnemiesAlive;
    private ObstikalSpawner obstikal;
    private int spawnType;

    /// <summary>
    /// Spawn position indexes already used; the list is kept across calls to SpawnEnemies.
    /// </summary>
    public List<int> storedPos;
  
    public EnemySpawnData enemySpawnData;
    public BossList bossList;
    void Start()
    {
        
        EnemiesAlive = true;
        
        obstikal = GetComponent<ObstikalSpawner>();
    }

   
    void Update()
    {
        CheckList();
    }
    

    public void SpawnEnemies()
    {

        // Integer Random.Range excludes the upper bound, so num is 0 to 4.
        int num = Random.Range(0, 5);
        int spawnPosnum;
        for (int i = 0; i < num; i++)
        {
            spawnPosnum = Random.Range(0, enemySpawnData.spawnPos.Count);
            // A used position is rerolled once; the reroll is not checked and can still repeat one.
            foreach (int pos in storedPos)
            {
                if (spawnPosnum == pos)
                {
                    spawnPosnum = Random.Range(0, enemySpawnData.spawnPos.Count);
                }
            }
            storedPos.Add(spawnPosnum);
            instantiateEnemy(enemySpawnData, spawnPosnum);
        }  
    }

    private void instantiateEnemy(EnemySpawnData enemySpawnData, int spawnPos)
    {
        GameObject enemy = Instantiate(enemySpawnData.enemiesToSpawn[Random.Range(0, enemySpawnData.enemiesToSpawn.Length)],transform,false);
        // Local position, because the enemy is parented to this room.
        enemy.transform.localPosition = enemySpawnData.spawnPos[spawnPos];

        enemiesInRoom.Add(enemy);
    }

    
    

   public void CheckList()
    {
        int enemyCount = 0;
        if(enemyCount != enemiesInRoom.Count)
        {
            
            // Destroyed Unity objects compare equal to null, so this counts the enemies that are
            // gone.
            foreach(GameObject enemy in enemiesInRoom)
            {
                if(enemy == null)
                {
                    enemyCount += 1;
                }
            }
        }
        
        // An empty list leaves enemyCount at 0 and matches, so a room with no enemies reports none
        // alive; only Start sets EnemiesAlive back to true.
        if(enemyCount == enemiesInRoom.Count)
        {
            EnemiesAlive = false;
        }
    }

    public void SpawnBoss()
    {
        GameObject enemy = Instantiate(bossList.bosses[Random.Range(0, bossList.bosses.Length)], transform, false);
        enemy.transform.localPosition = enemySpawnData.spawnPos[0];

        enemiesInRoom.Add(enemy);
    }
}
