/*
 * A pickup that adds HealingPoint to the player's Health when the player collides with it, then
 * destroys itself.
 */
using UnityEngine;

public class HealingCollectible : MonoBehaviour
{
    private GameObject _player;
    public float HealingPoint;

    private void SetPlayer()
    {
        _player = GameObject.FindWithTag("Player");
        Debug.Log(_player.name);
        
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // The player is looked up by tag on every collision, before the tag check.
        SetPlayer();
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("trigger");
            _player.gameObject.GetComponent<Health>().HealthPoints += HealingPoint;
            Die();
        }
    }
    private void Die()
    {
        Debug.Log("die");
        Destroy(this.gameObject);
    }
}
