/*
 * A falling bucket that, on hitting the floor or the boss, asks its parent spawner for a new
 * bucket later and destroys itself. A boss hit also deals bucketDamage.
 */
using UnityEngine;

public class BucketController : MonoBehaviour
{
    private BucketSpawner mySpawner;
    // Start is called before the first frame update
    void Start()
    {
        // Requires the parent set up by BucketSpawner.SpawnBucket.
        mySpawner = transform.parent.GetComponent<BucketSpawner>();
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.GetComponent<BottomFloor>() != null)
        {
            mySpawner.DelayedSpawn();
            Destroy(this.gameObject);
        }
        else if (coll.gameObject.tag == "Boss")
        {
            coll.gameObject.GetComponent<BossControl>().HurtTheBoss(mySpawner.bucketDamage);
            mySpawner.DelayedSpawn();
            Destroy(this.gameObject);
        }
    }
}
