/*
 * Turns the renderer-bearing children of this object into a looping strip along one axis. Start
 * collects them sorted by position, and each Update compares the strip's ends with the main
 * camera. When the camera reaches the last piece, the first piece jumps past the end. When the
 * first piece is ahead of the camera, the last piece jumps before the start. The list order is
 * then rotated to match.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ScrollingScript : MonoBehaviour 
{
    List<Transform> backgroundPart;

    void Start()
    {
        backgroundPart = new List<Transform>();

        // Only children with a Renderer are included, because their bounds are needed for the
        // jumps.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.GetComponent<Renderer>() != null)
            {
                backgroundPart.Add(child);
            }
        }

        backgroundPart = backgroundPart.OrderBy(
            t => isHorizontal ? t.position.x : t.position.y
        ).ToList();
    }

    void Update()
    {
        Transform firstChild = backgroundPart.FirstOrDefault();

        if (firstChild != null)
        {
            Transform lastChild = backgroundPart.LastOrDefault();

            float lastChildPos = isHorizontal ? lastChild.transform.position.x : lastChild.transform.position.y;

            float cameraPos = isHorizontal ? Camera.main.transform.position.x : Camera.main.transform.position.y;
            float firstChildPos = isHorizontal ? firstChild.transform.position.x : firstChild.transform.position.y;

            // Positions are pivot points, not bounds. For example, with pieces at x 0, 10 and 20,
            // each 10 wide, and the camera at 20, the first piece moves to 20+10-0.1 = 29.9.
            if (lastChildPos <= cameraPos)
            {
                Vector3 lastPosition = lastChild.transform.position;
                Vector3 lastSize = (lastChild.GetComponent<Renderer>().bounds.max - lastChild.GetComponent<Renderer>().bounds.min);

                // The horizontal jump subtracts 0.1 so that pieces slightly overlap; the vertical
                // jump has no overlap.
                float newX = isHorizontal ? (lastPosition.x + lastSize.x - 0.1f) : firstChild.position.x;
                float newY = isHorizontal ? firstChild.position.y : (lastPosition.y + lastSize.y);
                
                firstChild.position = new Vector3(
                    newX,
                    newY,
                    firstChild.position.z
                );

                // Rotating the list keeps index 0 and the last index as the strip's ends for the
                // next frame; at most one piece moves per frame.
                backgroundPart.Remove(firstChild);
                backgroundPart.Add(firstChild);
            }
            else if (firstChildPos > cameraPos)
            {
                Vector3 firstPosition = firstChild.transform.position;
                Vector3 firstSize = (firstChild.GetComponent<Renderer>().bounds.max - firstChild.GetComponent<Renderer>().bounds.min);

                float newX = isHorizontal ? firstPosition.x - firstSize.x : lastChild.position.x;
                float newY = isHorizontal ? lastChild.position.y : firstPosition.y - firstSize.y;
                
                lastChild.position = new Vector3(
                    newX,
                    newY,
                    lastChild.position.z
                );

                backgroundPart.Remove(lastChild);
                backgroundPart.Insert(0, lastChild);
            }
        }
    }

    public bool isHorizontal = true;
}
