/*
 * Runs a level's life cycle. Awake spawns the player with movement off and freezes enemies and
 * bosses. After timeToStart seconds, StartTheLevel enables the player, and after another
 * timeToStart the enemies. DieOnce takes a life and, while lives remain, respawns at
 * playerSpawnPosition and replays that countdown. At zero lives it schedules GameOver, which stops
 * time and shows gameOverCanvas.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    //For World 1:

    public Canvas gameStartCanvas;
    public Canvas gameOverCanvas;
    public TMP_Text numberLives;
    public StartScene startScene;
    /// <summary>
    /// TeleportP1 can replace this with a checkpoint; respawns read it when DieOnce runs.
    /// </summary>
    public Transform playerSpawnPosition;
    private GameObject curSpawn;
    public GameObject _spawner;
    public GameObject _prefab;
    public GameObject playerPrefab;
    public GameObject curPlayer;

    public float timeToStart = 3f;
    public int _lives = 3;
    private bool canSpawn = true;
    public float spawnDelay = 1f;

    /// <summary>
    /// Stores the Transform reference from Awake, so GameOver restores the first spawn point after
    /// a checkpoint.
    /// </summary>
    private Transform origStartPos;

    void Awake()
    {
        curPlayer = Instantiate(playerPrefab, playerSpawnPosition.position, Quaternion.identity);
        gameOverCanvas.enabled = false;
        curPlayer.GetComponent<test>().enabled = false;
        gameStartCanvas.enabled = true;
        numberLives.text = "Lives: " + _lives.ToString();
        StopTheEnemies();
        // Invoke calls by name; StartTheLevel, StartTheEnemies and GameOver must keep these names.
        Invoke("StartTheLevel", timeToStart);
        origStartPos = playerSpawnPosition;
    }

    public void DieOnce()
    {
        StopTheEnemies();
        _lives--;
        
            // With 3 lives, the third death leaves 0 and leads to GameOver after 3 seconds instead
            // of a respawn.
            if (_lives > 0)
            {
                curPlayer = Instantiate(playerPrefab, playerSpawnPosition.position, Quaternion.identity);
            }
            else
            {
                Debug.Log("Game Over!!!");
                Invoke("GameOver", 3f);
            }
        curPlayer.GetComponent<test>().enabled = false;
        RestartTheCountdown();
    }

    private void Update()
    {
        // canSpawn goes false on the first frame the spawner has no children and stays false.
        if (_spawner.transform.childCount == 0 && canSpawn == true)
        {
            canSpawn = false;
        }
        else
        {
            return;
        }
    }

    private void RestartTheCountdown()
    {
        gameStartCanvas.enabled = true;
        numberLives.text = "Lives: " + _lives.ToString();
        Invoke("StartTheLevel", timeToStart);
    }

    private void StartTheLevel()
    {
        gameStartCanvas.enabled = false;
        curPlayer.GetComponent<test>().enabled = true;
        Invoke("StartTheEnemies", timeToStart);
    }
    private void GameOver()
    {
        playerSpawnPosition = origStartPos;
        // A timeScale of 0 also halts scaled Invoke and WaitForSeconds timers. If the next scene
        // has a PauseMenu, its Start sets it back to 1.
        Time.timeScale = 0;
        gameStartCanvas.enabled = false;
        gameOverCanvas.enabled = true;
    }

    public void RestartGame()
    {
        // Build index 1 is the scene MainMenu.StartGame opens; 0 is the menu.
        SceneManager.LoadScene(1);
    }
    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Disabling stops each script's Update. An enemy's Rigidbody is halted too, and its Update
    /// sets the velocity again once it runs.
    /// </summary>
    private void StopTheEnemies()
    {
        EnemyControl[] listOfEnemies = FindObjectsOfType<EnemyControl>();
        BossControl[] listOfBosses = FindObjectsOfType<BossControl>();
        foreach (EnemyControl enemy in listOfEnemies)
        {
            enemy.enabled = false;
            enemy.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
        foreach (BossControl Boss in listOfBosses)
        {
            Boss.enabled = false;
        }
    }
    private void StartTheEnemies()
    {
        EnemyControl[] listOfEnemies = FindObjectsOfType<EnemyControl>();
        // Bosses resume here; enemies regain velocity through their own Update.
        BossControl[] listOfBosses = FindObjectsOfType<BossControl>();
        foreach (EnemyControl enemy in listOfEnemies)
        {
            enemy.enabled = true;
        }
        foreach (BossControl Boss in listOfBosses)
        {
            Boss.enabled = true;
        }
    }
}
