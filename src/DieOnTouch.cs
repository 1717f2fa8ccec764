/*
 * Destroys its own object when any trigger collider enters it.
 */
using UnityEngine;

public class DieOnTouch : MonoBehaviour
{
    
    private void OnTriggerEnter2D(Collider2D coll)
    {
        Destroy(gameObject);
    }
}
