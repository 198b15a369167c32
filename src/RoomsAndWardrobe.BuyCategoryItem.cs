/*
 * Handles the shop's buy-or-select button for the category in shopItemCategory, acting on the item
 * at tempIndex. BuyCategoryItem reads that item's level, price and owned flag from the matching
 * list. It then does one of these: opens a locked-item popup, charges money and grants experience,
 * switches to the item, or takes off the active clothes or head item. Each purchase, and each
 * switch to another owned item, goes through ChangePurchasedValueAndSetPlayerPrefs, which updates
 * the list entry and the category's active index and writes both to PlayerPrefs. The
 * buyingLockedItem flag carries state between two calls so that the second call can buy above the
 * player's level for an extra fee.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour {

	/// <summary>
	/// When setPurchasedvalue is true, marks the item at tempIndex in the given category as owned;
	/// for each listed category it then makes tempIndex the active index and saves it. Ownership is
	/// recorded by appending a tag and the index to one string per room. For example, buying chair
	/// 3 turns an empty LivingRoomItems into "_CH#3", and buying chair 5 afterwards gives
	/// "_CH#3_CH#5". A second call with true for the same index appends the same tag again. With
	/// false only the active index moves, which is how an owned item is re-selected.
	/// </summary>
	private void ChangePurchasedValueAndSetPlayerPrefs(Category category, bool setPurchasedvalue)
	{
		// RoomItem locals serve the room categories and WardrobeItem locals serve the four
		// wardrobe categories; both go through the same copy, change and store-back steps.
		RoomsAndWardrobeInit.RoomItem itemToSet;
		RoomsAndWardrobeInit.WardrobeItem itemToSetW;

		switch (category)
		{
			case Category.LivingRoom_Chairs:
				if (setPurchasedvalue)
				{
					// The entry is copied into a local, its seen and purchased fields are set, and
					// it is stored back at tempIndex so the list holds the change; each case below
					// repeats these steps.
					itemToSet = livingRoomChairs [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					livingRoomChairs [tempIndex] = itemToSet;

					// Living room tags are CH, CA, WA, TV and WP, all in LivingRoomItems. The
					// string only grows here, and the tag is what tells apart categories that
					// share one key.
					PlayerPrefs.SetString ("LivingRoomItems", PlayerPrefs.GetString ("LivingRoomItems") + "_CH#" + tempIndex.ToString ());
				}
				// Runs whether or not the item was just bought. Active-index keys join AI_, a room
				// code (LR, KI, FI, BE, WA) and the item tag, e.g. AI_LRCH. Save writes
				// PlayerPrefs to disk at once.
				activeIndex_LivingRoomChairs = tempIndex;
				PlayerPrefs.SetInt ("AI_LRCH", activeIndex_LivingRoomChairs);
				PlayerPrefs.Save ();
			break;
			case Category.LivingRoom_Carpets:
				if (setPurchasedvalue)
				{
					itemToSet = livingRoomCarpets [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					livingRoomCarpets [tempIndex] = itemToSet;

					PlayerPrefs.SetString ("LivingRoomItems", PlayerPrefs.GetString ("LivingRoomItems") + "_CA#" + tempIndex.ToString ());
				}
				activeIndex_LivingRoomCarpets = tempIndex;
				PlayerPrefs.SetInt ("AI_LRCA", activeIndex_LivingRoomCarpets);
				PlayerPrefs.Save ();
			break;
			case Category.LivingRoom_WallAccessories:
				if (setPurchasedvalue)
				{
					itemToSet = livingRoomWallAccessories [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					livingRoomWallAccessories [tempIndex] = itemToSet;

					PlayerPrefs.SetString ("LivingRoomItems", PlayerPrefs.GetString ("LivingRoomItems") + "_WA#" + tempIndex.ToString ());
				}
				activeIndex_LivingRoomWallAccessories = tempIndex;
				PlayerPrefs.SetInt ("AI_LRWA", activeIndex_LivingRoomWallAccessories);
				PlayerPrefs.Save ();
			break;
			case Category.LivingRoom_TV:
				if (setPurchasedvalue)
				{
					itemToSet = livingRoomTV [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					livingRoomTV [tempIndex] = itemToSet;

					PlayerPrefs.SetString ("LivingRoomItems", PlayerPrefs.GetString ("LivingRoomItems") + "_TV#" + tempIndex.ToString ());
				}
				activeIndex_LivingRoomTV = tempIndex;
				PlayerPrefs.SetInt ("AI_LRTV", activeIndex_LivingRoomTV);
				PlayerPrefs.Save ();
			break;
			case Category.LivingRoom_WallPatterns:
				if (setPurchasedvalue)
				{
					itemToSet = livingRoomWallPatterns [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					livingRoomWallPatterns [tempIndex] = itemToSet;

					// The WP tag is reused by every room's wall patterns; they stay apart only
					// because each room appends to its own key.
					PlayerPrefs.SetString ("LivingRoomItems", PlayerPrefs.GetString ("LivingRoomItems") + "_WP#" + tempIndex.ToString ());
				}
				activeIndex_LivingRoomWallPatterns = tempIndex;
				PlayerPrefs.SetInt ("AI_LRWP", activeIndex_LivingRoomWallPatterns);
				PlayerPrefs.Save ();
			break;
			case Category.Kitchen_FoodTrays:
				if (setPurchasedvalue)
				{
					itemToSet = kitchenFoodTrays [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					kitchenFoodTrays [tempIndex] = itemToSet;

					// Kitchen tags are FT, FR, TC and WP, in KitchenItems.
					PlayerPrefs.SetString ("KitchenItems", PlayerPrefs.GetString ("KitchenItems") + "_FT#" + tempIndex.ToString ());
				}
				activeIndex_KitchenFoodTrays = tempIndex;
				PlayerPrefs.SetInt ("AI_KIFT", activeIndex_KitchenFoodTrays);
				PlayerPrefs.Save ();
			break;
			case Category.Kitchen_Fridges:
				if (setPurchasedvalue)
				{
					itemToSet = kitchenFridges [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					kitchenFridges [tempIndex] = itemToSet;

					PlayerPrefs.SetString ("KitchenItems", PlayerPrefs.GetString ("KitchenItems") + "_FR#" + tempIndex.ToString ());
				}
				activeIndex_KitchenFridge = tempIndex;
				PlayerPrefs.SetInt ("AI_KIFR", activeIndex_KitchenFridge);
				PlayerPrefs.Save ();
			break;
			case Category.Kitchen_TableCloth:
				if (setPurchasedvalue)
				{
					itemToSet = kitchenTableCloth [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					kitchenTableCloth [tempIndex] = itemToSet;

					PlayerPrefs.SetString ("KitchenItems", PlayerPrefs.GetString ("KitchenItems") + "_TC#" + tempIndex.ToString ());
				}
				activeIndex_KitchenTableCloth = tempIndex;
				PlayerPrefs.SetInt ("AI_KITC", activeIndex_KitchenTableCloth);
				PlayerPrefs.Save ();
			break;
			case Category.Kitchen_WallPatterns:
				if (setPurchasedvalue)
				{
					itemToSet = kitchenWallPatterns [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					kitchenWallPatterns [tempIndex] = itemToSet;

					PlayerPrefs.SetString ("KitchenItems", PlayerPrefs.GetString ("KitchenItems") + "_WP#" + tempIndex.ToString ());
				}
				activeIndex_KitchenWallPatterns = tempIndex;
				PlayerPrefs.SetInt ("AI_KIWP", activeIndex_KitchenWallPatterns);
				PlayerPrefs.Save ();
			break;
			case Category.Fitness_Equipment:
				if (setPurchasedvalue)
				{
					itemToSet = fitnessEquipment [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					fitnessEquipment [tempIndex] = itemToSet;

					// Fitness tags are EQ, WE and WP, in FitnessItems.
					PlayerPrefs.SetString ("FitnessItems", PlayerPrefs.GetString ("FitnessItems") + "_EQ#" + tempIndex.ToString ());
				}
				activeIndex_FitnessEquipment = tempIndex;
				PlayerPrefs.SetInt ("AI_FIEQ", activeIndex_FitnessEquipment);
				PlayerPrefs.Save ();
			break;
			case Category.Fitness_Weights:
				if (setPurchasedvalue)
				{
					itemToSet = fitnessWeights [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					fitnessWeights [tempIndex] = itemToSet;

					PlayerPrefs.SetString ("FitnessItems", PlayerPrefs.GetString ("FitnessItems") + "_WE#" + tempIndex.ToString ());
				}
				activeIndex_FitnessWeights = tempIndex;
				PlayerPrefs.SetInt ("AI_FIWE", activeIndex_FitnessWeights);
				PlayerPrefs.Save ();
				
				// Besides the sprite, weights also swap a 3D mesh under
				// Gestures.Instance.gymWeight. For an index whose mesh was created before, the
				// current tempWeightMesh is hidden and the existing mesh is found by name and
				// shown, so a created mesh is reused rather than built again.
				if (fitnessWeights[activeIndex_FitnessWeights].instantiated)
				{
					tempWeightMesh.SetActive (false);
					// Find works because the copy was renamed to the prefab's name when it was
					// created below.
					tempWeightMesh = Gestures.Instance.gymWeight.transform.Find (fitnessWeights [activeIndex_FitnessWeights].weightMesh.name).gameObject;				
					tempWeightMesh.SetActive (true);
				}	
				else if (activeIndex_FitnessWeights != 0)
				{
					// Reached for an index other than 0 that is not yet instantiated; an index 0
					// in that state leaves the current mesh shown. The current mesh is hidden, not
					// destroyed, so it can be found and shown again later.
					tempWeightMesh.SetActive (false);
					itemToSet = fitnessWeights [activeIndex_FitnessWeights];
					// Setting instantiated before the copy exists makes the next selection of this
					// index take the Find path instead of creating a second copy.
					itemToSet.instantiated = true;
					fitnessWeights [activeIndex_FitnessWeights] = itemToSet;
					
					tempWeightMesh = Instantiate (fitnessWeights[activeIndex_FitnessWeights].weightMesh) as GameObject;
					// Setting transform.parent keeps the world pose, so local rotation and
					// position are reset afterwards to put the copy exactly on the gymWeight
					// anchor.
					tempWeightMesh.transform.parent = Gestures.Instance.gymWeight.transform;
					tempWeightMesh.transform.localRotation = Quaternion.identity;
					tempWeightMesh.transform.localPosition = Vector3.zero;
					// Unity names an instantiated copy after its source with the 7-character
					// suffix (Clone) appended. Cutting those characters gives back the prefab's
					// name, which the Find above looks for; for example, Bar(Clone) becomes Bar.
					tempWeightMesh.name = tempWeightMesh.name.Substring (0, tempWeightMesh.name.Length - 7);
				}
			break;
			case Category.Fitness_WallPatterns:
				if (setPurchasedvalue)
				{
					itemToSet = fitnessWallPatterns [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					fitnessWallPatterns [tempIndex] = itemToSet;

					PlayerPrefs.SetString ("FitnessItems", PlayerPrefs.GetString ("FitnessItems") + "_WP#" + tempIndex.ToString ());
				}
				activeIndex_FitnessWallPatterns = tempIndex;
				PlayerPrefs.SetInt ("AI_FIWP", activeIndex_FitnessWallPatterns);
				PlayerPrefs.Save ();
			break;
			case Category.Bedroom_Lamps:
				if (setPurchasedvalue)
				{
					itemToSet = bedroomLamps [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					bedroomLamps [tempIndex] = itemToSet;

					// Bedroom tags are LA, SH, BS and WP, in BedroomItems.
					PlayerPrefs.SetString ("BedroomItems", PlayerPrefs.GetString ("BedroomItems") + "_LA#" + tempIndex.ToString ());
				}
				activeIndex_BedroomLamps = tempIndex;
				PlayerPrefs.SetInt ("AI_BELA", activeIndex_BedroomLamps);
				PlayerPrefs.Save ();
			break;
			case Category.Bedroom_Shelves:
				if (setPurchasedvalue)
				{
					itemToSet = bedroomShelves [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					bedroomShelves [tempIndex] = itemToSet;

					PlayerPrefs.SetString ("BedroomItems", PlayerPrefs.GetString ("BedroomItems") + "_SH#" + tempIndex.ToString ());
				}
				activeIndex_BedroomShelves = tempIndex;
				PlayerPrefs.SetInt ("AI_BESH", activeIndex_BedroomShelves);
				PlayerPrefs.Save ();
			break;
			case Category.Bedroom_BedSheets:
				if (setPurchasedvalue)
				{
					itemToSet = bedroomBedSheets [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					bedroomBedSheets [tempIndex] = itemToSet;

					PlayerPrefs.SetString ("BedroomItems", PlayerPrefs.GetString ("BedroomItems") + "_BS#" + tempIndex.ToString ());
				}
				activeIndex_BedroomBedSheets = tempIndex;
				PlayerPrefs.SetInt ("AI_BEBS", activeIndex_BedroomBedSheets);
				PlayerPrefs.Save ();
			break;
			case Category.Bedroom_WallPatterns:
				if (setPurchasedvalue)
				{
					itemToSet = bedroomWallPatterns [tempIndex];
					itemToSet.seen = 1;
					itemToSet.purchased = true;
					bedroomWallPatterns [tempIndex] = itemToSet;

					PlayerPrefs.SetString ("BedroomItems", PlayerPrefs.GetString ("BedroomItems") + "_WP#" + tempIndex.ToString ());
				}
				activeIndex_BedroomWallPatterns = tempIndex;
				PlayerPrefs.SetInt ("AI_BEWP", activeIndex_BedroomWallPatterns);
				PlayerPrefs.Save ();
			break;
			case Category.Wardrobe_Skin:
				if (setPurchasedvalue)
				{
					// Wardrobe entries come from skinItems, eyesItems, clothesItems and headItems;
					// the steps match the room cases.
					itemToSetW = skinItems [tempIndex];
					itemToSetW.seen = 1;
					itemToSetW.purchased = true;
					skinItems [tempIndex] = itemToSetW;

					// Wardrobe tags are SK, EY, CL and HE, in WardrobeItems.
					PlayerPrefs.SetString ("WardrobeItems", PlayerPrefs.GetString ("WardrobeItems") + "_SK#" + tempIndex.ToString ());
				}
				activeIndex_WardrobeSkin = tempIndex;
				PlayerPrefs.SetInt ("AI_WASK", activeIndex_WardrobeSkin);
				PlayerPrefs.Save ();
			break;
			case Category.Wardrobe_Eyes:
				if (setPurchasedvalue)
				{
					itemToSetW = eyesItems [tempIndex];
					itemToSetW.seen = 1;
					itemToSetW.purchased = true;
					eyesItems [tempIndex] = itemToSetW;

					PlayerPrefs.SetString ("WardrobeItems", PlayerPrefs.GetString ("WardrobeItems") + "_EY#" + tempIndex.ToString ());
				}
				activeIndex_WardrobeEyes = tempIndex;
				PlayerPrefs.SetInt ("AI_WAEY", activeIndex_WardrobeEyes);
				PlayerPrefs.Save ();
			break;
			case Category.Wardrobe_Clothes:
				if (setPurchasedvalue)
				{
					itemToSetW = clothesItems [tempIndex];
					itemToSetW.seen = 1;
					itemToSetW.purchased = true;
					clothesItems [tempIndex] = itemToSetW;

					PlayerPrefs.SetString ("WardrobeItems", PlayerPrefs.GetString ("WardrobeItems") + "_CL#" + tempIndex.ToString ());
				}
				activeIndex_WardrobeClothes = tempIndex;
				PlayerPrefs.SetInt ("AI_WACL", activeIndex_WardrobeClothes);
				PlayerPrefs.Save ();
			break;
			case Category.Wardrobe_Head:
				if (setPurchasedvalue)
				{
					itemToSetW = headItems [tempIndex];
					itemToSetW.seen = 1;
					itemToSetW.purchased = true;
					headItems [tempIndex] = itemToSetW;

					PlayerPrefs.SetString ("WardrobeItems", PlayerPrefs.GetString ("WardrobeItems") + "_HE#" + tempIndex.ToString ());
				}
				activeIndex_WardrobeHead = tempIndex;
				// earCovered takes the chosen head item's earCover flag; BuyCategoryItem sets it
				// back to false when the head item is taken off.
				earCovered = headItems[activeIndex_WardrobeHead].earCover;
				PlayerPrefs.SetInt ("AI_WAHE", activeIndex_WardrobeHead);
				PlayerPrefs.Save ();
			break;
		}
	}

	/// <summary>
	/// Runs the buy button for the item at tempIndex in shopItemCategory. If the item is not owned
	/// and is above the player's level with no locked purchase pending, it opens the locked popup.
	/// If it is not owned and affordable, it buys and selects it; if not owned and unaffordable, it
	/// opens the coin offer. If the item is owned but inactive, it selects it. If it is owned and
	/// active, clothes and head are taken off and other categories do nothing.
	/// </summary>
	public void BuyCategoryItem()
	{
		// These defaults stand if shopItemCategory matches no case: not owned, level 0 and price 0
		// send the call down the purchase path, where ChangePurchasedValueAndSetPlayerPrefs then
		// changes nothing.
		int tempActiveIndex = 0;
		int requiredLevel = 0;
		int price = 0;
		bool purchased = false;

		// This switch only reads the item at tempIndex, which must be in range for the category's
		// list. It also sets boughtItemForAnalytics to a label; wardrobe labels drop the Wardrobe_
		// prefix, e.g. Skin.
		switch (shopItemCategory)
		{
			case Category.LivingRoom_Chairs:
				tempActiveIndex = activeIndex_LivingRoomChairs;
				requiredLevel = livingRoomChairs [tempIndex].requiredLevel;
				price = livingRoomChairs [tempIndex].price;
				purchased = livingRoomChairs [tempIndex].purchased;
				boughtItemForAnalytics = "LivingRoom_Chairs";
				break;
			case Category.LivingRoom_Carpets:
				tempActiveIndex = activeIndex_LivingRoomCarpets;
				requiredLevel = livingRoomCarpets [tempIndex].requiredLevel;
				price = livingRoomCarpets [tempIndex].price;
				purchased = livingRoomCarpets [tempIndex].purchased;
				boughtItemForAnalytics = "LivingRoom_Carpets";
				break;
			case Category.LivingRoom_WallAccessories:
				tempActiveIndex = activeIndex_LivingRoomWallAccessories;
				requiredLevel = livingRoomWallAccessories [tempIndex].requiredLevel;
				price = livingRoomWallAccessories [tempIndex].price;
				purchased = livingRoomWallAccessories [tempIndex].purchased;
				boughtItemForAnalytics = "LivingRoom_WallAccessories";
				break;
			case Category.LivingRoom_TV:
				tempActiveIndex = activeIndex_LivingRoomTV;
				requiredLevel = livingRoomTV [tempIndex].requiredLevel;
				price = livingRoomTV [tempIndex].price;
				purchased = livingRoomTV [tempIndex].purchased;
				boughtItemForAnalytics = "LivingRoom_TV";
				break;
			case Category.LivingRoom_WallPatterns:
				tempActiveIndex = activeIndex_LivingRoomWallPatterns;
				requiredLevel = livingRoomWallPatterns [tempIndex].requiredLevel;
				price = livingRoomWallPatterns [tempIndex].price;
				purchased = livingRoomWallPatterns [tempIndex].purchased;
				boughtItemForAnalytics = "LivingRoom_WallPatterns";
				break;
			case Category.Kitchen_FoodTrays:
				tempActiveIndex = activeIndex_KitchenFoodTrays;
				requiredLevel = kitchenFoodTrays [tempIndex].requiredLevel;
				price = kitchenFoodTrays [tempIndex].price;
				purchased = kitchenFoodTrays [tempIndex].purchased;
				boughtItemForAnalytics = "Kitchen_FoodTrays";
				break;
			case Category.Kitchen_Fridges:
				tempActiveIndex = activeIndex_KitchenFridge;
				requiredLevel = kitchenFridges [tempIndex].requiredLevel;
				price = kitchenFridges [tempIndex].price;
				purchased = kitchenFridges [tempIndex].purchased;
				boughtItemForAnalytics = "Kitchen_Fridges";
				break;
			case Category.Kitchen_TableCloth:
				tempActiveIndex = activeIndex_KitchenTableCloth;
				requiredLevel = kitchenTableCloth [tempIndex].requiredLevel;
				price = kitchenTableCloth [tempIndex].price;
				purchased = kitchenTableCloth [tempIndex].purchased;
				boughtItemForAnalytics = "Kitchen_TableCloth";
				break;
			case Category.Kitchen_WallPatterns:
				tempActiveIndex = activeIndex_KitchenWallPatterns;
				requiredLevel = kitchenWallPatterns [tempIndex].requiredLevel;
				price = kitchenWallPatterns [tempIndex].price;
				purchased = kitchenWallPatterns [tempIndex].purchased;
				boughtItemForAnalytics = "Kitchen_WallPatterns";
				break;
			case Category.Fitness_Equipment:
				tempActiveIndex = activeIndex_FitnessEquipment;
				requiredLevel = fitnessEquipment [tempIndex].requiredLevel;
				price = fitnessEquipment [tempIndex].price;
				purchased = fitnessEquipment [tempIndex].purchased;
				boughtItemForAnalytics = "Fitness_Equipment";
				break;
			case Category.Fitness_Weights:
				tempActiveIndex = activeIndex_FitnessWeights;
				requiredLevel = fitnessWeights [tempIndex].requiredLevel;
				price = fitnessWeights [tempIndex].price;
				purchased = fitnessWeights [tempIndex].purchased;
				boughtItemForAnalytics = "Fitness_Weights";
				break;
			case Category.Fitness_WallPatterns:
				tempActiveIndex = activeIndex_FitnessWallPatterns;
				requiredLevel = fitnessWallPatterns [tempIndex].requiredLevel;
				price = fitnessWallPatterns [tempIndex].price;
				purchased = fitnessWallPatterns [tempIndex].purchased;
				boughtItemForAnalytics = "Fitness_WallPatterns";
				break;
			case Category.Bedroom_Lamps:
				tempActiveIndex = activeIndex_BedroomLamps;
				requiredLevel = bedroomLamps [tempIndex].requiredLevel;
				price = bedroomLamps [tempIndex].price;
				purchased = bedroomLamps [tempIndex].purchased;
				boughtItemForAnalytics = "Bedroom_Lamps";
				break;
			case Category.Bedroom_Shelves:
				tempActiveIndex = activeIndex_BedroomShelves;
				requiredLevel = bedroomShelves [tempIndex].requiredLevel;
				price = bedroomShelves [tempIndex].price;
				purchased = bedroomShelves [tempIndex].purchased;
				boughtItemForAnalytics = "Bedroom_Shelves";
				break;
			case Category.Bedroom_BedSheets:
				tempActiveIndex = activeIndex_BedroomBedSheets;
				requiredLevel = bedroomBedSheets [tempIndex].requiredLevel;
				price = bedroomBedSheets [tempIndex].price;
				purchased = bedroomBedSheets [tempIndex].purchased;
				boughtItemForAnalytics = "Bedroom_BedSheets";
				break;
			case Category.Bedroom_WallPatterns:
				tempActiveIndex = activeIndex_BedroomWallPatterns;
				requiredLevel = bedroomWallPatterns [tempIndex].requiredLevel;
				price = bedroomWallPatterns [tempIndex].price;
				purchased = bedroomWallPatterns [tempIndex].purchased;
				boughtItemForAnalytics = "Bedroom_WallPatterns";
				break;
			case Category.Wardrobe_Skin:
				tempActiveIndex = activeIndex_WardrobeSkin;
				requiredLevel = skinItems [tempIndex].requiredLevel;
				price = skinItems [tempIndex].price;
				purchased = skinItems [tempIndex].purchased;
				boughtItemForAnalytics = "Skin";
			break;
			case Category.Wardrobe_Eyes:
				tempActiveIndex = activeIndex_WardrobeEyes;
				requiredLevel = eyesItems [tempIndex].requiredLevel;
				price = eyesItems [tempIndex].price;
				purchased = eyesItems [tempIndex].purchased;
				boughtItemForAnalytics = "Eyes";
			break;
			case Category.Wardrobe_Clothes:
				tempActiveIndex = activeIndex_WardrobeClothes;
				requiredLevel = clothesItems [tempIndex].requiredLevel;
				price = clothesItems [tempIndex].price;
				purchased = clothesItems [tempIndex].purchased;
				boughtItemForAnalytics = "Clothes";
			break;
			case Category.Wardrobe_Head:
				tempActiveIndex = activeIndex_WardrobeHead;
				requiredLevel = headItems [tempIndex].requiredLevel;
				price = headItems [tempIndex].price;
				purchased = headItems [tempIndex].purchased;
				boughtItemForAnalytics = "Head";
			break;
		}

		if (!purchased)
		{
			// The level gate applies only while buyingLockedItem is false. For example, with
			// required level 12, player level 9 and price 300, the popup shows 12 and a price of
			// 300 plus additionalFeeForLockedItem, the flag is set and the method returns. A
			// second call with the flag set skips this gate and buys at the higher price.
			if (requiredLevel > VariablesManager.level && !buyingLockedItem)
			{
				// The popup becomes the current escape-button location, and the old location is
				// kept in previousLocationForEscapeButton.
				VariablesManager.Instance.previousLocationForEscapeButton = VariablesManager.Instance.currentLocationForEscapeButton;
				VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.LockedItemPopup;

				activeRoomInterface.Find ("BuyLockedItemPopup/AnimationHolder/Body/ContentHolder/TextBG/Level").GetComponent<Text> ().text = requiredLevel.ToString ();
				activeRoomInterface.Find ("BuyLockedItemPopup/AnimationHolder/Body/ButtonsHolder/ButtonBuy/Price").GetComponent<Text> ().text = (price + VariablesManager.additionalFeeForLockedItem).ToString ();
				
				activeRoomInterface.Find ("BuyLockedItemPopup").gameObject.SetActive (true);
				// Nothing is bought or saved on this path; only the popup and the flag change.
				buyingLockedItem = true;
				return;
			}

			// With a fee of 50, a 300 item costs 350 while buyingLockedItem is set and 300
			// otherwise.
			int finalPrice = (buyingLockedItem) ? price + VariablesManager.additionalFeeForLockedItem : price;
			// Equal money is enough: 350 coins buy a 350 item.
			if (VariablesManager.money >= finalPrice)
			{
				// The button switches to the selection look at once, since the item is now owned
				// and becomes active.
				activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy").gameObject.SetActive (false);
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection").gameObject.SetActive (true);
				activeRoomInterface.Find ("ButtonBuy/BgImageLocked").gameObject.SetActive (false);

				// Records the item as owned and active and saves, before any money is taken.
				ChangePurchasedValueAndSetPlayerPrefs (shopItemCategory, true);
				
				// ON marks the just-bought item as the active one.
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection/OFF").GetComponent<Image> ().enabled = false;
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection/ON").GetComponent<Image> ().enabled = true;

				if (buyingLockedItem)
				{
					// Closes the popup opened by the level gate once the locked purchase has gone
					// through.
					CloseLockedItemPopup ();
				}
				
				// Charges the same finalPrice that was checked, fee included.
				VariablesManager.Instance.UpdateMoney (-finalPrice);

				// The experience rate per level grows by 10 for each band of 10 levels: 20 up to
				// level 10, 30 up to 20, and so on to 80 up to 70, then 90 above that. Every
				// branch below overwrites this starting 20.
				int tempExperience = 20;
				if (VariablesManager.level <= 10)
				{
					tempExperience = 20;
				}
				else if (VariablesManager.level <= 20)
				{
					tempExperience = 30;
				}
				else if (VariablesManager.level <= 30)
				{
					tempExperience = 40;
				}
				else if (VariablesManager.level <= 40)
				{
					tempExperience = 50;
				}
				else if (VariablesManager.level <= 50)
				{
					tempExperience = 60;
				}
				else if (VariablesManager.level <= 60)
				{
					tempExperience = 70;
				}
				else if (VariablesManager.level <= 70)
				{
					tempExperience = 80;
				}
				else
				{
					tempExperience = 90;
				}
				// The total is the level times the band rate plus a tenth of the base price,
				// truncated; the locked fee adds nothing. For example, level 15 and price 250 give
				// 15 * 30 + 25 = 475.
				int amountExperience = (VariablesManager.level * tempExperience) + (int)(0.1f * price);
				VariablesManager.Instance.UpdateExp (amountExperience);
				
				// The sound and the pet's Dressing animation play for every category bought, room
				// items included.
				SoundManager.Instance.Play_DrinkPotion ();
				
				Gestures.Instance.animator.Play ("Dressing");
				

			}
			else
			{
				// With too little money nothing is bought and the coin offer opens.
				// buyingLockedItem is not cleared on this path, so the next press still skips the
				// level gate and charges the fee.
				VariablesManager.Instance.OpenGetCoins ();
			}
		}
		else
		{
			// If the item is owned but not active, switch to it without charging.
			if (tempActiveIndex != tempIndex)
			{
				SoundManager.Instance.Play_SwitchOnOff ();

				// false leaves the owned record alone; only the active index moves and is saved.
				ChangePurchasedValueAndSetPlayerPrefs (shopItemCategory, false);

				activeRoomInterface.Find ("ButtonBuy/BgImageSelection/OFF").GetComponent<Image> ().enabled = false;
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection/ON").GetComponent<Image> ().enabled = true;
				
				// Clothes are reapplied from the stored active item. Its texture goes into
				// _DecalTex on the skin material, and each of five blend shapes is set to 100 if
				// clothesType contains its keyword, else 0. For example, a type containing
				// UpperShort and Shoes raises just those two.
				if (shopItemCategory == Category.Wardrobe_Clothes)
				{
					skin.SetTexture ("_DecalTex", clothesItems[activeIndex_WardrobeClothes].texture);

					if (clothesItems [activeIndex_WardrobeClothes].clothesType.Contains("UpperShort"))
					{
						pet.SetBlendShapeWeight (upperShortBlendWeight, 100.0f);
					}
					else
					{
						pet.SetBlendShapeWeight (upperShortBlendWeight, 0.0f);
					}

					if (clothesItems [activeIndex_WardrobeClothes].clothesType.Contains("UpperLong"))
					{
						pet.SetBlendShapeWeight (upperLongBlendWeight, 100.0f);
					}
					else
					{
						pet.SetBlendShapeWeight (upperLongBlendWeight, 0.0f);
					}

					if (clothesItems [activeIndex_WardrobeClothes].clothesType.Contains("LowerShort"))
					{
						pet.SetBlendShapeWeight (lowerShortBlendWeight, 100.0f);
					}
					else
					{
						pet.SetBlendShapeWeight (lowerShortBlendWeight, 0.0f);
					}

					if (clothesItems [activeIndex_WardrobeClothes].clothesType.Contains("LowerLong"))
					{
						pet.SetBlendShapeWeight (lowerLongBlendWeight, 100.0f);
					}
					else
					{
						pet.SetBlendShapeWeight (lowerLongBlendWeight, 0.0f);
					}

					if (clothesItems [activeIndex_WardrobeClothes].clothesType.Contains("Shoes"))
					{
						pet.SetBlendShapeWeight (shoesBlendWeight, 100.0f);
					}
					else
					{
						pet.SetBlendShapeWeight (shoesBlendWeight, 0.0f);
					}

					// Flat overrides the checks above: a type containing both UpperLong and Flat
					// ends with all five weights at 0.
					if (clothesItems [activeIndex_WardrobeClothes].clothesType.Contains("Flat"))
					{
						pet.SetBlendShapeWeight (upperShortBlendWeight, 0.0f);
						pet.SetBlendShapeWeight (upperLongBlendWeight, 0.0f);
						pet.SetBlendShapeWeight (lowerShortBlendWeight, 0.0f);
						pet.SetBlendShapeWeight (lowerLongBlendWeight, 0.0f);
						pet.SetBlendShapeWeight (shoesBlendWeight, 0.0f);
					}
				}
				else if (shopItemCategory == Category.Wardrobe_Head)
				{
					// Shows the object held in tempHeadObject, which NextInCategory sets while
					// stepping through head items, and sets earCovered from the now active head
					// item.
					tempHeadObject.SetActive (true);
					earCovered = headItems[activeIndex_WardrobeHead].earCover;
				}
			}
			else
			{
				// Pressing the active item again takes it off, but only clothes and head support
				// that; for other categories this press does nothing.
				if (shopItemCategory == Category.Wardrobe_Clothes)
				{
					SoundManager.Instance.Play_SwitchOnOff ();

					// Clearing the decal texture and zeroing all five weights leaves the pet with
					// no clothing shape.
					skin.SetTexture ("_DecalTex", null);
					
					pet.SetBlendShapeWeight (upperShortBlendWeight, 0.0f);
					pet.SetBlendShapeWeight (upperLongBlendWeight, 0.0f);
					pet.SetBlendShapeWeight (lowerShortBlendWeight, 0.0f);
					pet.SetBlendShapeWeight (lowerLongBlendWeight, 0.0f);
					pet.SetBlendShapeWeight (shoesBlendWeight, 0.0f);

					// -1 marks no active clothes and is saved under AI_WACL, so anything reading
					// that key must handle a value that is not a list index.
					activeIndex_WardrobeClothes = -1;

					activeRoomInterface.Find ("ButtonBuy/BgImageSelection/OFF").GetComponent<Image> ().enabled = true;
					activeRoomInterface.Find ("ButtonBuy/BgImageSelection/ON").GetComponent<Image> ().enabled = false;
					
					PlayerPrefs.SetInt ("AI_WACL", activeIndex_WardrobeClothes);
					PlayerPrefs.Save ();
				}
				else if (shopItemCategory == Category.Wardrobe_Head)
				{
					SoundManager.Instance.Play_SwitchOnOff ();

					// The head object is hidden, not destroyed, so NextInCategory can find it
					// again by name. -1 together with earCovered false means no head item, and -1
					// is saved under AI_WAHE.
					tempHeadObject.SetActive (false);

					activeIndex_WardrobeHead = -1;
					earCovered = false;
					
					activeRoomInterface.Find ("ButtonBuy/BgImageSelection/OFF").GetComponent<Image> ().enabled = true;
					activeRoomInterface.Find ("ButtonBuy/BgImageSelection/ON").GetComponent<Image> ().enabled = false;
					
					PlayerPrefs.SetInt ("AI_WAHE", activeIndex_WardrobeHead);
					PlayerPrefs.Save ();
				}
			}
		}
	}

}
