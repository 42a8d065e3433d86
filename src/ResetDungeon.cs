/*
 * Scene change and quit actions; restarting and entering the dungeon both load the same scene by
 * name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetDungeon : MonoBehaviour
{
    public void ResetCurDungeon()
    {
        SceneManager.LoadScene("SampleScene");
    }

    public void GoToMenu()
    {
        SceneManager.LoadScene("StartScreen");
    }
    public void EndGame()
    {
        // Application.Quit has no effect inside the editor.
        Application.Quit();
    }

    public void GoToDungeon()
    {
        SceneManager.LoadScene("SampleScene");
    }
}
