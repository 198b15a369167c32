/*
 * Cycles the RawImage on this object through offer-wall icons, showing a new one every
 * timePeriodOfChange seconds. OnEnable picks a coroutine: CrossPromotion's downloaded game icons
 * when both internetOn and hasData are set, otherwise the inspector listOfIcons. Both loops share
 * currentIconNumber, and it is never reset, so cycling resumes from the stored position after a
 * disable and enable, or from the first icon when the downloaded list is shorter than that position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OfferWallIconChanger : MonoBehaviour
{
    private RawImage iconHolder;
    public float timePeriodOfChange = 3f;
    public Texture[] listOfIcons;
    private int currentIconNumber;

    void Start() { }

    void Awake()
    {
        iconHolder = GetComponent<RawImage>();
    }

    void OnEnable()
    {
        if (CrossPromotion.internetOn &&
            CrossPromotion.hasData)
        {
            StartCoroutine("ChangeIconOnline");
        }
        else
        {
            StartCoroutine("ChangeIconOffline");
        }
    }

    void OnDisable()
    {
        if (CrossPromotion.internetOn &&
            CrossPromotion.hasData)
        {
            StopCoroutine("ChangeIconOnline");
        }
        else
        {
            StopCoroutine("ChangeIconOffline");
        }
    }

    IEnumerator ChangeIconOnline()
    {
        if (currentIconNumber >= CrossPromotion.ListGamesOfferWall.Count)
        {
            currentIconNumber = 0;
        }

        iconHolder.texture = CrossPromotion.ListGamesOfferWall[currentIconNumber].appIcon;

        // Advance, wrapping to 0 after the last entry; with 3 icons the order shown is 0, 1, 2, 0,
        // 1.
        if (currentIconNumber < CrossPromotion.ListGamesOfferWall.Count - 1)
        {
            ++currentIconNumber;
        }
        else
        {
            currentIconNumber = 0;
        }

        yield return new WaitForSeconds(timePeriodOfChange);
        // The coroutine restarts itself by name instead of looping, so StopCoroutine with the same
        // string in OnDisable ends the chain.
        StartCoroutine("ChangeIconOnline");
    }

    IEnumerator ChangeIconOffline()
    {
        iconHolder.texture = listOfIcons[currentIconNumber];

        if (currentIconNumber < listOfIcons.Length - 1)
        {
            ++currentIconNumber;
        }
        else
        {
            currentIconNumber = 0;
        }

        yield return new WaitForSeconds(timePeriodOfChange);
        StartCoroutine("ChangeIconOffline");
    }
}
