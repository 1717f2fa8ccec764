/*
 * Fires one bullet from its own position and rotation 0.1 seconds after the player enters its
 * trigger; each bullet lasts 10 seconds.
 */
using UnityEngine;

public class ShootThing : MonoBehaviour
{
    //one way shooting
    public float xShootDist;
    public float yShootDist;
    private GameObject _player;
    private GameObject bullet;
    public GameObject bulletPrefab;
    private bool canShoot;

    public void ShootIt()
    {
        bullet = Instantiate(bulletPrefab, transform.position, transform.rotation);
        Destroy(bullet, 10f);
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            canShoot = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            canShoot = false;
        }
    }
    private void Update()
    {
        if(canShoot == true)
        {
            canShoot = false;
            // Clearing first gives one shot per entry, since only OnTriggerEnter2D sets the flag
            // again. Leaving the trigger does not cancel an Invoke that has already been
            // scheduled.
            Invoke("ShootIt", .1f);
        }
    }
}
