/*
 * Spins each planet-like object about z on every physics step while the shared static shouldRotate
 * is set. Awake picks a random direction and a 3 to 4 second value, names containing BlackHole
 * always turn direction 1, and SetValues can override both.
 */
using UnityEngine;

public class PlanetHopPlanetScript : MonoBehaviour
{

    public static bool shouldRotate;

    [HideInInspector]
    public int rotationDirection;
    [HideInInspector]
    public float secondsToRotate;

    private void Awake()
    {
        rotationDirection = Random.Range(0f, 1f) <= 0.5f ? 1 : -1;
        secondsToRotate = Random.Range(3f, 4f);
        if (name.Contains("BlackHole"))
        {
            rotationDirection = 1;
        }
    }

    void FixedUpdate()
    {
        if (PlanetHopPlanetScript.shouldRotate)
        {
            // Each step turns 360/(secondsToRotate·75) degrees, so a full turn takes
            // secondsToRotate × 75 fixed steps.
            gameObject.transform.Rotate(new Vector3(0, 0, (360 / (secondsToRotate * 75)) * rotationDirection));
        }
    }

    public void SetValues(int direction,float seconds)
    {
        this.rotationDirection = direction;
        this.secondsToRotate = seconds;
    }
}
