/*
 * Destroys the other object whenever Unity reports a 2D trigger entry.
 */
using UnityEngine;

public class WallScript : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {                        
        // Removes the entire GameObject, not only its collider.
        Destroy(other.gameObject);
    }
}
