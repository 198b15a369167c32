/*
 * Starts the "Animate" state of obstacles as their colliders enter the camera's trigger, but only
 * when their animator controller's name contains "Trigger".
 */
using UnityEngine;

public class PenguinEvadeCameraScript : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D collider)
    {
        // Walls, and fall obstacles other than butt falls, keep their animator two parents up.
        // Other obstacles keep it one parent up, and because this branch is checked first it wins
        // when a tag matches both.
        if (collider.name.Contains("Wall") || (collider.tag.Contains("Fall") && !collider.tag.Contains("OnButt")))
        {
            if (collider.transform.parent.parent.GetComponent<Animator>() != null && collider.transform.parent.parent.GetComponent<Animator>().runtimeAnimatorController.name.Contains("Trigger"))
            {
                collider.transform.parent.parent.GetComponent<Animator>().Play("Animate");
            }
        }
        else if (collider.tag.Contains("Obstacle"))
        {
            if (collider.transform.parent.GetComponent<Animator>() != null && collider.transform.parent.GetComponent<Animator>().runtimeAnimatorController.name.Contains("Trigger"))
            {
                collider.transform.parent.GetComponent<Animator>().Play("Animate");
            }
        }

    }
}
