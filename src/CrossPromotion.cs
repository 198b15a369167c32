/*
 * Loads cross-promotion content for other apps once per run and fills UI pop-ups with it. Awake
 * keeps this object across scene loads and starts a connectivity probe. After the probe, two
 * coroutines run side by side: one downloads an offer-wall XML list with one icon per app, the
 * other an interstitial XML with a start and an exit image, and both store results in static
 * lists. Every network wait is capped by one shared countdown that Update advances, and the static
 * Initialized flags mark that a fetch finished, whether or not it found data.
 */
using System;

using System.Collections;
using System.Xml;

using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CrossPromotion : MonoBehaviour
{      
    /// <summary>
    /// One offer-wall row: the display name, the link opened for it and its downloaded icon.
    /// </summary>
    public struct GameOfferWall
    {
        public string appName;
        public string appLink;
        public Texture appIcon;
    }

    /// <summary>
    /// One full-screen promotion: the image and the link it opens.
    /// </summary>
    public struct GameInterstitial
    {
        public string appLink;
        public Texture appInterstitial;
    }




    private static CrossPromotion instance;
    /// <summary>
    /// Seconds allowed for each network wait before it is abandoned.
    /// </summary>
    public float timeToWait = 7f;
    private float timerTime;
    /// <summary>
    /// Starts expired until SetTimer is called.
    /// </summary>
    private bool timerExpired = true;
    /// <summary>
    /// Raw XML text of the latest download; both fetch coroutines write it.
    /// </summary>
    private string workAsset;

    public static bool internetOn = false;

    /// <summary>
    /// Static, so results outlive scene reloads; Initialized means the fetch finished, and hasData
    /// means it succeeded.
    /// </summary>
    public static bool offerwallInitialized = false;
    public static bool interstitialInitialized = false;

    public static bool hasData = false;
    public static bool hasDataInterstitial = false;

  
    /// <summary>
    /// Both lists are only ever appended to, so their entries stay for the whole run.
    /// </summary>
    public static List<GameOfferWall> ListGamesOfferWall = new List<GameOfferWall>();
    public static List<GameInterstitial> ListGamesInterstitial = new List<GameInterstitial>();



    public static CrossPromotion Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(CrossPromotion)) as CrossPromotion;
            }
            return CrossPromotion.instance;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // The awakening object becomes the instance, is renamed and is kept alive across scenes.
        CrossPromotion.instance = this;
        transform.name = "CrossPromotion";
        DontDestroyOnLoad(gameObject);
        StartCoroutine(checkInternetConnection());
    }

    /// <summary>
    /// Both download coroutines call this and share one countdown, so each call restarts the
    /// deadline for whatever request is waiting.
    /// </summary>
    public void SetTimer()
    {
        timerExpired = false;
        timerTime = timeToWait;
    }

    /// <summary>
    /// Counts down by frame time: at 7 seconds and 60 frames per second, the deadline passes after
    /// about 420 frames.
    /// </summary>
    private void TimerTick()
    {
        if (!this.timerExpired)
        {
            if (this.timerTime > 0.0)
                this.timerTime -= Time.deltaTime;
            if (this.timerTime <= 0.0)
                this.timerExpired = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        this.TimerTick();
    }


    public IEnumerator checkInternetConnection()
    {
        SetTimer();
        WWW www = new WWW("https://www.google.com");
        // Waits until the probe request finishes or the countdown runs out.
        while (!this.timerExpired && !www.isDone)
        {
            yield return new WaitForEndOfFrame();
        }

        // The connection counts as available only for a finished request with no error; a timeout
        // counts as offline.
        if (www.isDone && www.error == null)
        {
            internetOn = true;
        }
        else
        {
            internetOn = false;
        }

        // Both fetches start whatever the result, so their flags get set even when offline.
        StartCoroutine(GetDataForCrossPromotionOfferWall());
        StartCoroutine(GetDataForCrossPromotionInterstitial());
    }


    IEnumerator GetDataForCrossPromotionOfferWall()
    {
        if (internetOn)
        {
            WWW www = new WWW("https://www.crosspromo.example/content/CrossPromotionUnity/Android/offerwall.xml");
            SetTimer();
            while (!www.isDone && !timerExpired)
            {
                yield return new WaitForEndOfFrame();
            }

            // A timeout or an error goes to the no-data branch, which still sets
            // offerwallInitialized.
            if (www.error == null && www.isDone && !timerExpired)
            {
                workAsset = www.text;
                XmlDocument xmlDocument = new XmlDocument();
                // A null resolver keeps the parser from fetching external resources referenced in
                // the XML.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(workAsset);

                // Expects a root named xml holding one app element per promoted game, each with
                // name, link and icon children.
                XmlNodeList appNodeList = xmlDocument.SelectNodes("/xml/app");

                foreach (XmlNode appNode in appNodeList)
                {
                    if (appNode.SelectSingleNode("link").InnerText.Contains(GlobalVariables.applicationID))
                    {
                        // Igrica se preskace jer je to ova sto je pokrenuta.
                    }
                    else
                    {
                        GameOfferWall AppForPromotion = new GameOfferWall { appName = appNode.SelectSingleNode("name").InnerText };
                        AppForPromotion.appLink = appNode.SelectSingleNode("link").InnerText;

                        // The icon file name is the icon child's text plus .png, and the address
                        // is escaped before the request.
                        string iconTexName = "https://www.crosspromo.example/content/CrossPromotionUnity/Android/icons/" + appNode.SelectSingleNode("icon").InnerText + ".png";
                        Debug.Log(iconTexName);
                        WWW iconTex = new WWW(Uri.EscapeUriString(iconTexName));
                        SetTimer();
                        // Icons download one after another, each with a fresh countdown, so a slow
                        // list can take up to timeToWait seconds per app.
                        while (!iconTex.isDone && !timerExpired)
                        {
                            yield return new WaitForEndOfFrame();
                        }

                        // An app whose icon fails or times out is left out of the list entirely.
                        if (iconTex.error == null && iconTex.isDone && !timerExpired)
                        {
                            if (iconTex.texture != null)
                            {
                                AppForPromotion.appIcon = iconTex.texture;
                                ListGamesOfferWall.Add(AppForPromotion);
                            }
                        }

                    }
                }

                offerwallInitialized = true;
                // hasData is set even if every app was skipped or dropped, so the list may be
                // empty.
                hasData = true;
            }

            else
            {
                offerwallInitialized = true;
                hasData = false;
            }
        }
        else
        {
            hasData = false;
            offerwallInitialized = true;
        }
    }


    IEnumerator GetDataForCrossPromotionInterstitial()
    {
        if (internetOn)
        {
            WWW www = new WWW("https://www.crosspromo.example/content/CrossPromotionUnity/Android/interstitial.xml");
            SetTimer();
            while (!www.isDone && !timerExpired)
            {
                yield return new WaitForEndOfFrame();
            }

            if (www.error == null && www.isDone && !timerExpired)
            {
                workAsset = www.text;
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(workAsset);

                // Expects single appStart and appExit elements, each with link and interstitial
                // children.
                XmlNode appStartNode = xmlDocument.SelectSingleNode("xml/appStart");
                XmlNode appExitNode = xmlDocument.SelectSingleNode("xml/appExit");


                // If either promoted link contains this app's ID, no interstitial data is kept at
                // all.
                if (appStartNode.SelectSingleNode("link").InnerText.Contains(GlobalVariables.applicationID))
                {
                    hasDataInterstitial = false;
                    interstitialInitialized = true;
                }
                else
                {
                    if (appExitNode.SelectSingleNode("link").InnerText.Contains(GlobalVariables.applicationID))
                    {
                        hasDataInterstitial = false;
                        interstitialInitialized = true;
                    }
                    else
                    {
                        
                            
                            GameInterstitial appStartInterstitial = new GameInterstitial { appLink = appStartNode.SelectSingleNode("link").InnerText };
                            
                            // Images are taken from the portrait folder only.
                            string interstitialTexStartName = "https://www.crosspromo.example/content/CrossPromotionUnity/Android/interstitial/Portrait/" + appStartNode.SelectSingleNode("interstitial").InnerText +".png";
                            WWW interstitialTexStart = new WWW(Uri.EscapeUriString(interstitialTexStartName));

                            SetTimer();
                            while (!interstitialTexStart.isDone && !timerExpired)
                            {
                                yield return new WaitForEndOfFrame();
                            }

                            if (interstitialTexStart.error == null && interstitialTexStart.isDone && !timerExpired)
                            {
                                if (interstitialTexStart.texture != null)
                                {
                                    appStartInterstitial.appInterstitial = interstitialTexStart.texture;
                                    // Start is added before exit, so when both succeed index 0 is
                                    // start and index 1 is exit; a failed download leaves one
                                    // entry or none.
                                    ListGamesInterstitial.Add(appStartInterstitial);
                                }
                            }

                            GameInterstitial appExitInterstitial = new GameInterstitial { appLink = appExitNode.SelectSingleNode("link").InnerText };
                            string interstitialTexExitName = "https://www.crosspromo.example/content/CrossPromotionUnity/Android/interstitial/Portrait/" + appExitNode.SelectSingleNode("interstitial").InnerText + ".png";
                            WWW interstitialTexExit = new WWW(Uri.EscapeUriString(interstitialTexExitName));

                            SetTimer();
                            while (!interstitialTexExit.isDone && !timerExpired)
                            {
                                yield return new WaitForEndOfFrame();
                            }

                            if (interstitialTexExit.error == null && interstitialTexExit.isDone && !timerExpired)
                            {
                                if (interstitialTexExit.texture != null)
                                {
                                    appExitInterstitial.appInterstitial = interstitialTexExit.texture;
                                    ListGamesInterstitial.Add(appExitInterstitial);
                                }
                            }
                        
                        

                        interstitialInitialized = true;
                        // Marked as having data even if the list holds fewer than two images; the
                        // Initialize methods handle that case.
                        hasDataInterstitial = true;
                    }
                }
            }
            else
            {
                hasDataInterstitial = false;
                interstitialInitialized = true;
            }
        }
        else
        {
            hasDataInterstitial = false;
            interstitialInitialized = true;
        }
    }


    public void InitializeOfferWall(Transform canvas)
    {
        if (hasData)
        {
            // Row i of the ScrollView gets entry i: child 1 holds the icon RawImage, child 2 the
            // name Text and the row itself the OfferWallLink, so the view needs at least as many
            // rows as entries.
            for (int i = 0; i < ListGamesOfferWall.Count; i++)
            {
                Debug.Log("Ima " +canvas.Find("PopUps/PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView").transform.GetChild(i).GetChild(1).name);
                canvas.Find("PopUps/PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView").transform.GetChild(i).GetChild(1).GetComponent<RawImage>().texture = ListGamesOfferWall[i].appIcon;
                canvas.Find("PopUps/PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView").transform.GetChild(i).GetChild(2).GetComponent<Text>().text = ListGamesOfferWall[i].appName;
                canvas.Find("PopUps/PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView").transform.GetChild(i).GetComponent<OfferWallLink>().appLink = ListGamesOfferWall[i].appLink;
            }
        }
    }


    public void InitializeStartInterstitial()
    {
        if (hasDataInterstitial)
        {
            // Only a full downloaded pair is used; with one image or none, the InterstitialLink's
            // own start image and link are shown instead.
            if(ListGamesInterstitial.Count == 2)
            {
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<RawImage>().texture = ListGamesInterstitial[0].appInterstitial;
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().appLink = ListGamesInterstitial[0].appLink;
            }
            else
            {
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<RawImage>().texture = GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().startInterstitial;
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().appLink = GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().startInterstitialLink;
            }
        }
    }


    public void InitializeExitInterstitial()
    {
        if (hasDataInterstitial)
        {
            // Same rule as the start pop-up, using entry 1 and falling back to the built-in exit
            // image and link.
            if (ListGamesInterstitial.Count == 2)
            {
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<RawImage>().texture = ListGamesInterstitial[1].appInterstitial;
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().appLink = ListGamesInterstitial[1].appLink;
            }
            else
            {
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<RawImage>().texture = GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().exitInterstitial;
                GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().appLink = GameObject.Find("Canvas").transform.Find("PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture").GetComponent<InterstitialLink>().exitInterstitialLink;
            }
        }
    }

}
