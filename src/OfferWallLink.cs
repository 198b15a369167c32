using UnityEngine;

public class OfferWallLink : MonoBehaviour
{
    [SerializeField] public string appLink;

    public void GetApp()
    {
        string marketLink = "market://details?" + appLink.Split('?')[1];
        Debug.Log(marketLink);
    }
}
