/*
 * Runs the parrot part of the shop and puts the pet's rooms, wardrobe and parrot into their saved
 * state. NextInCategory_Parrots steps a wrapping preview index through parrots. It creates each
 * preview object once under parrotSlot, reuses it by name afterwards, and switches the buy panel
 * between three states. SetInitialItems applies every activeIndex_ field to the scene objects,
 * clears the instantiated flags of head items and parrots, and then creates only the active ones.
 * SetCategoryImageOnExit re-applies the active item of the category in shopItemCategory, refreshes
 * that room's unseen count and resets the category to Default. The item lists hold structs, so
 * each change is made on a copy and then written back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour
{
    /// <summary>
    /// Shows the parrot after or before the current preview: a direction above zero steps forward,
    /// and zero or below steps back. Only tempIndex and tempParrotObject change for the preview;
    /// activeIndex_Parrots is not touched here.
    /// </summary>
    public void NextInCategory_Parrots(int direction)
    {
        SoundManager.Instance.Play_ButtonClick4();
        // Wraps at both ends. With three parrots, index 2 going forward becomes 3, which equals
        // Count and resets to 0. Index 0 going back becomes -1 and jumps to 2.
        tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;
        if (tempIndex == parrots.Count)
        {
            tempIndex = 0;
        }
        else if (tempIndex < 0)
        {
            tempIndex = parrots.Count - 1;
        }

        // A parrot counts as seen only once the player's level has reached its requiredLevel, so
        // parrots that are still locked stay unseen while browsed.
        if (parrots[tempIndex].seen == 0 && parrots[tempIndex].requiredLevel <= VariablesManager.level)
        {
            // A List indexer returns a copy of the struct, so the field is changed on a local and
            // the whole item is stored back.
            var item = parrots[tempIndex];
            item.seen = 1;
            parrots[tempIndex] = item;
        }

        // Hides the previous preview instead of destroying it, so it can be shown again when the
        // player comes back to it.
        if (tempParrotObject != null) { tempParrotObject.SetActive(false); }
        // The instantiated flag gives each parrot at most one preview object, and later visits
        // find that object by name under parrotSlot.
        if (!parrots[tempIndex].instantiated)
        {
            var item = parrots[tempIndex];
            item.instantiated = true;
            parrots[tempIndex] = item;
            tempParrotObject = Instantiate(parrots[tempIndex].prefabObject);
            tempParrotObject.transform.parent = parrotSlot;
            tempParrotObject.transform.localRotation = Quaternion.identity;
            tempParrotObject.transform.localPosition = Vector3.zero;
            // Naming the clone after file is what lets parrotSlot.Find in the else branch locate
            // it again.
            tempParrotObject.name = parrots[tempIndex].file;
        }
        else
        {
            tempParrotObject = parrotSlot.Find(parrots[tempIndex].file).gameObject;
            tempParrotObject.SetActive(true);
        }

        activeRoomInterface.Find("ItemName").GetComponent<Text>().text = parrots[tempIndex].name;

        // Picks one of three panel states: locked when the level is too low, a buy button when the
        // level is enough but the parrot is not owned, and a selection toggle once it is
        // purchased.
        if (parrots[tempIndex].purchased == false)
        {
            if (parrots[tempIndex].requiredLevel > VariablesManager.level)
            {
                activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(false);
                activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive(false);
                // The locked panel still shows the price, next to the level needed to unlock the
                // parrot.
                activeRoomInterface.Find("ButtonBuy/BgImageLocked/Price").GetComponent<Text>().text = parrots[tempIndex].price;
                activeRoomInterface.Find("ButtonBuy/BgImageLocked/RequiredLevel").GetComponent<Text>().text = parrots[tempIndex].requiredLevel.ToString(); ;
                activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(true);
            }
            else
            {
                // The price field holds either coin text or the marker "inapp"; only the marker
                // switches to the store purchase button.
                if (parrots[tempIndex].price != "inapp")
                {
                    activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(true);
                    activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive(false);
                    activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy/Price").GetComponent<Text>().text = parrots[tempIndex].price;
                }
                else
                {
                    activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(false);
                    activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive(true);
                    // Uses the store price in GlobalVariables.priceParrot once it has been filled,
                    // and otherwise shows fixed fallback text.
                    if (!GlobalVariables.priceParrot.Equals(string.Empty))
                    {
                        activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp/Price").GetComponent<Text>().text = GlobalVariables.priceParrot;
                    }
                    else
                    {
                        activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp/Price").GetComponent<Text>().text = "1.99$";
                    }
                }
                activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive(false);
                activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(false);
            }
        }
        else
        {
            activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(false);
            activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive(false);
            activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive(true);
            activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(false);
            // ON marks the previewed parrot as the one currently in use; any other owned parrot
            // shows OFF.
            if (activeIndex_Parrots == tempIndex)
            {
                activeRoomInterface.Find("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled = true;
                activeRoomInterface.Find("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled = false;
            }
            else
            {
                activeRoomInterface.Find("ButtonBuy/BgImageSelection/ON").GetComponent<Image>().enabled = false;
                activeRoomInterface.Find("ButtonBuy/BgImageSelection/OFF").GetComponent<Image>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Brings the scene in line with the saved activeIndex_ values. Each index must be valid for
    /// its list, and only clothes, head and parrots are checked for -1 meaning none.
    /// </summary>
    void SetInitialItems()
    {
        LivingRoom.Find("Chair").GetComponent<SpriteRenderer>().sprite = livingRoomChairs[activeIndex_LivingRoomChairs].image;
        LivingRoom.Find("Carpet").GetComponent<SpriteRenderer>().sprite = livingRoomCarpets[activeIndex_LivingRoomCarpets].image;
        LivingRoom.Find("WallAccessories").GetComponent<SpriteRenderer>().sprite = livingRoomWallAccessories[activeIndex_LivingRoomWallAccessories].image;
        LivingRoom.Find("TV").GetComponent<SpriteRenderer>().sprite = livingRoomTV[activeIndex_LivingRoomTV].image;
        // tileX and tileY become the material's texture tiling, so a pattern built with 4 and 1
        // repeats four times across and once down the wall.
        LivingRoom.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(livingRoomWallPatterns[activeIndex_LivingRoomWallPatterns].tileX, livingRoomWallPatterns[activeIndex_LivingRoomWallPatterns].tileY);
        LivingRoom.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = livingRoomWallPatterns[activeIndex_LivingRoomWallPatterns].texture;

        Kitchen.Find("Tray").GetComponent<SpriteRenderer>().sprite = kitchenFoodTrays[activeIndex_KitchenFoodTrays].image;
        Kitchen.Find("Fridge").GetComponent<SpriteRenderer>().sprite = kitchenFridges[activeIndex_KitchenFridge].image;
        Kitchen.Find("TableCloth/TableCloth").GetComponent<SkinnedMeshRenderer>().material.mainTexture = kitchenTableCloth[activeIndex_KitchenTableCloth].texture;
        Kitchen.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(kitchenWallPatterns[activeIndex_KitchenWallPatterns].tileX, kitchenWallPatterns[activeIndex_KitchenWallPatterns].tileY);
        Kitchen.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = kitchenWallPatterns[activeIndex_KitchenWallPatterns].texture;

        Fitness.Find("Equipment").GetComponent<SpriteRenderer>().sprite = fitnessEquipment[activeIndex_FitnessEquipment].image;
        // Equipment items also carry a local position, so switching equipment moves the sprite as
        // well as changing it.
        Fitness.Find("Equipment").localPosition = fitnessEquipment[activeIndex_FitnessEquipment].position;
        Fitness.Find("WeightsHolder/Weights").GetComponent<SpriteRenderer>().sprite = fitnessWeights[activeIndex_FitnessWeights].image;
        Fitness.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(fitnessWallPatterns[activeIndex_FitnessWallPatterns].tileX, fitnessWallPatterns[activeIndex_FitnessWallPatterns].tileY);
        Fitness.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = fitnessWallPatterns[activeIndex_FitnessWallPatterns].texture;

        Bedroom.Find("Lamp").GetComponent<SpriteRenderer>().sprite = bedroomLamps[activeIndex_BedroomLamps].image;
        Bedroom.Find("Shelf").GetComponent<SpriteRenderer>().sprite = bedroomShelves[activeIndex_BedroomShelves].image;
        // Uses sharedMaterial, so the texture change reaches every renderer that shares that
        // material, unlike the .material calls above, which work on a per-renderer instance.
        Bedroom.Find("BlanketAndPillow/Pillow").GetComponent<MeshRenderer>().sharedMaterial.mainTexture = bedroomBedSheets[activeIndex_BedroomBedSheets].texture;
        Bedroom.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(bedroomWallPatterns[activeIndex_BedroomWallPatterns].tileX, bedroomWallPatterns[activeIndex_BedroomWallPatterns].tileY);
        Bedroom.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = bedroomWallPatterns[activeIndex_BedroomWallPatterns].texture;

        // The skin texture goes in skin's _MainTex, while clothes use its _DecalTex slot below.
        skin.SetTexture("_MainTex", skinItems[activeIndex_WardrobeSkin].texture);
        eyes.sharedMaterial.SetTexture("_MainTex", eyesItems[activeIndex_WardrobeEyes].texture);
        // -1 means no clothes; in that case the decal and the blend shape weights are left as they
        // already are here.
        if (activeIndex_WardrobeClothes != -1)
        {
            skin.SetTexture("_DecalTex", clothesItems[activeIndex_WardrobeClothes].texture);
            // Each check looks for a substring of clothesType, so one item can switch on several
            // shapes. For example, "UpperLong_LowerLong_Shoes" sets upperLong, lowerLong and shoes
            // to 100 and the two short shapes to 0.
            if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("UpperShort"))
            {
                pet.SetBlendShapeWeight(upperShortBlendWeight, 100);
            }
            else
            {
                pet.SetBlendShapeWeight(upperShortBlendWeight, 0);
            }
            if(clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("UpperLong"))
            {
                pet.SetBlendShapeWeight(upperLongBlendWeight, 100);
            }
            else
            {
                pet.SetBlendShapeWeight(upperLongBlendWeight, 0);
            }
            if (clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("LowerShort"))
            {
                pet.SetBlendShapeWeight(lowerShortBlendWeight, 100);
            }
            else
            {
                pet.SetBlendShapeWeight(lowerShortBlendWeight, 0);
            }
            if (clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("LowerLong"))
            {
                pet.SetBlendShapeWeight(lowerLongBlendWeight, 100);
            }
            else
            {
                pet.SetBlendShapeWeight(lowerLongBlendWeight, 0);
            }
            if (clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("Shoes"))
            {
                pet.SetBlendShapeWeight(shoesBlendWeight, 100);
            }
            else
            {
                pet.SetBlendShapeWeight(shoesBlendWeight, 0);
            }
            // Flat is checked last, so it overrides the checks above and zeroes every shape,
            // leaving only the decal texture to show the clothes.
            if (clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("Flat"))
            {
                pet.SetBlendShapeWeight(upperShortBlendWeight, 0);
                pet.SetBlendShapeWeight(upperLongBlendWeight, 0);
                pet.SetBlendShapeWeight(lowerShortBlendWeight, 0);
                pet.SetBlendShapeWeight(lowerLongBlendWeight, 0);
                pet.SetBlendShapeWeight(shoesBlendWeight, 0);
            }
        }
        // Clears every head item's flag first, so only the one created below counts as present in
        // the scene. SetCategoryImageOnExit relies on this flag to choose between creating a head
        // object and finding one.
        for (int i = 0; i < headItems.Count; i++)
        {
            var item = headItems[i];
            item.instantiated = false;
            headItems[i] = item;
        }
        if (activeIndex_WardrobeHead != -1)
        {
            var item = headItems[activeIndex_WardrobeHead];
            item.instantiated = true;
            headItems[activeIndex_WardrobeHead] = item;
            // The clone is named after file so that head.Find can locate it later.
            tempHeadObject = Instantiate(headItems[activeIndex_WardrobeHead].prefabObject);
            tempHeadObject.transform.parent = head;
            tempHeadObject.transform.localRotation = Quaternion.identity;
            tempHeadObject.transform.localPosition = Vector3.zero;
            tempHeadObject.name = headItems[activeIndex_WardrobeHead].file;
            // earCovered takes the earCover value of the head item put on here.
            earCovered = headItems[activeIndex_WardrobeHead].earCover;
        }
        // Weights at index 0 are the set already in the scene, flagged instantiated at load, so
        // only another index swaps the mesh. In that case the current tempWeightMesh is hidden and
        // the chosen mesh is cloned under the gym weight.
        if (activeIndex_FitnessWeights != 0)
        {
            tempWeightMesh.SetActive(false);
            var itemW = fitnessWeights[activeIndex_FitnessWeights];
            itemW.instantiated = true;
            fitnessWeights[activeIndex_FitnessWeights] = itemW;
            tempWeightMesh = Instantiate(fitnessWeights[activeIndex_FitnessWeights].weightMesh);
            tempWeightMesh.transform.parent = Gestures.Instance.gymWeight.transform;
            tempWeightMesh.transform.localRotation = Quaternion.identity;
            tempWeightMesh.transform.localPosition = Vector3.zero;
            // Instantiate appends "(Clone)" to the name; cutting seven characters turns
            // "Kettlebell(Clone)" (17) back into "Kettlebell" (10).
            tempWeightMesh.name = tempWeightMesh.name.Substring(0, tempWeightMesh.name.Length - 7); //7 = (Clone)
        }
        // The same flag reset as for head items, done for parrots before the active one is
        // created.
        for (int i = 0; i < parrots.Count; i++)
        {
            var item = parrots[i];
            item.instantiated = false;
            parrots[i] = item;
        }
        // The active parrot is built twice: a preview under parrotSlot, hidden at the end, and a
        // copy under activeParrot, which is the one shown in play.
        if (activeIndex_Parrots != -1)
        {
            var item = parrots[activeIndex_Parrots];
            item.instantiated = true;
            parrots[activeIndex_Parrots] = item;
            tempParrotObject = Instantiate(parrots[activeIndex_Parrots].prefabObject);
            tempParrotObject.transform.parent = parrotSlot;
            tempParrotObject.transform.localRotation = Quaternion.identity;
            tempParrotObject.transform.localPosition = Vector3.zero;
            tempParrotObject.name = parrots[activeIndex_Parrots].file;
            // Destroy only takes effect at the end of the frame, so DetachChildren removes the old
            // parrot from activeParrot right away. Only the case of exactly one existing child is
            // handled.
            if (VariablesManager.Instance.activeParrot.transform.childCount == 1)
            {
                Destroy(VariablesManager.Instance.activeParrot.transform.GetChild(0).gameObject);
                VariablesManager.Instance.activeParrot.transform.DetachChildren();
            }
            // Copies the preview object, so the copy's name is the file name plus Unity's
            // "(Clone)" suffix.
            var tempParrotCopy = Instantiate(tempParrotObject);
            tempParrotCopy.transform.parent = VariablesManager.Instance.activeParrot.transform;
            tempParrotCopy.transform.localPosition = Vector3.zero;
            tempParrotCopy.transform.localScale = Vector3.one;
            // Relies on the parrot's body with its Animator being the first child, as ParrotItem
            // builds it.
            tempParrotCopy.transform.GetChild(0).GetComponent<Animator>().Play("ParrotIdleGame");

            tempParrotObject.SetActive(false);
        }
        else
        {
            // With no parrot chosen, the active parrot is hidden and its stand is moved to a fixed
            // far point rather than deactivated.
            VariablesManager.Instance.activeParrot.SetActive(false);
            VariablesManager.Instance.parrotStand.transform.position = new Vector3(100, 100, 100);
        }
    }

    /// <summary>
    /// Called when leaving a shop category. It puts the active item of shopItemCategory back on the
    /// scene objects, refreshes that room's unseen count and resets the category. Any category
    /// without a case here, Default included, only gets the reset.
    /// </summary>
    public void SetCategoryImageOnExit()
    {
        switch (shopItemCategory)
        {
            case RoomsAndWardrobe.Category.LivingRoom_Chairs:
                LivingRoom.Find("Chair").GetComponent<SpriteRenderer>().sprite = livingRoomChairs[activeIndex_LivingRoomChairs].image;
                SetNumberOfUnseenItems_LR();
                break;
            case RoomsAndWardrobe.Category.LivingRoom_Carpets:
                LivingRoom.Find("Carpet").GetComponent<SpriteRenderer>().sprite = livingRoomCarpets[activeIndex_LivingRoomCarpets].image;
                SetNumberOfUnseenItems_LR();
                break;
            case RoomsAndWardrobe.Category.LivingRoom_WallAccessories:
                LivingRoom.Find("WallAccessories").GetComponent<SpriteRenderer>().sprite = livingRoomWallAccessories[activeIndex_LivingRoomWallAccessories].image;
                SetNumberOfUnseenItems_LR();
                break;
            case RoomsAndWardrobe.Category.LivingRoom_TV:
                LivingRoom.Find("TV").GetComponent<SpriteRenderer>().sprite = livingRoomTV[activeIndex_LivingRoomTV].image;
                SetNumberOfUnseenItems_LR();
                break;
            case RoomsAndWardrobe.Category.LivingRoom_WallPatterns:
                LivingRoom.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(livingRoomWallPatterns[activeIndex_LivingRoomWallPatterns].tileX, livingRoomWallPatterns[activeIndex_LivingRoomWallPatterns].tileY);
                LivingRoom.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = livingRoomWallPatterns[activeIndex_LivingRoomWallPatterns].texture;
                SetNumberOfUnseenItems_LR();
                break;
            case RoomsAndWardrobe.Category.Kitchen_FoodTrays:
                Kitchen.Find("Tray").GetComponent<SpriteRenderer>().sprite = kitchenFoodTrays[activeIndex_KitchenFoodTrays].image;
                SetNumberOfUnseenItems_KI();
                break;
            case RoomsAndWardrobe.Category.Kitchen_Fridges:
                Kitchen.Find("Fridge").GetComponent<SpriteRenderer>().sprite = kitchenFridges[activeIndex_KitchenFridge].image;
                SetNumberOfUnseenItems_KI();
                break;
            case RoomsAndWardrobe.Category.Kitchen_TableCloth:
                Kitchen.Find("TableCloth/TableCloth").GetComponent<SkinnedMeshRenderer>().material.mainTexture = kitchenTableCloth[activeIndex_KitchenTableCloth].texture;
                SetNumberOfUnseenItems_KI();
                break;
            case RoomsAndWardrobe.Category.Kitchen_WallPatterns:
                Kitchen.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(kitchenWallPatterns[activeIndex_KitchenWallPatterns].tileX, kitchenWallPatterns[activeIndex_KitchenWallPatterns].tileY);
                Kitchen.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = kitchenWallPatterns[activeIndex_KitchenWallPatterns].texture;
                SetNumberOfUnseenItems_KI();
                break;
            case RoomsAndWardrobe.Category.Fitness_Equipment:
                Fitness.Find("Equipment").GetComponent<SpriteRenderer>().sprite = fitnessEquipment[activeIndex_FitnessEquipment].image;
                Fitness.Find("Equipment").localPosition = fitnessEquipment[activeIndex_FitnessEquipment].position;
                SetNumberOfUnseenItems_FI();
                break;
            case RoomsAndWardrobe.Category.Fitness_Weights:
                Fitness.Find("WeightsHolder/Weights").GetComponent<SpriteRenderer>().sprite = fitnessWeights[activeIndex_FitnessWeights].image;
                SetNumberOfUnseenItems_FI();
                break;
            case RoomsAndWardrobe.Category.Fitness_WallPatterns:
                Fitness.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(fitnessWallPatterns[activeIndex_FitnessWallPatterns].tileX, fitnessWallPatterns[activeIndex_FitnessWallPatterns].tileY);
                Fitness.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = fitnessWallPatterns[activeIndex_FitnessWallPatterns].texture;
                SetNumberOfUnseenItems_FI();
                break;
            case RoomsAndWardrobe.Category.Bedroom_Lamps:
                Bedroom.Find("Lamp").GetComponent<SpriteRenderer>().sprite = bedroomLamps[activeIndex_BedroomLamps].image;
                SetNumberOfUnseenItems_BE();
                break;
            case RoomsAndWardrobe.Category.Bedroom_Shelves:
                Bedroom.Find("Shelf").GetComponent<SpriteRenderer>().sprite = bedroomShelves[activeIndex_BedroomShelves].image;
                SetNumberOfUnseenItems_BE();
                break;
            case RoomsAndWardrobe.Category.Bedroom_BedSheets:
                Bedroom.Find("BlanketAndPillow/Pillow").GetComponent<MeshRenderer>().sharedMaterial.mainTexture = bedroomBedSheets[activeIndex_BedroomBedSheets].texture;
                SetNumberOfUnseenItems_BE();
                break;
            case RoomsAndWardrobe.Category.Bedroom_WallPatterns:
                Bedroom.Find("Wall").GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(bedroomWallPatterns[activeIndex_BedroomWallPatterns].tileX, bedroomWallPatterns[activeIndex_BedroomWallPatterns].tileY);
                Bedroom.Find("Wall").GetComponent<MeshRenderer>().material.mainTexture = bedroomWallPatterns[activeIndex_BedroomWallPatterns].texture;
                SetNumberOfUnseenItems_BE();
                break;
            case RoomsAndWardrobe.Category.Wardrobe_Skin:
                skin.SetTexture("_MainTex", skinItems[activeIndex_WardrobeSkin].texture);
                SetNumberOfUnseenItems_WA();
                break;
            case RoomsAndWardrobe.Category.Wardrobe_Eyes:
                eyes.sharedMaterial.SetTexture("_MainTex", eyesItems[activeIndex_WardrobeEyes].texture);
                SetNumberOfUnseenItems_WA();
                break;
            case RoomsAndWardrobe.Category.Wardrobe_Clothes:
                // Uses the same shape rules as SetInitialItems, but for -1 the else branch below
                // clears the decal and zeroes all five shapes.
                if (activeIndex_WardrobeClothes != -1)
                {
                    skin.SetTexture("_DecalTex", clothesItems[activeIndex_WardrobeClothes].texture);
                    if (clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("UpperShort"))
                    {
                        pet.SetBlendShapeWeight(upperShortBlendWeight, 100);
                    }
                    else
                    {
                        pet.SetBlendShapeWeight(upperShortBlendWeight, 0);
                    }
                    if (clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("UpperLong"))
                    {
                        pet.SetBlendShapeWeight(upperLongBlendWeight, 100);
                    }
                    else
                    {
                        pet.SetBlendShapeWeight(upperLongBlendWeight, 0);
                    }
                    if (clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("LowerShort"))
                    {
                        pet.SetBlendShapeWeight(lowerShortBlendWeight, 100);
                    }
                    else
                    {
                        pet.SetBlendShapeWeight(lowerShortBlendWeight, 0);
                    }
                    if (clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("LowerLong"))
                    {
                        pet.SetBlendShapeWeight(lowerLongBlendWeight, 100);
                    }
                    else
                    {
                        pet.SetBlendShapeWeight(lowerLongBlendWeight, 0);
                    }
                    if (clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("Shoes"))
                    {
                        pet.SetBlendShapeWeight(shoesBlendWeight, 100);
                    }
                    else
                    {
                        pet.SetBlendShapeWeight(shoesBlendWeight, 0);
                    }
                    if (clothesItems[activeIndex_WardrobeClothes].clothesType.Contains("Flat"))
                    {
                        pet.SetBlendShapeWeight(upperShortBlendWeight, 0);
                        pet.SetBlendShapeWeight(upperLongBlendWeight, 0);
                        pet.SetBlendShapeWeight(lowerShortBlendWeight, 0);
                        pet.SetBlendShapeWeight(lowerLongBlendWeight, 0);
                        pet.SetBlendShapeWeight(shoesBlendWeight, 0);
                    }
                }
                else
                {
                    skin.SetTexture("_DecalTex", null);
                    pet.SetBlendShapeWeight(upperShortBlendWeight, 0);
                    pet.SetBlendShapeWeight(upperLongBlendWeight, 0);
                    pet.SetBlendShapeWeight(lowerShortBlendWeight, 0);
                    pet.SetBlendShapeWeight(lowerLongBlendWeight, 0);
                    pet.SetBlendShapeWeight(shoesBlendWeight, 0);
                }
                SetNumberOfUnseenItems_WA();
                break;
            case RoomsAndWardrobe.Category.Wardrobe_Head:
                // The previewed head object is hidden first; with -1 nothing is shown again, which
                // leaves the head bare.
                if (tempHeadObject != null) { tempHeadObject.SetActive(false); }
                if (activeIndex_WardrobeHead != -1)
                {
                    // Creates the head object only on first use and reuses the named child of head
                    // afterwards, the same scheme as the parrot preview.
                    if (!headItems[activeIndex_WardrobeHead].instantiated)
                    {
                        var item = headItems[activeIndex_WardrobeHead];
                        item.instantiated = true;
                        headItems[activeIndex_WardrobeHead] = item;
                        tempHeadObject = Instantiate(headItems[activeIndex_WardrobeHead].prefabObject);
                        tempHeadObject.transform.parent = head;
                        tempHeadObject.transform.localRotation = Quaternion.identity;
                        tempHeadObject.transform.localPosition = Vector3.zero;
                        tempHeadObject.name = headItems[activeIndex_WardrobeHead].file;
                    }
                    else
                    {
                        tempHeadObject = head.Find(headItems[activeIndex_WardrobeHead].file).gameObject;
                        tempHeadObject.SetActive(true);
                    }
                }
                SetNumberOfUnseenItems_WA();
                break;
        }

        // Resetting to Default means a repeated call applies nothing but this reset.
        shopItemCategory = RoomsAndWardrobe.Category.Default;
    }

}
