/*
 * Runs a two-phase boss fight from this parent object. Each frame Update spawns the first boss
 * prefab as a child, and once that child is gone it spawns the second; health resets to
 * maxBossHealth each time. HurtTheBoss lowers the shared bossHealth. When it reaches 0, Update
 * destroys the child, which starts the next phase on a later frame. While a boss exists, the
 * parent walks toward the player or throws boulders.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BossControl : MonoBehaviour
{
    public float bossHealth;
    public Slider bossHealthSlider;

    public GameObject bossPrefab1;
    public GameObject bossPrefab2;
    private GameObject curBoss;
    public Transform bossesBoss;            
    public GameObject _player;              
    public float maxBossHealth = 125;
    public float bossSpeed = 1f;
    public float bossOffset;                
    public float attackRange;               
    /// <summary>
    /// isPhase2 and isDead count spawns, not deaths: isPhase2 turns true when the first boss
    /// spawns, and isDead turns true when the second does.
    /// </summary>
    public bool isPhase2 = false;
    public bool isDead = false;



    public float rockSpeed;
    public float attackInterval;
    public GameObject rockPrefab;

    public bool isChasing = false;
    private bool isThrowing = false;

    private void Start()
    {
        bossesBoss = this.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (_player == null)
        {
            _player = GameObject.FindWithTag("Player");
        }
        if (bossHealthSlider != null)
        {
            bossHealthSlider.value = bossHealth;
        }
        // Destroy takes effect at the end of the frame, so curBoss reads as null on a later frame
        // and the spawn branch runs. Spawning resets health, so this check stops firing.
        if (bossHealth <= 0 && curBoss != null)
        {
            Destroy(curBoss.gameObject);
            return;
        }

        // Positive when the player is to the right. With bossOffset 10 and attackRange 3, a value
        // of -5 walks left, -2 throws left and 12 does nothing.
        float distanceToPlayer = _player.transform.position.x - transform.position.x;

        if (curBoss == null)
        {
            if (!isPhase2 && !isDead)
            {
                SpawnBoss1();
                isPhase2 = true;
            }
            else if (isPhase2 && !isDead)
            {
                SpawnBoss2();
                isDead = true;
            }
        }
        else
        {
            if(Mathf.Abs(distanceToPlayer) <= bossOffset)
            {
                if(Mathf.Abs(distanceToPlayer) <= attackRange)
                {
                    if (!isThrowing)
                    {
                        // Only the side is kept, so -2 with rockSpeed 6 gives -6 for
                        // ThrowBoulder.Speed.
                        float dir = Mathf.Sign(distanceToPlayer) * rockSpeed;
                        StartCoroutine(ThrowBoulder(dir));
                    }
                }
                else
                {
                    if (distanceToPlayer > 0)
                    {
                        BossMoveRight();
                    }
                    else
                    {
                        BossMoveLeft();
                    }
                }
            }
            else
            {
                BossStandStill(); 
            }    
        }
    }

    public void HurtTheBoss(float damageAmount)
    {
        Debug.Log("Boss says OUCH!!!");
        Debug.Log("Starting health: " + bossHealth.ToString());
        bossHealth -= damageAmount;
        Debug.Log("Resulting health: " + bossHealth.ToString());
    }

    private void BossMoveLeft()
    {
        // Moving this parent also carries the spawned boss, which is its child.
        transform.Translate(Vector3.left * Time.deltaTime * bossSpeed);
    }
    private void BossMoveRight()
    {
        transform.Translate(Vector3.right * Time.deltaTime * bossSpeed);
    }
    private void BossStandStill()
    {
        
    }
    private void SpawnBoss1()
    {
        bossHealth = maxBossHealth;
        curBoss = Instantiate(bossPrefab1, transform.position, Quaternion.identity);
        curBoss.transform.parent = transform;
        bossHealthSlider = GetComponentInChildren<Slider>();
    }
    private void SpawnBoss2()
    {
        bossHealth = maxBossHealth;
        curBoss = Instantiate(bossPrefab2, transform.position, Quaternion.identity);
        curBoss.transform.parent = transform;
        bossHealthSlider = GetComponentInChildren<Slider>();
    }
    IEnumerator ThrowBoulder(float dir)
    {
        isThrowing = true;
        GameObject boulder = Instantiate(rockPrefab, transform.position, Quaternion.identity);
        boulder.GetComponent<ThrowBoulder>().Speed = dir;
        Debug.Log("Boss is THROWING STUFF AT YOU!!!");
        // isThrowing stays true through this wait, so at most one boulder is thrown every 1.5
        // seconds.
        yield return new WaitForSeconds(1.5f);
        isThrowing = false;
    }
    void LeaveBehindSand()
    {
        Debug.Log("Dropping sand....");
    }
}
