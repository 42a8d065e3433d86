/*
 * Loads the scene named SampleScene when a collider tagged Player enters this trigger.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class NextDugneon : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            SceneManager.LoadScene("SampleScene");
        }
    }
}
