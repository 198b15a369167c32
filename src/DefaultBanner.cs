/*
 * Rotates a promotion banner every five seconds through parallel arrays of sprites, colours and
 * texts, and opens an in-game room when clicked. SetBanner paints slide index and only then
 * advances it, so after slide 0 is painted index is 1. BannerClicked switches on that same static
 * index. index and previousIndex are static, so all banners share them, and Start resets them.
 * previousIndex keeps a second click with an unchanged index from reopening the same room.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DefaultBanner : MonoBehaviour
{
    /// <summary>
    /// Every array below must be at least as long as leftGraphics, because leftGraphics alone sets
    /// the wrap point in SetBanner.
    /// </summary>
    public Sprite[] leftGraphics;
    public Sprite[] rightGraphics;
    public Color[] layer1;
    public Color[] layer2;
    public Color[] layer3;
    public string[] content;
    public Color[] textColor;
    public Color[] outlineColor;
    public static int index = 0;
    public static int previousIndex = -1;
    private Image leftGraphicsImage;
    private Image rightGraphicsImage;
    private Text textContent;
    private Image Layer1;
    private Image Layer2;
    private Image Layer3;
    private string previousClick = string.Empty;

    void Awake()
    {
        // LeftGraphics, RightGraphics, Layer2, Layer3 and Text must be direct children with these
        // names; the root's own Image serves as Layer1.
        leftGraphicsImage = transform.Find("LeftGraphics").GetComponent<Image>();
        rightGraphicsImage = transform.Find("RightGraphics").GetComponent<Image>();
        Layer1 = transform.GetComponent<Image>();
        Layer2 = transform.Find("Layer2").GetComponent<Image>();
        Layer3 = transform.Find("Layer3").GetComponent<Image>();
        textContent = transform.Find("Text").GetComponent<Text>();
    }

    void Start()
    {
        InvokeRepeating("SetBanner", 0, 5);

        // Outside MainScene the banner still rotates but its Button cannot be clicked.
        if (!SceneManager.GetActiveScene().name.Equals("MainScene"))
        {
            GetComponent<Button>().interactable = false;
        }

        // Static values survive scene loads, so they are reset for each new banner.
        index = 0;
        previousIndex = -1;
    }

    private void SetBanner()
    {
        leftGraphicsImage.sprite = leftGraphics[DefaultBanner.index];
        rightGraphicsImage.sprite = rightGraphics[DefaultBanner.index];
        Layer1.color = layer1[DefaultBanner.index];
        Layer2.color = layer2[DefaultBanner.index];
        Layer3.color = layer3[DefaultBanner.index];
        textContent.text = content[DefaultBanner.index];
        textContent.color = textColor[DefaultBanner.index];
        // Every Shadow on the Text object takes the outline colour; Outline derives from Shadow,
        // so outline effects are included.
        for (int i = 0; i < transform.Find("Text").GetComponents<Shadow>().Length; i++)
        {
            transform.Find("Text").GetComponents<Shadow>()[i].effectColor = outlineColor[DefaultBanner.index];
        }

        // Advance after painting; with 4 leftGraphics the slides shown go 0, 1, 2, 3, 0 and index
        // afterwards reads 1, 2, 3, 0, 1.
        DefaultBanner.index++;
        if (DefaultBanner.index >= leftGraphics.Length)
        {
            DefaultBanner.index = 0;
        }
    }


    public void BannerClicked()
    {         
        Gestures.Instance.CheckAndDisableBall();

        // When the SpecialAnimationsBlocker sibling is active, the canvas-button and
        // gesture-blocker calls run with false before the room changes.
        if (transform.parent.Find("SpecialAnimationsBlocker").gameObject.activeSelf)
        {
            VariablesManager.Instance.BlockOrUnblockCanvasButtons(false);
            VariablesManager.Instance.EnableDisableGestureBlocker(false);
        }

        // Every case does nothing when previousIndex already equals index, and records index after
        // opening a room. Index 1 and any value outside 0 to 3 open the wardrobe, but only case 1
        // also turns gestures off.
        switch (index)
        {
            case 1:
                if (previousIndex != index)
                {
                    VariablesManager.Instance.CloseLocationFromBanner();
                    RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_WA();
                    Gestures.Instance.gesturesEnabled = false;
                    VariablesManager.Instance.OpenWardrobe();
                    VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.Wardrobe;
                    previousIndex = index;
                }
                break;
            case 2:
                if (previousIndex != index)
                {
                    VariablesManager.Instance.CloseLocationFromBanner();
                    VariablesManager.Instance.OpenRecordingRoom();
                    VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.RecordingRoom;
                    previousIndex = index;
                }
                break;
            case 3:
                if (previousIndex != index)
                {
                    VariablesManager.Instance.CloseLocationFromBanner();
                    VariablesManager.Instance.OpenMakeYourOwnFoodInstant();
                    // The escape-button location is updated together with each room, so Escape
                    // acts on the room the banner opened.
                    VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.MakeYourOwnFood;
                    previousIndex = index;
                }
                break;
            case 0:
                if (previousIndex != index)
                {
                    VariablesManager.Instance.CloseLocationFromBanner();
                    VariablesManager.Instance.OpenGrowFoodInstant();
                    VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.GrowFood;
                    previousIndex = index;
                }                
                break;
            default:
                if (previousIndex != index)
                {
                    VariablesManager.Instance.CloseLocationFromBanner();
                    RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_WA();
                    VariablesManager.Instance.OpenWardrobe();
                    VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.Wardrobe;
                    previousIndex = index;
                }                
                break;
        }
    }

    private void MakeYourOwnFoodDelay()
    {
        VariablesManager.Instance.OpenMakeYourOwnFoodInstant();
    }
}
