using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player health. At 0 it reports one lost life to GameManager and destroys the player.
/// </summary>
public class Health : MonoBehaviour
{
    public GameManager gameManager;

    public Slider HealthSlider;
    public float StartingHealth = 125;
    [SerializeField] private float _HealthPoints=125;

    public float HealthPoints
    {
        get
        {
            return _HealthPoints;
        }
        set
        {
            // Held in 0..125, so overhealing is lost; for example, 120 + 20 gives 125. Only the
            // hit that reaches 0 kills, as the player stays until the end of the frame.
            float before = _HealthPoints;
            _HealthPoints = Mathf.Clamp(value,0,125);
            if(_HealthPoints <=0 && before > 0)
            {
                Die();
            }
        }
    }

    private void Start()
    {
        HealthPoints = StartingHealth;
        // The scene must contain an object named "managers" with a GameManager.
        gameManager = GameObject.Find("managers").GetComponent<GameManager>();
    }
    private void Update()
    {
        HealthSlider.value = _HealthPoints;
    }
    private void Die()
    {
        // Runs before the destroy. While lives remain, it spawns the next player immediately.
        gameManager.DieOnce();
        Destroy(this.gameObject);
    }
    public void TakeDamage(int _damage)
    {
        HealthPoints -= _damage;
    }
}
