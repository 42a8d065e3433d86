/*
 * Per-room asset of local spawn positions and the enemy prefabs EnemyManager picks from.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(menuName = "enemySpawnData", fileName = "enemySpawnData")]
public class EnemySpawnData : ScriptableObject
{
    
    public List<Vector3> spawnPos;
    public GameObject[] enemiesToSpawn;
}
