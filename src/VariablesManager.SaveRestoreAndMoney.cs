/*
 * Keeps the pet's four meters (happiness, hunger, fitness, sleepiness), its money and its
 * experience in step across fields, UI fill bars and PlayerPrefs. On pause or quit,
 * SaveAllParameters stores the meters with a timestamp. On resume, CalculateDateAndSetVariables
 * reads them back, subtracts decay for the elapsed seconds, restores any timed satiety or insomnia
 * boost, and re-enters the last room. The Increase coroutines animate a meter up to full in fixed
 * steps per frame, and the tutorial variants then start the next tutorial step through Invoke. The
 * recording room and coin screen stop fitness activity with CheckThreadmillAndWeightStatus and
 * hide or redirect interface parts before swapping views.
 */
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public partial class VariablesManager : MonoBehaviour
{
    /// <summary>
    /// Fills hunger to 100 and starts a timed satiety boost. The field is set to 100 at once, so
    /// the rest of the game sees the final value while the bar animates from the old value in steps
    /// of 3 per frame. For example, starting at 40 the bar shows 40, 43, … 97; the value then
    /// reaches 100, the loop exits, and the lines after it force exactly 100%.
    /// </summary>
    IEnumerator IncreaseSatietyFull()
    {
        // Stopping by string name only halts a coroutine that was also started by name, which is
        // how SatietyFinished restarts DecreaseHunger.
        StopCoroutine("DecreaseHunger");
        int tempHunger = hunger;
        hunger = 100;
        while (tempHunger < hunger)
        {
            // Once the animated value reaches the limit, the red overlay fades back to white. The
            // colour check keeps the fade from being restarted on every later frame.
            if(tempHunger >= limitForHunger)
            {
                if (fillHunger.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white)
                {
                    fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
                }
            }
            fillHunger.fillAmount = 0.01f * tempHunger;
            percentHunger.text = tempHunger.ToString() + "%";
            tempHunger += 3;
            // Yielding a plain number only waits one frame, so the fill speed depends on frame
            // rate, not on the deltaTime value.
            yield return Time.deltaTime;
        }
        percentHunger.text = "100%";
        fillHunger.fillAmount = 1f;
        // The lime tint on the bar's background marks the active boost, and SatietyFinished turns
        // it back to white.
        fillHunger.transform.parent.GetComponent<Image>().color = new Color(0.73f, 1f, 0f);
        // The start time is stored so that CalculateDateAndSetVariables can tell, after a pause,
        // whether the boost is still running and how much of it is left.
        PlayerPrefs.SetString("SatietyActive", DateTime.Now.ToString());
        satietyActive = true;
        // Cancelling first means a repeated boost restarts the period instead of queuing a second,
        // earlier SatietyFinished call.
        CancelInvoke("SatietyFinished");
        Invoke("SatietyFinished", satietyPeriod);
    }

    /// <summary>
    /// Ends the satiety boost. It deletes the saved start time so a later resume does not restore
    /// the boost, restores the bar colour and restarts hunger decay by name.
    /// </summary>
    void SatietyFinished()
    {
        PlayerPrefs.DeleteKey("SatietyActive");
        fillHunger.transform.parent.GetComponent<Image>().color = Color.white;
        StartCoroutine("DecreaseHunger");
        satietyActive = false;
    }

    /// <summary>
    /// Does for sleepiness what IncreaseSatietyFull does for hunger: it stops sleepiness decay,
    /// animates the bar to 100 in steps of 3, tints it, stores "InsomniaActive" and schedules
    /// InsomniaFinished after insomniaPeriod seconds.
    /// </summary>
    IEnumerator IncreaseInsomniaFull()
    {
        StopCoroutine("DecreaseSleepiness");
        int tempSleepiness = sleepiness;
        sleepiness = 100;
        while (tempSleepiness < sleepiness)
        {
            if (tempSleepiness >= limitForSleepiness)
            {
                if (fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white)
                {
                    fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
                }
            }
            fillSleepiness.fillAmount = 0.01f * tempSleepiness;
            percentSleepiness.text = tempSleepiness.ToString() + "%";
            tempSleepiness += 3;
            yield return Time.deltaTime;
        }
        percentSleepiness.text = "100%";
        fillSleepiness.fillAmount = 1f;
        fillSleepiness.transform.parent.GetComponent<Image>().color = new Color(0.73f, 1f, 0f);
        PlayerPrefs.SetString("InsomniaActive", DateTime.Now.ToString());
        insomniaActive = true;
        CancelInvoke("InsomniaFinished");
        Invoke("InsomniaFinished", insomniaPeriod);
    }

    /// <summary>
    /// Ends the insomnia boost in the same way SatietyFinished ends satiety, restarting
    /// DecreaseSleepiness.
    /// </summary>
    void InsomniaFinished()
    {
        PlayerPrefs.DeleteKey("InsomniaActive");
        fillSleepiness.transform.parent.GetComponent<Image>().color = Color.white;
        StartCoroutine("DecreaseSleepiness");
        insomniaActive = false;
    }
    
    /// <summary>
    /// Tutorial fill for hunger. It does not stop decay, start a boost or save anything. It plays
    /// the overlay fade on every frame above the limit without checking the colour, and shows the
    /// bedroom button 3 seconds after the bar is full.
    /// </summary>
    public IEnumerator IncreaseHungerFullTutorial()
    {
        int tempHunger = hunger;
        hunger = 100;
        while (tempHunger < hunger)
        {
            if (tempHunger >= limitForHunger)
            {
                fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }
            fillHunger.fillAmount = 0.01f * tempHunger;
            percentHunger.text = tempHunger.ToString() + "%";
            tempHunger += 3;
            yield return Time.deltaTime;
        }
        percentHunger.text = "100%";
        fillHunger.fillAmount = 1f;
        Invoke("ShowBedroomButton", 3f);
    }

    /// <summary>
    /// Hides the tutorial hand and disables the lamp's collider, so the player cannot tap during
    /// the 4-second wait and the fill. Both come back 1.5 seconds after the bar is full, together
    /// with the light-off button.
    /// </summary>
    IEnumerator IncreaseSleepinessFullTutorial()
    {
        tutorialHandHolder.gameObject.SetActive(false);
        GameObject.Find("4_Bedroom/Lamp").GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(4f);
        int tempSleepiness = sleepiness;
        sleepiness = 100;
        while (tempSleepiness < sleepiness)
        {
            if (tempSleepiness >= limitForSleepiness)
            {
                fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }
            fillSleepiness.fillAmount = 0.01f * tempSleepiness;
            percentSleepiness.text = tempSleepiness.ToString() + "%";
            tempSleepiness += 3;
            yield return Time.deltaTime;
        }
        percentSleepiness.text = "100%";
        fillSleepiness.fillAmount = 1f;
        yield return new WaitForSeconds(1.5f);
        tutorialHandHolder.gameObject.SetActive(true);
        GameObject.Find("4_Bedroom/Lamp").GetComponent<Collider>().enabled = true;
        transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Fills fitness to a given amount rather than to 100. If amount is not above the current
    /// fitness, the loop is skipped and fitness is simply set to amount. The display advances by
    /// 0.5 per frame through a float accumulator, because the int shown only changes when the cast
    /// crosses a whole number. For example, from 20 the frames show 20, 21, 21, 22, …, taking about
    /// 20 frames to reach 30.
    /// </summary>
    public IEnumerator IncreaseFitnessFullTutorial(int amount)
    {
        if (tutorialHandHolder.gameObject.activeSelf)
        {
            tutorialHandHolder.gameObject.SetActive(false);
        }
        // The treadmill's collider is switched off during the fill so it cannot be tapped until
        // ClickOnThreadmillTutorial runs.
        Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(1f);
        int tempFitness = fitness;
        fitness = amount;
        float tempFitnessFloat = tempFitness;
        while (tempFitness < fitness)
        {
            if (tempFitness >= limitForFitness)
            {
                fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }
            fillFitness.fillAmount = 0.01f * tempFitness;
            percentFitness.text = tempFitness.ToString() + "%";
            tempFitnessFloat += 0.5f;
            tempFitness = (int)tempFitnessFloat;
            yield return Time.deltaTime * 1.5f;
        }
        // The final text and fill use amount directly, because the loop stops one frame before
        // showing the target value.
        percentFitness.text = amount.ToString() + "%";
        fillFitness.fillAmount = (float)amount / 100f;
        Invoke("ClickOnThreadmillTutorial", 0.5f);
    }

    /// <summary>
    /// Tutorial fill for happiness. Once the value passes the limit it also clears the animator's
    /// Sad flag, and NameYourPetTutorial follows 1 second after the bar is full.
    /// </summary>
    public IEnumerator IncreaseHappinessFullTutorial()
    {
        tutorialHandHolder.gameObject.SetActive(false);
        yield return new WaitForSeconds(1.25f);
        int tempHappiness = happiness;
        happiness = 100;
        while (tempHappiness < happiness)
        {
            if (tempHappiness >= limitForHappiness)
            {
                fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
                if (Gestures.Instance.animator.GetBool("Sad"))
                {
                    Gestures.Instance.animator.SetBool("Sad", false);
                }
            }
            fillHappiness.fillAmount = 0.01f * tempHappiness;
            percentHappiness.text = tempHappiness.ToString() + "%";
            tempHappiness += 3;
            yield return Time.deltaTime;
        }
        percentHappiness.text = "100%";
        fillHappiness.fillAmount = 1f;
        Invoke("NameYourPetTutorial", 1f);
    }

    /// <summary>
    /// Pausing saves everything. Resuming recomputes the meters only when tutorialFinished is at
    /// least 1, so the tutorial's scripted values are not decayed.
    /// </summary>
    void OnApplicationPause(bool status)
    {
        if (status)
        {
            //Run when application is paused
            SaveAllParameters();
        }
        else
        {
            //Run when application resumes
            if (tutorialFinished >= 1)
            {
                CalculateDateAndSetVariables();
                // When the shop is at location 4 on resume, the grow-food timers are stopped and
                // OpenGrowFoodInstant is called, instead of letting the old timers continue.
                if (FoodManager.Instance.ShopLocation == 4)
                {
                    FoodManager.Instance.StopGrowFoodTimers();
                    FoodManager.Instance.OpenGrowFoodInstant();
                }
            }
        }
    }

    /// <summary>
    /// The "LastDate" timestamp written here is the reference point for decay on the next resume.
    /// PlayerPrefs.Save writes the values to storage right away rather than at exit.
    /// </summary>
    void SaveAllParameters()
    {
        PlayerPrefs.SetString("LastDate", DateTime.Now.ToString());
        PlayerPrefs.SetInt("Happiness", happiness);
        PlayerPrefs.SetInt("Hunger", hunger);
        PlayerPrefs.SetInt("Fitness", fitness);
        PlayerPrefs.SetInt("Sleepiness", sleepiness);
        PlayerPrefs.SetInt("LastActiveRoomID", lastActiveRoomID);
        PlayerPrefs.SetInt("LightON", lightON);
        PlayerPrefs.Save();
        FoodManager.Instance.FillArrayBoughtFood();
    }

    /// <summary>
    /// Quitting goes through the same save path as pausing.
    /// </summary>
    void OnApplicationQuit()
    {
        SaveAllParameters();
    }

    /// <summary>
    /// Sets happiness and brings its text, overlay and fill in line with it. A value strictly below
    /// the limit shows the red overlay, and a value equal to the limit shows white. The fill is
    /// value/100, so 45 gives 0.45.
    /// </summary>
    void SetHappinessValue(int value)
    {
        happiness = value;
        percentHappiness.text = happiness.ToString() + "%";
        if (happiness < limitForHappiness)
        {
            fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        else
        {
            fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyWhite");
        }
        fillHappiness.fillAmount = (float)value / 100f;
    }

    /// <summary>
    /// Same pattern as SetHappinessValue, applied to hunger and its limit.
    /// </summary>
    void SetHungerValue(int value)
    {
        hunger = value;
        percentHunger.text = hunger.ToString() + "%";
        if (hunger < limitForHunger)
        {
            fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        else
        {
            fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyWhite");
        }
        fillHunger.fillAmount = (float)value / 100f;
    }

    /// <summary>
    /// Same pattern as SetHappinessValue, applied to fitness and its limit.
    /// </summary>
    void SetFitnessValue(int value)
    {
        fitness = value;
        percentFitness.text = fitness.ToString() + "%";
        if (fitness < limitForFitness)
        {
            fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        else
        {
            fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyWhite");
        }
        fillFitness.fillAmount = (float)value / 100f;
    }

    /// <summary>
    /// Same pattern as SetHappinessValue, applied to sleepiness and its limit.
    /// </summary>
    void SetSleepinessValue(int value)
    {
        sleepiness = value;
        percentSleepiness.text = sleepiness.ToString() + "%";
        if (sleepiness < limitForSleepiness)
        {
            fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        else
        {
            fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyWhite");
        }
        fillSleepiness.fillAmount = (float)value / 100f;
    }

    /// <summary>
    /// Rebuilds the meters after time away, using the saved "LastDate". Without that key, only
    /// resumeOpened is set and the room is left as it is. Both timestamps go through
    /// DateTime.ToString and DateTime.Parse, so they must be written and read under the same
    /// culture.
    /// </summary>
    void CalculateDateAndSetVariables()
    {
        Debug.Log("!!!!-- OVDE MORA DA UDJE NEKAD");
        if (!resumeOpened)
        {
            resumeOpened = true;
        }
        if (PlayerPrefs.HasKey("LastDate"))
        {
            Debug.Log("!!!!-- ima last date");
            previousDateTimeString = PlayerPrefs.GetString("LastDate");
            currentDateTimeString = DateTime.Now.ToString();

            TimeSpan differenceInTime = (DateTime.Parse(currentDateTimeString) - DateTime.Parse(previousDateTimeString));
            Debug.Log("!!!!-- previous date: " + previousDateTimeString + ", current date: " + currentDateTimeString);
            lightON = PlayerPrefs.GetInt("LightON");
            Debug.Log("!!!!-- light on: " + lightON);
            // Any gap longer than 8 hours takes this branch. Happiness, hunger and fitness drop to
            // 0, and sleepiness depends on the light: with the light on it falls to 0, and with
            // the light off it is treated as full rest at 100.
            if (differenceInTime.TotalDays > 1 || differenceInTime.TotalHours > 8)
            {
                Debug.Log("!!!!-- proslo vise od dana ili 8h");
                happiness = 0;
                hunger = 0;
                fitness = 0;
                SetHappinessValue(0);
                SetHungerValue(0);
                SetFitnessValue(0);
                if (lightON == 1)
                {
                    Debug.Log("!!!!-- nije spavaja");
                    sleepiness = 0;
                    SetSleepinessValue(0);
                }
                else
                {
                    Debug.Log("!!!!-- naspavaja se");
                    sleepiness = 100;
                    SetSleepinessValue(100);
                }
            }
            else
            {
                Debug.Log("!!!!-- malo proslo, ovde ce valjda da udje");
                // For a shorter gap, each meter loses the elapsed seconds divided by its drop
                // rate, truncated. For example, 600 seconds with a hunger rate of 30 gives 20, so
                // a saved hunger of 70 becomes 50.
                int secondsPassed = (int)differenceInTime.TotalSeconds;
                int currentHappiness = PlayerPrefs.GetInt("Happiness");
                int currentHunger = PlayerPrefs.GetInt("Hunger");
                int currentFitness = PlayerPrefs.GetInt("Fitness");
                int currentSleepiness = PlayerPrefs.GetInt("Sleepiness");
                int happinessDrop = (int)(secondsPassed / happinessDropRate);
                int hungerDrop = (int)(secondsPassed / hungerDropRate);
                int fitnessDrop = (int)(secondsPassed / fitnessDropRate);
                int sleepinessDrop;
                // With the light off, sleepiness rises at sleepinessFillRate instead of falling,
                // and the same number of points is also awarded as experience through UpdateExp.
                if(lightON == 1)
                {
                    sleepinessDrop = (int)(secondsPassed / sleepinessDropRate);
                }
                else
                {
                    sleepinessDrop = (int)(secondsPassed / sleepinessFillRate);
                }
                Debug.Log("!!!!-- happines: " + currentHappiness + ", drop value: " + happinessDrop);
                Debug.Log("!!!!-- hunger: " + currentHunger + ", drop value: " + hungerDrop);
                Debug.Log("!!!!-- fintes: " + currentFitness + ", drop value: " + fitnessDrop);
                Debug.Log("!!!!-- sleepines: " + currentSleepiness + ", drop value: " + sleepinessDrop);
                int newHappiness = (currentHappiness - happinessDrop);
                int newHunger = (currentHunger - hungerDrop);
                int newFitness = (currentFitness - fitnessDrop);
                int newSleepiness;
                if (lightON == 1)
                {
                    newSleepiness = (currentSleepiness - sleepinessDrop);
                }
                else
                {
                    newSleepiness = (currentSleepiness + sleepinessDrop);
                    UpdateExp(sleepinessDrop);
                }
                // For happiness, hunger and fitness, any result outside 0–100 becomes 0, including
                // values above 100.
                if (newHappiness < 0 || newHappiness > 100)
                {
                    newHappiness = 0;
                }
                if (newHunger < 0 || newHunger > 100)
                {
                    newHunger = 0;
                }
                if (newFitness < 0 || newFitness > 100)
                {
                    newFitness = 0;
                }
                // Sleepiness is treated differently: a negative value becomes 0, while a value
                // over 100 becomes 100 with the light off and 0 with the light on.
                if (newSleepiness < 0)
                {
                    newSleepiness = 0;
                }
                else if(newSleepiness > 100)
                {
                    if (lightON == 1)
                    {
                        newSleepiness = 0;
                    }
                    else
                    {
                        newSleepiness = 100;
                    }
                }
                // The setters write the fields as well as the UI, so the meters are current before
                // the boost checks below may overwrite hunger or sleepiness.
                SetHappinessValue(newHappiness);
                SetHungerValue(newHunger);
                SetFitnessValue(newFitness);
                SetSleepinessValue(newSleepiness);

                // A saved satiety boost is handled by how long ago it started. More than a day
                // ago, it ends with hunger at 0. Within satietyPeriod, hunger stays at 100 and
                // SatietyFinished is rescheduled for the remaining seconds; for example, a period
                // of 3600 with 1000 elapsed gives 2600. Otherwise the boost expired while away,
                // and hunger is 100 minus the decay since it ended.
                if (PlayerPrefs.HasKey("SatietyActive"))
                {
                    Debug.Log("!!!!-- ovo nema aktivno");
                    TimeSpan differenceInTimeSatiety = (DateTime.Parse(currentDateTimeString) - DateTime.Parse(PlayerPrefs.GetString("SatietyActive")));
                    if(differenceInTimeSatiety.TotalDays > 1)
                    {
                        hunger = 0;
                        SetHungerValue(0);
                        SatietyFinished();
                        satietyActive = false;
                    }
                    else if(differenceInTimeSatiety.TotalSeconds < satietyPeriod)
                    {
                        hunger = 100;
                        SetHungerValue(100);
                        fillHunger.transform.parent.GetComponent<Image>().color = new Color(0.73f, 1f, 0f);
                        CancelInvoke("SatietyFinished");
                        Invoke("SatietyFinished", satietyPeriod - (int)differenceInTimeSatiety.TotalSeconds);
                        satietyActive = true;
                    }
                    else
                    {
                        hungerDrop = (int)(differenceInTimeSatiety.TotalSeconds / hungerDropRate);
                        // 100 minus decay over all the elapsed time, plus back the decay that
                        // falls inside the boost period. For example, with a rate of 36, a period
                        // of 3600 and 5400 seconds elapsed, this gives 100 − 150 + 100 = 50; a
                        // negative result is raised to 0.
                        int currentHungerSatiety = 100 - hungerDrop + (int)(satietyPeriod / hungerDropRate);
                        if (currentHungerSatiety < 0)
                        {
                            currentHungerSatiety = 0;
                        }
                        SetHungerValue(currentHungerSatiety);
                        hunger = currentHungerSatiety;
                        SatietyFinished();
                        satietyActive = false;
                    }
                }
                // A saved insomnia boost follows the same three cases as satiety, using
                // insomniaPeriod and sleepinessDropRate, and the result overrides the sleepiness
                // value set above.
                if (PlayerPrefs.HasKey("InsomniaActive"))
                {
                    Debug.Log("!!!!-- ni ovo nema aktivno");
                    TimeSpan differenceInTimeInsomnia = (DateTime.Parse(currentDateTimeString) - DateTime.Parse(PlayerPrefs.GetString("InsomniaActive")));
                    if (differenceInTimeInsomnia.TotalDays > 1)
                    {
                        sleepiness = 0;
                        SetSleepinessValue(0);
                        InsomniaFinished();
                        insomniaActive = false;
                    }
                    else if (differenceInTimeInsomnia.TotalSeconds < insomniaPeriod)
                    {
                        sleepiness = 100;
                        SetSleepinessValue(100);
                        fillSleepiness.transform.parent.GetComponent<Image>().color = new Color(0.73f, 1f, 0f);
                        insomniaActive = true;
                    }
                    else
                    {
                        sleepinessDrop = (int)(differenceInTimeInsomnia.TotalSeconds / sleepinessDropRate);
                        int currentSleepinessInsomnia = 100 - sleepinessDrop + (int)(insomniaPeriod / sleepinessDropRate);
                        if (currentSleepinessInsomnia < 0)
                        {
                            currentSleepinessInsomnia = 0;
                        }
                        SetSleepinessValue(currentSleepinessInsomnia);
                        sleepiness = currentSleepinessInsomnia;
                        InsomniaFinished();
                        insomniaActive = false;
                    }
                }
            }
            // The saved room is re-entered unless doNotEnterTheRoom or wardrobeEntered is set. An
            // ID of 0 or any other unknown value leads to the living room.
            if (!doNotEnterTheRoom && !wardrobeEntered)
            {
                switch (PlayerPrefs.GetInt("LastActiveRoomID"))
                {
                    case 1:
                        EnterLivingRoom();
                        break;
                    case 2:
                        EnterKitchen();
                        break;
                    case 3:
                        EnterFitness();
                        break;
                    case 4:
                        EnterBedroom();
                        break;
                    default:
                        EnterLivingRoom();
                        break;
                }
            }
            // While the wardrobe or recording room is open, the kitchen plates are disabled
            // instead of re-entering a room.
            if (wardrobeEntered)
            {
                FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();
            }
        }
    }

    /// <summary>
    /// Places the pet on the treadmill, turned to 220 degrees around Y, and moves its shadow to the
    /// treadmill offset.
    /// </summary>
    public void PositionPetAndShadowOnThreadmill()
    {
        pet.rotation = Quaternion.Euler(0f, 220f, 0f);
        pet.position = petPositionThreadmill;
        petShadow.localPosition = petShadowLocalPositionThreadmill;
    }

    /// <summary>
    /// Returns the pet to its normal fitness-room spot, facing 180 degrees, with its default shadow
    /// offset.
    /// </summary>
    public void PositionPetAndShadowOffThreadmill()
    {
        pet.rotation = Quaternion.Euler(0f, 180f, 0f);
        pet.position = petPositionFitness;
        petShadow.localPosition = petShadowLocalPosition;
    }

    /// <summary>
    /// Stops any fitness activity before the view changes. Pending starts are cancelled first. A
    /// non-zero treadmill level takes priority and is fully reset, including its animator level,
    /// all three level sounds, the pet's pose and the particles. Only when the pet is not running
    /// is a visible weight put down. The fitness cooldown is cleared in every case.
    /// </summary>
    void CheckThreadmillAndWeightStatus()
    {
        Gestures.Instance.CancelBeginLiftingWeights();
        Gestures.Instance.CancelBeginRunOnThreadmill();
        if (Gestures.Instance.runOnThreadmill != 0)
        {
            Gestures.Instance.startedRunningRegular = false;
            Gestures.Instance.runOnThreadmill = 0;
            Gestures.Instance.animator.SetInteger("ThreadmillLevel", Gestures.Instance.runOnThreadmill);
            Gestures.Instance.animator.Play("Idle");
            SoundManager.Instance.Stop_ThreadmillLevel1();
            SoundManager.Instance.Stop_ThreadmillLevel2();
            SoundManager.Instance.Stop_ThreadmillLevel3();
            pet.position = petPositionFitness;
            pet.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            petShadow.localPosition = petShadowLocalPosition;
            // StopFillFitness is called in both branches, so any fitness gain in progress ends
            // when the activity is interrupted.
            StopFillFitness();
            Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().Play("ThreadmillIdle");
            if (Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back/RunParticles").gameObject.activeSelf)
            {
                Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back/RunParticles").gameObject.SetActive(false);
            }
        }
        else if (Gestures.Instance.gymWeight.activeSelf)
        {
            Gestures.Instance.gymWeight.SetActive(false);
            Gestures.Instance.gymWeightIcon.SetActive(true);
            Gestures.Instance.animator.Play("Idle");
            SoundManager.Instance.Stop_LiftingWeights();
            StopFillFitness();
        }
        Gestures.Instance.cooldownFitness = 0f;
    }

    /// <summary>
    /// The sign of amount picks the sound, and zero counts as spending. The new balance is saved
    /// under "Kinta" on every call and is not bounded here.
    /// </summary>
    public void UpdateMoney(int amount)
    {
        if (amount > 0)
        {
            SoundManager.Instance.Play_EarnMoney();
        }
        else
        {
            SoundManager.Instance.Play_SpendMoney();
        }
        money += amount;
        moneyText.text = money.ToString();
        PlayerPrefs.SetInt("Kinta", money);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Opens the coin screen after stopping fitness activity and muting the parrot.
    /// </summary>
    public void OpenGetCoins()
    {
        // At shop locations 3 and 5 the mixer bowl canvas has overrideSorting turned off before
        // the screen opens; other locations are unchanged.
        switch (FoodManager.Instance.ShopLocation)
        {
            case 3:
                FoodManager.Instance.transform.Find("AnimationHolder/MakeYourOwnFood/MixerBottom/BowlFront").GetComponent<Canvas>().overrideSorting = false;
                break;
            case 5:
                FoodManager.Instance.transform.Find("AnimationHolder/MakeYourOwnFood/MixerBottom/BowlFront").GetComponent<Canvas>().overrideSorting = false;
                break;
            default:
                break;
        }
        parrotNoSounds = true;
        CheckThreadmillAndWeightStatus();
        // The previous location is kept so the escape button can return to it.
        previousLocationForEscapeButton = currentLocationForEscapeButton;
        currentLocationForEscapeButton = location.GetCoins;
        transform.Find("GetCoins").gameObject.SetActive(true);
        transform.Find("GetCoins/CoinsHolder/+Coins").GetComponent<Animator>().Play("AddCoinsDefaultState");
        SoundManager.Instance.Play_ButtonClick4();
        // moneyText is swapped to the coin screen's label, and the old label is handed to
        // GetCoins.lastMoneyObj. Until it is swapped back, UpdateMoney writes only to the coin
        // screen's text.
        GetCoins.lastMoneyObj = moneyText;
        moneyText = transform.Find("GetCoins/CoinsHolder/CoinsText").GetComponent<Text>();
        moneyText.text = money.ToString();
        // An open shop category panel is closed, and its click flag is reset with it.
        if (transform.Find("ShopCategories/AnimationHolder").gameObject.activeSelf)
        {
            shopCategoryButtonClicked = false;
            transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the recording room: the first call opens it and a call while it is open closes it.
    /// Opening turns the light on, sets wardrobeEntered so a resume will not re-enter a room,
    /// disables gestures, moves the camera and pet, and hides the meter buttons, shop and selector.
    /// </summary>
    public void OpenRecordingRoom()
    {
        if (!recordingRoomOpened)
        {
            CheckAndTurnOnLight();
            parrotNoSounds = true;
            wardrobeEntered = true;
            CheckThreadmillAndWeightStatus();
            Gestures.Instance.gesturesEnabled = false;
            Gestures.Instance.animator.Play("IdleRecording");
            recordingRoomOpened = true;
            transform.Find("RecordingRoom").gameObject.SetActive(true);
            transformCamera.position = cameraPositionRecordingRoom;
            pet.position = petPositionRecordingRoom;
            transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
            transform.Find("ButtonShop").gameObject.SetActive(false);
            transform.Find("Interface/Button1_Happiness").gameObject.SetActive(false);
            transform.Find("Interface/Button2_Hunger").gameObject.SetActive(false);
            transform.Find("Interface/Button3_Fitness").gameObject.SetActive(false);
            transform.Find("Interface/Button4_Sleepiness").gameObject.SetActive(false);
            transform.Find("Interface/Selector").gameObject.SetActive(false);
            // Only the controls of the room being left are hidden: the food arrows in the kitchen
            // (2), or the light and potion buttons in the bedroom (4), along with the sleeping-pet
            // native ad when ads are allowed and not removed.
            if (lastActiveRoomID == 2)
            {
                FoodManager.Instance.arrowLeft.SetActive(false);
                FoodManager.Instance.arrowRight.SetActive(false);
            }
            else if (lastActiveRoomID == 4)
            {
                transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(false);
                transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(false);

                if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
                {
                    if (transform.Find("SleepingPetNativeAds").gameObject.activeSelf)
                    {
                        transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
                    }
                }
            }
            btn_RecRoom.sprite = transform.Find("RecordingRoom/ButtonReferences/CloseRecRoom").GetComponent<Image>().sprite;
            SoundManager.Instance.Play_ButtonClick4();
            currentLocationForEscapeButton = location.RecordingRoom;
            // A visible message cloud is reset to its default animation state.
            if (messageShown)
            {
                pet.Find("MessageHolder/AnimationHolder").GetComponent<Animator>().Play("CloudMessageDefault");
            }
            // Set to 2 while the room is open and reset to -1 by CloseRecordingRoom.
            DefaultBanner.previousIndex = 2;
            // The Android call sits inside try/catch, so on other platforms or on failure it only
            // logs, and the room still opens.
            try
            {
                using (AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    using (var activity = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                        activity.Call("checkPermissionAndRun"); //Public Method on UnityActivity that takes care of REQUESTING PERMISSIONS
                    }
            }
            catch
            {
                Debug.Log("Error Contacting Android - RequestPermission! ");
            }
        }
        else
        {
            CloseRecordingRoom();
        }
    }

    /// <summary>
    /// Reverses OpenRecordingRoom: it clears the flags, restores the meter buttons, shop and
    /// selector, and swaps the button sprite back.
    /// </summary>
    public void CloseRecordingRoom()
    {
        parrotNoSounds = false;
        wardrobeEntered = false;
        Gestures.Instance.enabled = true;
        recordingRoomOpened = false;
        transform.Find("RecordingRoom").gameObject.SetActive(false);
        Gestures.Instance.animator.Play("Idle");
        SoundManager.Instance.Play_ButtonClick4();
        transform.Find("ButtonShop").gameObject.SetActive(true);
        transform.Find("Interface/Button1_Happiness").gameObject.SetActive(true);
        transform.Find("Interface/Button2_Hunger").gameObject.SetActive(true);
        transform.Find("Interface/Button3_Fitness").gameObject.SetActive(true);
        transform.Find("Interface/Button4_Sleepiness").gameObject.SetActive(true);
        transform.Find("Interface/Selector").gameObject.SetActive(true);
        // Each case clears lastActiveRoomID to 0 before re-entering the same room. An ID outside
        // 1–4 re-enters no room.
        switch (lastActiveRoomID)
        {
            case 1:
                lastActiveRoomID = 0;
                EnterLivingRoom();
                break;
            case 2:
                lastActiveRoomID = 0;
                EnterKitchen();
                break;
            case 3:
                lastActiveRoomID = 0;
                EnterFitness();
                break;
            case 4:
                lastActiveRoomID = 0;

                EnterBedroom();
                break;
        }
        btn_RecRoom.sprite = transform.Find("RecordingRoom/ButtonReferences/OpenRecRoom").GetComponent<Image>().sprite;

        // Meters below their limits have their red overlay replayed after the buttons are
        // re-shown; meters at or above the limit are left as they are.
        CheckInterfaceButtonsStatus();
        DefaultBanner.previousIndex = -1;
    }

    /// <summary>
    /// Only sets overlays to red; it never turns one back to white.
    /// </summary>
    void CheckInterfaceButtonsStatus()
    {
        if (happiness < limitForHappiness)
        {
            fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        if (hunger < limitForHunger)
        {
            fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        if (fitness < limitForFitness)
        {
            fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
        if (sleepiness < limitForSleepiness)
        {
            fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayOnlyRed");
        }
    }

    /// <summary>
    /// Each call starts its own exp coroutine, so overlapping calls animate and change currentExp
    /// at the same time.
    /// </summary>
    public void UpdateExp(int amount)
    {
        StartCoroutine(IncreaseExp(amount));
    }

    /// <summary>
    /// Adds experience and animates the bar, levelling up as needed. First it counts the levels
    /// gained on local copies. For example, at level 1 with 100 needed, 80 held and 90 added, the
    /// total is 170; the loop moves to level 2 with 70 left, needs 100 + 2×50 = 200, counts one
    /// level and stops.
    /// </summary>
    IEnumerator IncreaseExp(int amount)
    {
        // The float starts at the old value, so the bar sweeps from where it was rather than from
        // zero.
        float tempCurrentExp = currentExp;
        currentExp += amount;

        int NoOfLevels = 0;

        int CalculationHelpExp = currentExp;
        int CalculationHelpExpNeeded = expNeeded;
        int CalculationHelpLevel = level;

        while (CalculationHelpExp >= CalculationHelpExpNeeded)
        {
            CalculationHelpLevel++;
            CalculationHelpExp -= CalculationHelpExpNeeded;
            CalculationHelpExpNeeded += CalculationHelpLevel * 50;
            NoOfLevels++;
        }

        // Waits one frame before the animation starts.
        yield return null;

        // With no level gained, the bar advances by expNeeded per second, which is one full bar
        // per second, until it passes the new total. The level, exp and requirement are then saved
        // as "level_exp_needed".
        if (NoOfLevels == 0)
        {
            while (tempCurrentExp <= currentExp)
            {
                expFill.fillAmount = tempCurrentExp / expNeeded;
                tempCurrentExp += expNeeded * Time.deltaTime;
                yield return null;
            }

            expText.text = level.ToString();

            expFill.fillAmount = (float)currentExp / expNeeded;
            string allForLevel = level.ToString() + "_" + currentExp.ToString() + "_" + expNeeded.ToString();
            PlayerPrefs.SetString("AllForLevel", allForLevel);
            PlayerPrefs.Save();
            yield break;
        }

        // Each gained level takes one pass. In the example above, the sweep reaches 100: the bar
        // resets, the level becomes 2, currentExp drops to 70, expNeeded becomes 200, UnlockItems
        // runs and progress is saved. The sweep then continues from 0 to 70.
        while (NoOfLevels > 0)
        {
            while (tempCurrentExp < currentExp)
            {
                expFill.fillAmount = tempCurrentExp / expNeeded;
                tempCurrentExp += expNeeded * Time.deltaTime;
                // Level up
                if (tempCurrentExp >= expNeeded)
                {
                    expFill.fillAmount = 0f;
                    tempCurrentExp = 0;
                    level++;
                    currentExp -= expNeeded;
                    expNeeded += level * 50;
                    expText.text = level.ToString();
                    UnlockItems();
                    string allForLevel = level.ToString() + "_" + currentExp.ToString() + "_" + expNeeded.ToString();
                    PlayerPrefs.SetString("AllForLevel", allForLevel);
                    PlayerPrefs.Save();
                }

                yield return null;
            }

            NoOfLevels--;

            // After each pass the bar is snapped to the exact ratio, which is 70/200 = 0.35 in the
            // example.
            expFill.fillAmount = (float)currentExp / expNeeded;
        }
    }
}
