/*
 * A bullet pushed once at Start along its negative local x by _force. It removes ProjectilePoints
 * from a touched player's Health, then destroys itself.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    private Rigidbody2D rb;
    public float ProjectilePoints;
    public float _force;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("I am a projectile! Yay!");
        rb = GetComponent<Rigidbody2D>();
        rb.AddForce(transform.right* _force*-1);
    }

    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("Ouch");
            // Other objects pass through with no effect.
            other.gameObject.GetComponent<Health>().HealthPoints-=ProjectilePoints;
            Destroy(this.gameObject);
        }
    }
}
