/*
 * Holds an enemy's health, mirrors it on a slider each frame and destroys the enemy when it
 * reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : MonoBehaviour
{

    public Slider HealthSlider;
    public float StartingHealth = 100;
    [SerializeField] private float _HealthPoints=100;

    public float HealthPoints
    {
        get
        {
            return _HealthPoints;
        }
        set
        {
            // Held in 0..100, so a StartingHealth of 125 becomes 100. Any set at or below 0 calls
            // Die.
            _HealthPoints = Mathf.Clamp(value,0,100);
            if(_HealthPoints <=0)
            {
                Die();
            }
        }
    }

    private void Start()
    {
        HealthPoints = StartingHealth;
    }
    private void Update()
    {
        HealthSlider.value = _HealthPoints;
    }
    private void Die()
    {
        Destroy(this.gameObject);
    }

    
}
