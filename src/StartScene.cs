/*
 * An empty component; GameManager holds a reference but calls nothing on it.
 */
using UnityEngine;

public class StartScene : MonoBehaviour
{
}
