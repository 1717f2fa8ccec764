using UnityEngine;

public class BoulderControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Destroys any "Boulder"-tagged object entering this trigger; the object holding this script
    /// stays.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Boulder")
        {
            Destroy(other.gameObject);
        }
    }
}
