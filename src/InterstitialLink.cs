/*
 * Builds a store link from the part of appLink after its first '?', logs it, then closes the
 * interstitial popup; appLink must contain a '?' or the split index throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterstitialLink : MonoBehaviour
{
    public string appLink;
    public Texture startInterstitial, exitInterstitial;
    public string startInterstitialLink, exitInterstitialLink;

    public void GetApp()
    {
        string marketLink = "market://details?" + appLink.Split('?')[1];
        Debug.Log(marketLink);

        VariablesManager.Instance.ClosePopup("PopUpInterstitial");
        VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.Instance.previousLocationForEscapeButton;
    }
}
