/*
 * On an enemy's child trigger: when a Feet-tagged object enters, it hides the parent's sprite,
 * shows the effect and destroys the parent after delayTime.
 */
using UnityEngine;
using System.Collections;

public class JumpOnHeadToHurt : MonoBehaviour
{
    public float delayTime = 0.5f;
    public GameObject particleEffectPrefab;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Feet")
        {
            StartCoroutine(DieOnce());
        }
    }
    IEnumerator DieOnce()
    {
        transform.parent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        // The effect is switched on, not instantiated.
        particleEffectPrefab.SetActive(true);
        yield return new WaitForSeconds(delayTime);
        Debug.Log("you would cry too, if it happened to you!");
        Destroy(transform.parent.gameObject);
    }
}
