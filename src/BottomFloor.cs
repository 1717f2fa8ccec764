using UnityEngine;

/// <summary>
/// Empty marker component that BucketController checks for to tell that a bucket reached the floor.
/// </summary>
public class BottomFloor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
