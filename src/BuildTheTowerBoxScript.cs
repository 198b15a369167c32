/*
 * Handles one falling box in the tower mini game. Its first landing freezes it, and after a short
 * wait it tells BuildTheTowerScript to check boxes, possibly spawn the next box and possibly move
 * the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildTheTowerBoxScript : MonoBehaviour {

    BuildTheTowerScript buildTheTowerScript;
    /// <summary>
    /// Static, so all boxes share it. Each new box resets it in Start, which lets only the first
    /// collision after a box spawns act.
    /// </summary>
    public static bool collided;

    // Use this for initialization
    void Start () {
        buildTheTowerScript = GameObject.Find("Main Camera").GetComponent<BuildTheTowerScript>();
        collided = false;
    }
	
	// Update is called once per frame
	void Update () {

    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        // Leaving the camera's trigger area destroys the box.
        if (collider.gameObject.name == "Main Camera")
        {
            DestroyBox();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        SoundManagerMiniGames.Instance.Play_BlocksHit();

        if (!collided)
        {
            collided = true;
            StartCoroutine(CollideBoxes());
        }
    }

    IEnumerator CollideBoxes()
    {
        gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        transform.Find("SmokeParticle").gameObject.SetActive(true);

        // Waits about two frames' worth of time before updating the tower script.
        yield return new WaitForSeconds(2f * Time.deltaTime);

        buildTheTowerScript.shouldCheckBoxes = true;

        if (!buildTheTowerScript.freezeCreateElementsOnFalse)
        {
            buildTheTowerScript.shouldCreateElements = true;
        }

        // Turns every earlier box's collider into a trigger.
        for (int i = 0; i < buildTheTowerScript.previousBoxes.Length; i++)
        {
            buildTheTowerScript.previousBoxes[i].GetComponent<BoxCollider2D>().isTrigger = true;
        }
        
        // The camera moves only if the box landed above the point half the orthographic size below
        // the camera centre.
        if (transform.position.y > Camera.main.transform.position.y - Camera.main.orthographicSize / 2)
        {
            buildTheTowerScript.shouldMoveCamera = true;
            
        }
    }

    void DestroyBox()
    {
        Destroy(gameObject);
    }
}
