/*
 * Counts, for each wardrobe category and for parrots, the items that are unseen and already
 * reachable at the player's level, and shows those counts on red badges. It also writes every
 * item's seen flag to PlayerPrefs as one string per category. CheckAndUnlockItems fills up to
 * three display slots (icon, checkmark and name) with items whose required level equals the
 * current level. It delegates to the two CheckParticular helpers and then scans parrots, all
 * sharing the counter VariablesManager.unlockedItemsSoFar to decide which slot comes next.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour 
{
    /// <summary>
    /// Every room, wardrobe and parrot item group has its own value; Default is first, so
    /// default(Category) is Default.
    /// </summary>
    [HideInInspector]
    public enum Category { Default, LivingRoom_Chairs, LivingRoom_Carpets, LivingRoom_WallAccessories, LivingRoom_WallPatterns, LivingRoom_TV, Kitchen_FoodTrays,
    Kitchen_Fridges, Kitchen_TableCloth, Kitchen_WallPatterns, Fitness_Equipment, Fitness_Weights, Fitness_WallPatterns, Bedroom_Lamps, Bedroom_Shelves, Bedroom_BedSheets,
    Bedroom_WallPatterns, Wardrobe_Head, Wardrobe_Eyes, Wardrobe_Skin, Wardrobe_Clothes, Parrots };

    /// <summary>
    /// Processes skin, eyes, clothes and head in turn, adds their counts into one total, and then
    /// updates the wardrobe shop button badge with that total.
    /// </summary>
    public void SetNumberOfUnseenItems_WA()
    {
        
        int totalUnseenItems = 0;
        int itemsFromCategory = 0;
        // Seen flags are joined with '#', one entry per item in list order.
        string itemSeenIDs = "1";

        for (int i = 0; i < skinItems.Count; i++)
        {
            // An item counts as new only if it is unseen (seen == 0) and unlocked, i.e.
            // requiredLevel <= level. For example, with seen [1,0,1,0], requiredLevel [0,0,2,5]
            // and level 3, only index 1 counts (index 3 needs level 5), so the badge shows 1.
            if (skinItems[i].seen == 0 && skinItems[i].requiredLevel <= VariablesManager.level)
            {
                itemsFromCategory++;
            }
            // Item 0 is never appended, so for skin the stored string begins with a literal 1
            // whatever item 0's flag is. With the flags above it becomes "1#0#1#0"; an empty list
            // stores just "1".
            if (i > 0)
                itemSeenIDs += "#" + skinItems[i].seen;
        }
        transform.Find("WardrobeShop/NewItemsSkin/NewItemsText").GetComponent<Text>().text = itemsFromCategory.ToString();
        totalUnseenItems += itemsFromCategory;
        // The category badge is hidden when nothing is new, so a zero is never displayed.
        if (itemsFromCategory == 0)
            transform.Find("WardrobeShop/NewItemsSkin").gameObject.SetActive(false);
        else
            transform.Find("WardrobeShop/NewItemsSkin").gameObject.SetActive(true);
        // Each category uses its own key; the value holds one flag per item from index 0 onward.
        PlayerPrefs.SetString("WASK_Seen", itemSeenIDs);



        itemsFromCategory = 0;
        itemSeenIDs = "1";

        for (int i = 0; i < eyesItems.Count; i++)
        {
            if (eyesItems[i].seen == 0 && eyesItems[i].requiredLevel <= VariablesManager.level)
            {
                itemsFromCategory++;
            }
            if (i > 0)
                itemSeenIDs += "#" + eyesItems[i].seen;
        }
        transform.Find("WardrobeShop/NewItemsEyes/NewItemsText").GetComponent<Text>().text = itemsFromCategory.ToString();
        totalUnseenItems += itemsFromCategory;
        if (itemsFromCategory == 0)
            transform.Find("WardrobeShop/NewItemsEyes").gameObject.SetActive(false);
        else
            transform.Find("WardrobeShop/NewItemsEyes").gameObject.SetActive(true);
        PlayerPrefs.SetString("WAEY_Seen", itemSeenIDs);



        itemsFromCategory = 0;
        // Unlike skin and eyes, this string starts from item 0's real flag: flags [0,0,1] give
        // "0#0#1". Reading clothesItems[0] up front throws ArgumentOutOfRangeException if the list
        // is empty.
        itemSeenIDs = clothesItems[0].seen.ToString();

        for (int i = 0; i < clothesItems.Count; i++)
        {
            if (clothesItems[i].seen == 0 && clothesItems[i].requiredLevel <= VariablesManager.level)
            {
                itemsFromCategory++;
            }
            if (i > 0)
                itemSeenIDs += "#" + clothesItems[i].seen;
        }
        transform.Find("WardrobeShop/NewItemsClothes/NewItemsText").GetComponent<Text>().text = itemsFromCategory.ToString();
        totalUnseenItems += itemsFromCategory;
        if (itemsFromCategory == 0)
            transform.Find("WardrobeShop/NewItemsClothes").gameObject.SetActive(false);
        else
            transform.Find("WardrobeShop/NewItemsClothes").gameObject.SetActive(true);
        PlayerPrefs.SetString("WACL_Seen", itemSeenIDs);


        itemsFromCategory = 0;
        // Same start as clothes: item 0's own flag begins the string, and an empty headItems
        // throws here.
        itemSeenIDs = headItems[0].seen.ToString();

        for (int i = 0; i < headItems.Count; i++)
        {
            if (headItems[i].seen == 0 && headItems[i].requiredLevel <= VariablesManager.level)
            {
                itemsFromCategory++;
            }
            if (i > 0)
                itemSeenIDs += "#" + headItems[i].seen;
        }
        transform.Find("WardrobeShop/NewItemsHead/NewItemsText").GetComponent<Text>().text = itemsFromCategory.ToString();
        totalUnseenItems += itemsFromCategory;
        if (itemsFromCategory == 0)
            transform.Find("WardrobeShop/NewItemsHead").gameObject.SetActive(false);
        else
            transform.Find("WardrobeShop/NewItemsHead").gameObject.SetActive(true);
        PlayerPrefs.SetString("WAHE_Seen", itemSeenIDs);


        // The wardrobe button badge shows the sum of the four category counts and is hidden when
        // that sum is 0.
        transform.Find("ShopCategories/AnimationHolder/ButtonWardrobe/RedCircle/NewItemsText").GetComponent<Text>().text = totalUnseenItems.ToString();
        if (totalUnseenItems == 0)
            transform.Find("ShopCategories/AnimationHolder/ButtonWardrobe/RedCircle").gameObject.SetActive(false);
        else
            transform.Find("ShopCategories/AnimationHolder/ButtonWardrobe/RedCircle").gameObject.SetActive(true);
    }

    /// <summary>
    /// Parrots use a single count, which goes straight to the parrot button badge. There is no
    /// per-category badge here, and an empty parrots list throws at the first index.
    /// </summary>
    public void SetNumberOfUnseenItems_PA()
    {
        int totalUnseenItems = 0;
        int itemsFromCategory = 0;
        string itemSeenIDs = parrots[0].seen.ToString();

        for (int i = 0; i < parrots.Count; i++)
        {
            if (parrots[i].seen == 0 && parrots[i].requiredLevel <= VariablesManager.level)
            {
                itemsFromCategory++;
            }
            if (i > 0)
                itemSeenIDs += "#" + parrots[i].seen;
        }
        totalUnseenItems += itemsFromCategory;
        PlayerPrefs.SetString("PARR_Seen", itemSeenIDs);
        transform.Find("ShopCategories/AnimationHolder/ButtonParrot/RedCircle/NewItemsText").GetComponent<Text>().text = totalUnseenItems.ToString();
        if (totalUnseenItems == 0)
            transform.Find("ShopCategories/AnimationHolder/ButtonParrot/RedCircle").gameObject.SetActive(false);
        else
            transform.Find("ShopCategories/AnimationHolder/ButtonParrot/RedCircle").gameObject.SetActive(true);
    }

    /// <summary>
    /// These indices start at -1, which lies outside any list index.
    /// </summary>
    int activeIndex_WardrobeHead = -1, activeIndex_WardrobeClothes = -1, activeIndex_Parrots = -1;

    int upperShortBlendWeight = 32, upperLongBlendWeight = 30;
    int lowerShortBlendWeight = 28, lowerLongBlendWeight = 29;
    int shoesBlendWeight = 27;

    public void EnableDisableAppropriateParrot()
    {
        // The null check lets this be called before any parrot object has been assigned.
        if (tempParrotObject != null)
        {
            tempParrotObject.SetActive(false);
        }
    }

    /// <summary>
    /// Categories are checked in a fixed order: living room, kitchen, fitness, bedroom, wardrobe,
    /// then parrots. Earlier lists therefore claim the lower-numbered slots. Each helper fills at
    /// most one slot per call. This method never resets unlockedItemsSoFar, so the first slot used
    /// depends on its value on entry.
    /// </summary>
    public void CheckAndUnlockItems()
    {
        // Clears the purchased checkmarks first, so only items matched in this pass get one. The
        // slot names and sprites are only overwritten, never cleared.
        icon1.GetChild(0).GetComponent<Image>().enabled = false;
        icon2.GetChild(0).GetComponent<Image>().enabled = false;
        icon3.GetChild(0).GetComponent<Image>().enabled = false;

        CheckParticularRoomItem(livingRoomChairs, "IconChair");
        CheckParticularRoomItem(livingRoomCarpets, "IconCarpet");
        CheckParticularRoomItem(livingRoomWallAccessories, "IconPicture");
        CheckParticularRoomItem(livingRoomTV, "IconTV");
        // Wall-pattern lists share one icon and differ only by the category string, which
        // overrides the items' own category field.
        CheckParticularRoomItem(livingRoomWallPatterns, "IconWall", "LivingRoomWallPatterns");

        CheckParticularRoomItem(kitchenFoodTrays, "IconFoodTray");
        CheckParticularRoomItem(kitchenFridges, "IconFridge");
        CheckParticularRoomItem(kitchenTableCloth, "IconTableCloth", "TableCloth");
        CheckParticularRoomItem(kitchenWallPatterns, "IconWall", "KitchenWallPatterns");

        CheckParticularRoomItem(fitnessEquipment, "IconEquipment");
        CheckParticularRoomItem(fitnessWeights, "IconWeights");
        CheckParticularRoomItem(fitnessWallPatterns, "IconWall", "FitnessWallPatterns");

        CheckParticularRoomItem(bedroomLamps, "IconLamp");
        CheckParticularRoomItem(bedroomShelves, "IconPicture");
        CheckParticularRoomItem(bedroomBedSheets, "IconBedSheets", "BedSheets");
        CheckParticularRoomItem(bedroomWallPatterns, "IconWall", "BedroomWallPatterns");

        // Wardrobe lists always pass an explicit category string.
        CheckParticularWardrobeItem(skinItems, "IconSkin", "Skin");
        CheckParticularWardrobeItem(eyesItems, "IconEyes", "Eyes");
        CheckParticularWardrobeItem(clothesItems, "IconClothes", "Clothes");
        CheckParticularWardrobeItem(headItems, "IconHead", "Head");

        for (int i = 0; i < parrots.Count; i++)
        {
            // An exact match is required: only items unlocked at exactly the current level are
            // shown, not those from earlier levels.
            if (VariablesManager.level == parrots[i].requiredLevel)
            {
                // The counter is incremented before the slot is chosen, so 1, 2 and 3 select
                // icon1, icon2 and icon3. On entry at 0, the first match takes slot 1.
                VariablesManager.unlockedItemsSoFar++;
                if (VariablesManager.unlockedItemsSoFar == 1)
                {
                    // The child image acts as a purchased marker and is enabled only for owned
                    // items.
                    if (parrots[i].purchased)
                    {
                        icon1.GetChild(0).GetComponent<Image>().enabled = true;
                        
                    }

                    // The icon sprite is copied from a named child of references rather than from
                    // the item.
                    icon1.GetComponent<Image>().sprite = references.Find("IconParrot").GetComponent<Image>().sprite;
                    name1.text = parrots[i].name;

                    // The slot stores the item's list index and a category label, so the item can
                    // be located again later.
                    VariablesManager.unlockedItemID1 = i;
                    VariablesManager.categoryID1 = "Parrot";
                    // Every slot receives the same fixed anchored position and 50x50 size,
                    // whatever layout it had before.
                    icon1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f, 3f);
                    icon1.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
                    // Returning after slots 1 and 2 means each list contributes at most one item
                    // per call. For example, with two parrots at the current level, only the first
                    // is shown.
                    return;

                }
                else if (VariablesManager.unlockedItemsSoFar == 2)
                {
                    if (parrots[i].purchased)
                    {
                        icon2.GetChild(0).GetComponent<Image>().enabled = true;
                        
                    }
                      
                    icon2.GetComponent<Image>().sprite = references.Find("IconParrot").GetComponent<Image>().sprite;
                    name2.text = parrots[i].name;
                    VariablesManager.unlockedItemID2 = i;
                    VariablesManager.categoryID2 = "Parrot";
                    icon2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f, 3f);
                    icon2.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
                    return;

                }
                else if (VariablesManager.unlockedItemsSoFar == 3)
                {
                    if (parrots[i].purchased)
                    {
                        icon3.GetChild(0).GetComponent<Image>().enabled = true;
                        
                    }
                        
                    icon3.GetComponent<Image>().sprite = references.Find("IconParrot").GetComponent<Image>().sprite;
                    name3.text = parrots[i].name;
                    VariablesManager.unlockedItemID3 = i;
                    VariablesManager.categoryID3 = "Parrot";
                    icon3.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f, 3f);
                    icon3.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
                    break;
                }
                else
                    break;
            }
        }
    }

    /// <summary>
    /// Applies the same slot logic as the parrot loop to one room list. When category is left
    /// empty, the item's own category value is stored instead.
    /// </summary>
    void CheckParticularRoomItem(List<RoomsAndWardrobeInit.RoomItem> list, string iconName, string category = "")
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Skips items whose name already appears in slot 1 or 2, which may include text left
            // over from an earlier pass. Slot 3's name is not compared.
            if (VariablesManager.level == list[i].requiredLevel && !list[i].name.Equals(name1.text) && !list[i].name.Equals(name2.text))
            {
                VariablesManager.unlockedItemsSoFar++;
                if (VariablesManager.unlockedItemsSoFar == 1)
                {
                    if (list[i].purchased)
                    {
                        icon1.GetChild(0).GetComponent<Image>().enabled = true;
                        
                    }

                    icon1.GetComponent<Image>().sprite = references.Find(iconName).GetComponent<Image>().sprite;

                    name1.text = list[i].name;

                    VariablesManager.unlockedItemID1 = i;
                    if (category.Equals(""))
                        VariablesManager.categoryID1 = list[i].category;
                    else
                        VariablesManager.categoryID1 = category;

                    icon1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f, 3f);
                    icon1.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
                    return;

                }
                else if (VariablesManager.unlockedItemsSoFar == 2)
                {
                    if (list[i].purchased)
                    {
                        icon2.GetChild(0).GetComponent<Image>().enabled = true;
                        
                    }

                    icon2.GetComponent<Image>().sprite = references.Find(iconName).GetComponent<Image>().sprite;
                    name2.text = list[i].name;
                    VariablesManager.unlockedItemID2 = i;
                    if (category.Equals(""))
                        VariablesManager.categoryID2 = list[i].category;
                    else
                        VariablesManager.categoryID2 = category;

                    icon2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f, 3f);
                    icon2.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
                    return;

                }
                else if (VariablesManager.unlockedItemsSoFar == 3)
                {
                    if (list[i].purchased)
                    {
                        icon3.GetChild(0).GetComponent<Image>().enabled = true;
                    }

                    icon3.GetComponent<Image>().sprite = references.Find(iconName).GetComponent<Image>().sprite;
                    name3.text = list[i].name;
                    VariablesManager.unlockedItemID3 = i;
                    if (category.Equals(""))
                        VariablesManager.categoryID3 = list[i].category;
                    else
                        VariablesManager.categoryID3 = category;

                    icon3.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f, 3f);
                    icon3.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
                    // Both break and return end the method, because nothing follows the loop.
                    break;
                }
                else
                    break;
            }
        }
    }

    /// <summary>
    /// Same slot-filling as the room version, but the category label always comes from the
    /// argument.
    /// </summary>
    void CheckParticularWardrobeItem(List<RoomsAndWardrobeInit.WardrobeItem> list, string iconName, string category)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // There is no name comparison here, so a wardrobe item can share a name with one
            // already shown in a slot.
            if (VariablesManager.level == list[i].requiredLevel)
            {
                VariablesManager.unlockedItemsSoFar++;
                if (VariablesManager.unlockedItemsSoFar == 1)
                {
                    if (list[i].purchased)
                    {
                        icon1.GetChild(0).GetComponent<Image>().enabled = true;
                        
                    }
                    icon1.GetComponent<Image>().sprite = references.Find(iconName).GetComponent<Image>().sprite;
                    name1.text = list[i].name;
                    VariablesManager.unlockedItemID1 = i;
                    VariablesManager.categoryID1 = category;

                    icon1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f, 3f);
                    icon1.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
                    return;

                }
                else if (VariablesManager.unlockedItemsSoFar == 2)
                {
                    if (list[i].purchased)
                    {
                        icon2.GetChild(0).GetComponent<Image>().enabled = true;
                        
                    }
                    icon2.GetComponent<Image>().sprite = references.Find(iconName).GetComponent<Image>().sprite;
                    name2.text = list[i].name;
                    VariablesManager.unlockedItemID2 = i;
                    VariablesManager.categoryID2 = category;

                    icon2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f, 3f);
                    icon2.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
                    return;
                }
                else if (VariablesManager.unlockedItemsSoFar == 3)
                {
                    if (list[i].purchased)
                    {
                        icon3.GetChild(0).GetComponent<Image>().enabled = true;
                        
                    }
                    icon3.GetComponent<Image>().sprite = references.Find(iconName).GetComponent<Image>().sprite;
                    name3.text = list[i].name;
                    VariablesManager.unlockedItemID3 = i;
                    VariablesManager.categoryID3 = category;

                    icon3.GetComponent<RectTransform>().anchoredPosition = new Vector2(-139.2f, 3f);
                    icon3.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 50);
                    break;
                }
                else
                    break;
            }
        }
    }
}
