/*
 * Destroys any object whose 2D collider enters this object's trigger.
 */
using UnityEngine;

public class CenterBlockProtectionService : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(collision.gameObject);
    }
}
