/*
 * When the player touches this object, it moves the player to levelPos and makes that the
 * GameManager respawn point. It then shows a level title with lives for windowTime seconds while
 * movement is off. Afterwards movement returns, and the title "World 1 BOSS" switches the music to
 * bossMusic.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using UnityEngine.UI;

public class TeleportP1 : MonoBehaviour
{
    public float windowTime=3f;
    public TMP_Text numberLives;
    public Canvas levelCanvas;
    public TMP_Text levelText;
    public Transform levelPos;
    public AudioSource aud;
    public AudioClip gameMusic;
    public AudioClip bossMusic;
    private GameManager gm;
    private test playerMovement;
    public string levelName;
    

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            
            playerMovement = other.gameObject.GetComponent<test>();
            // The coroutine runs up to its first yield first, so the canvas shows before movement
            // is disabled.
            StartCoroutine(NextLevel(levelName));
            playerMovement.enabled = false;
            // The Transform itself is stored, so later respawns go wherever levelPos is.
            gm.playerSpawnPosition = levelPos;
            other.transform.position = levelPos.position;
        }
    }

    IEnumerator NextLevel(string panelText)
    {
        levelCanvas.enabled = true;
        levelText.text = panelText;
        numberLives.text = "Lives: " + gm._lives.ToString();
        yield return new WaitForSeconds(windowTime);
        levelCanvas.enabled = false;
        playerMovement.enabled = true;
        if (panelText == "World 1 BOSS")
        {
            aud.clip = bossMusic;
            aud.Play();
        }
    }
    private void Start()
    {
        levelCanvas.enabled = false;
        // Needs an object named "managers" that carries a GameManager, as Health does.
        gm = GameObject.Find("managers").GetComponent<GameManager>();
        aud.clip = gameMusic;
        aud.Play();
    }
    private void Update()
    {
        
    }
}
