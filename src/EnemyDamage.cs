/*
 * Deals cooldown-gated collision damage to objects with EnemyHealth, in the same way as Damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyDamage : MonoBehaviour
{
    EnemyHealth enemyHealth;
    public float DamagePoints=10;
    private bool canTakeDamage = true;
    public int coolDown;
    private void OnCollisionEnter2D(Collision2D other)
    {
        enemyHealth = other.gameObject.GetComponent<EnemyHealth>();
        if (enemyHealth == null)
        {
            return;
        }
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
        Debug.Log(enemyHealth.HealthPoints);
        // With DamagePoints 10 at a 0.02 s frame, 0.2 is removed, and the next hit can land
        // coolDown seconds later.
        enemyHealth.HealthPoints -= DamagePoints * Time.deltaTime;
        yield return new WaitForSeconds(coolDown);
        canTakeDamage = true;
    }
}
