/*
 * Keeps buckets coming: one spawns as a child at Start, and each DelayedSpawn call adds another
 * after spawnInterval seconds.
 */
using UnityEngine;

public class BucketSpawner : MonoBehaviour
{
    public GameObject bucketPrefab;
    public float bucketDamage = 15;
    public float spawnInterval = 5;
    // Start is called before the first frame update
    void Start()
    {
        SpawnBucket();
    }
    public void SpawnBucket()
    {
        GameObject thisBucket = Instantiate(bucketPrefab, transform.position, Quaternion.identity);
        thisBucket.transform.parent = transform;
    }
    public void DelayedSpawn()
    {
        // Invoke finds the method by name, so renaming SpawnBucket would stop spawning.
        Invoke("SpawnBucket", spawnInterval);
    }
}
