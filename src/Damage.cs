/*
 * Deals damage to any colliding object that has Health, at most once per coolDown seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Damage : MonoBehaviour
{
    Health health;
    public float DamagePoints=10;
    private bool canTakeDamage=true;
    public int coolDown;
    private void OnCollisionEnter2D(Collision2D other)
    {
        health = other.gameObject.GetComponent<Health>();
        if (health == null)
        {
            return;
        }
        // This flag guards this dealer, not the target, and comes back only after the coroutine's
        // wait.
        if (canTakeDamage)
        {
            Debug.Log("StartCoroutine");
            canTakeDamage = false;
            StartCoroutine("TakeDamage");
        }
        
        
    }

    IEnumerator TakeDamage()
    {
        Debug.Log("Coroutine Started");
        Debug.Log(health.HealthPoints);
        // Scaled by frame time, so 10 points at a 0.02 s frame removes 0.2.
        health.HealthPoints -= DamagePoints * Time.deltaTime;
        yield return new WaitForSeconds(coolDown);
        canTakeDamage = true;
    }
}
