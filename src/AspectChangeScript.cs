/*
 * Keeps the device screen awake and gives a lazily found shared instance. Its RepositionButtons
 * method stretches the x position of objects tagged Button to the camera aspect, and the screen
 * name passed in picks which objects move in portrait.
 */
using UnityEngine;
using System.Linq;
using System;




public class AspectChangeScript : MonoBehaviour
{
    private static AspectChangeScript instance;

    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static AspectChangeScript Instance
    {
        get
        {
            if (instance == null)
            {
                // The instance is looked up in the scene only on first access. It stays null if no
                // object carries this component, and later accesses search again.
                instance = FindObjectOfType(typeof(AspectChangeScript)) as AspectChangeScript;
            }

            return instance;
        }
    }

    public void RepositionButtons(string screen)
    {
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");

        foreach (GameObject button in buttons)
        {
            float newX = button.transform.position.x;
            float newY = button.transform.position.y;

            // On wide or square screens every button scales. For example, aspect 2.0 gives 2.0 /
            // 1.777777778 ≈ 1.125, so x = 4 becomes 4.5. The factor applies to the current
            // position, so each call multiplies it again.
            if (Camera.main.aspect >= 1f)
            {
                newX *= Camera.main.aspect / 1.777777778f;
            }
            else if (screen == "main" && (!button.transform.name.Contains("TextTop") && !button.transform.name.Contains("TextBottom")) 
                || screen == "game" && (button.transform.name.Contains("PauseScreenButton") || button.transform.name.Contains("TutorialScreenButton")))
            {
                // In portrait, && binds tighter than ||, so the condition is (main and not a
                // TextTop/TextBottom object) or (game and a pause/tutorial button). For example,
                // aspect 0.5 gives 0.5 / 0.5625 ≈ 0.889.
                newX *= Camera.main.aspect / 0.5625f;
            }

            Vector3 newVector = new Vector3(newX, newY, button.transform.position.z);
            button.transform.position = newVector;
        }
    }
}
