/*
 * Pushes the player away from an enemy; the push grows with their distance because dir is not
 * normalized.
 */
using UnityEngine;

public class EnemyCollision
{

    public void ColidedWithEnemy(GameObject player, Vector2 enemyPos)
    {
        Vector2 dir = new Vector2(player.transform.position.x, player.transform.position.y) - enemyPos;
        player.GetComponent<Rigidbody2D>().AddForce(dir * 200);
    }
}
