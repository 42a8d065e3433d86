/*
 * Asset holding boss prefabs; EnemyManager.SpawnBoss picks one at random.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="bossList", menuName = "bossList")]
public class BossList : ScriptableObject
{
    public GameObject[] bosses;
}
