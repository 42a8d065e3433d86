using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class DeathScreen
{
    public Canvas deathScreen;
    public Canvas pauseScreen;
    public void ShowDeathScreen()
    {
        
        // A timeScale of 0 stops FixedUpdate and scaled timers; unpausing or the player's Start in a
        // new dungeon sets it back to 1.
        Time.timeScale = 0;
        deathScreen.enabled = true; 
    }

    public void PauseMenu()
    {
        // Toggles the pause screen and scales time between 0 and 1.
        if (pauseScreen.enabled == true)
        {
            pauseScreen.enabled = false;
            Debug.Log("unPause");
            Time.timeScale = 1;
        }
        else if (pauseScreen.enabled == false)
        {
            pauseScreen.enabled = true;
            Debug.Log("Pause");
            Time.timeScale = 0;
        }

    }
}
