/*
 * A thrown boulder. At Start it gets one impulse up and toward the side of Speed's sign. It deals
 * 1 damage to the first Health it touches and then vanishes; otherwise it is removed after 5
 * seconds.
 */
using UnityEngine;

public class ThrowBoulder : MonoBehaviour
{
    public float Speed = 4;
    public Vector3 LaunchOffset;

    void Start()
    {
        var body = GetComponent<Rigidbody2D>();
        if (body != null)
        {
            // 45 degrees: Speed 4 gives about (0.71, 0.71) times 4, so about (2.83, 2.83).
            var direction = new Vector2(Mathf.Sign(Speed), 1).normalized;
            var force = direction * Mathf.Abs(Speed);
            body.AddForce(force, ForceMode2D.Impulse);
        }
        transform.Translate(LaunchOffset);
        Destroy(gameObject, 5);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        var player = other.GetComponent<Health>();
        if (player)
        {
            player.TakeDamage(1);
            Destroy(gameObject);
        }
    }
}
