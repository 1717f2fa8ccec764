/*
 * Toggles pause with pauseKey by setting timeScale to 0 and showing pauseCanvas, or back to 1 and
 * hiding it. Buttons can call the same public methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public Canvas pauseCanvas;
    public KeyCode pauseKey;
    private bool isPaused;

    private void Start()
    {
        isPaused = false;
        // Resetting here undoes a freeze left by GameManager.GameOver when a scene loads.
        Time.timeScale = 1;
        pauseCanvas.enabled = false;
    }
    public void PauseGame()
    {
        isPaused = true;
        Time.timeScale = 0;
        pauseCanvas.enabled = true;
    }
    public void ResumeGame()
    {
        isPaused = false;
        Time.timeScale = 1;
        pauseCanvas.enabled = false;
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }
    public void Update()
    {
        // The else keeps one key press from both resuming and pausing in the same frame.
        if (Input.GetKeyDown(pauseKey) && isPaused == true)
        {
            ResumeGame();
        }

        else if (Input.GetKeyDown(pauseKey) && isPaused == false)
        {
            PauseGame();
        }
    }
}
