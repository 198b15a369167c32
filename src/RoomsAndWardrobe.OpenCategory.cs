/*
 * Opens the bottom panel of the room and wardrobe shops for one item category. A button passes an
 * item-type code, and OpenItemCategory maps it to a category, the active index in that category's
 * item list, the room's BottomInterface panel and the button under which the room's selection
 * highlight should sit. It then compares the category with shopItemCategory. A new category fills
 * the panel's name and buy or selection state from the active item, while a repeat click on the
 * open category steps forward with NextInCategory(1). OpenParrotsShop does the same for the parrot
 * shop and also brings back the active parrot's model under parrotSlot, creating it from its
 * prefab the first time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour
{
				/// <summary>
				/// Accepts codes 0 to 19. Codes 0–3 and 19 are living room, 4–7 kitchen, 8–10
				/// fitness, 11–14 bedroom and 15–18 wardrobe. For any other code, category stays
				/// Default and index stays 0, and neither the highlight nor activeRoomInterface
				/// changes, so the steps after the switch act on whichever panel was set last.
				/// </summary>
				public void OpenItemCategory(int itemType)
	{
		SoundManager.Instance.Play_ButtonClick4();
		// These values are kept when no case matches. In cases 17 and 18 with an index of -1, the
		// name stays empty, the price 0 and purchased false.
		Category category = Category.Default;
		int index = 0;
		string itemName = string.Empty;
		int price = 0;
		bool purchased = false;
		// Every case does the same five steps for its own list and button. It picks the category,
		// reads the active index, finds the room's panel, copies the active item's name, price and
		// purchased flag, and moves that room's highlight onto the pressed button.
		switch (itemType)
		{
		case 0:
			category = Category.LivingRoom_Chairs;
			index = activeIndex_LivingRoomChairs;
			activeRoomInterface = transform.Find("LivingRoomShop/BottomInterface");
			itemName = livingRoomChairs[index].name;
			price = livingRoomChairs[index].price;
			purchased = livingRoomChairs[index].purchased;
			// Setting parent keeps the highlight's world position and scale. The next two lines
			// therefore snap it to the new button's anchor and undo any scale carried over from
			// the previous button.
			selected_LivingRoom.parent = transform.Find("LivingRoomShop/ButtonChair");
			selected_LivingRoom.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_LivingRoom.localScale = Vector3.one;
			// The highlight image can start hidden. Nothing in this method hides it again, so
			// turning it on here is enough.
			if (!selected_LivingRoom.GetComponent<Image>().enabled)
			{
				selected_LivingRoom.GetComponent<Image>().enabled = true;
			}
			break;
		case 1:
			category = Category.LivingRoom_Carpets;
			index = activeIndex_LivingRoomCarpets;
			activeRoomInterface = transform.Find("LivingRoomShop/BottomInterface");
			itemName = livingRoomCarpets[index].name;
			price = livingRoomCarpets[index].price;
			purchased = livingRoomCarpets[index].purchased;
			selected_LivingRoom.parent = transform.Find("LivingRoomShop/ButtonCarpet");
			selected_LivingRoom.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_LivingRoom.localScale = Vector3.one;
			if (!selected_LivingRoom.GetComponent<Image>().enabled)
			{
				selected_LivingRoom.GetComponent<Image>().enabled = true;
			}
			break;
		case 2:
			category = Category.LivingRoom_WallAccessories;
			index = activeIndex_LivingRoomWallAccessories;
			activeRoomInterface = transform.Find("LivingRoomShop/BottomInterface");
			itemName = livingRoomWallAccessories[index].name;
			price = livingRoomWallAccessories[index].price;
			purchased = livingRoomWallAccessories[index].purchased;
			selected_LivingRoom.parent = transform.Find("LivingRoomShop/ButtonPicture");
			selected_LivingRoom.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_LivingRoom.localScale = Vector3.one;
			if (!selected_LivingRoom.GetComponent<Image>().enabled)
			{
				selected_LivingRoom.GetComponent<Image>().enabled = true;
			}
			break;
		case 3:
			category = Category.LivingRoom_WallPatterns;
			index = activeIndex_LivingRoomWallPatterns;
			activeRoomInterface = transform.Find("LivingRoomShop/BottomInterface");
			itemName = livingRoomWallPatterns[index].name;
			price = livingRoomWallPatterns[index].price;
			purchased = livingRoomWallPatterns[index].purchased;
			selected_LivingRoom.parent = transform.Find("LivingRoomShop/ButtonWall");
			selected_LivingRoom.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_LivingRoom.localScale = Vector3.one;
			if (!selected_LivingRoom.GetComponent<Image>().enabled)
			{
				selected_LivingRoom.GetComponent<Image>().enabled = true;
			}
			break;
		// Code 19 is out of numeric order but belongs to the living room, so it uses the living
		// room panel and selected_LivingRoom like codes 0–3.
		case 19:
			category = Category.LivingRoom_TV;
			index = activeIndex_LivingRoomTV;
			activeRoomInterface = transform.Find("LivingRoomShop/BottomInterface");
			itemName = livingRoomTV[index].name;
			price = livingRoomTV[index].price;
			purchased = livingRoomTV[index].purchased;
			selected_LivingRoom.parent = transform.Find("LivingRoomShop/ButtonTV");
			selected_LivingRoom.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_LivingRoom.localScale = Vector3.one;
			if (!selected_LivingRoom.GetComponent<Image>().enabled)
			{
				selected_LivingRoom.GetComponent<Image>().enabled = true;
			}
			break;
		// Each room has its own highlight transform. The kitchen cases move selected_Kitchen and
		// leave the living room highlight where it was.
		case 4:
			category = Category.Kitchen_FoodTrays;
			index = activeIndex_KitchenFoodTrays;
			activeRoomInterface = transform.Find("KitchenShop/BottomInterface");
			itemName = kitchenFoodTrays[index].name;
			price = kitchenFoodTrays[index].price;
			purchased = kitchenFoodTrays[index].purchased;
			selected_Kitchen.parent = transform.Find("KitchenShop/ButtonPlate");
			selected_Kitchen.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Kitchen.localScale = Vector3.one;
			if (!selected_Kitchen.GetComponent<Image>().enabled)
			{
				selected_Kitchen.GetComponent<Image>().enabled = true;
			}
			break;
		case 5:
			category = Category.Kitchen_Fridges;
			index = activeIndex_KitchenFridge;
			activeRoomInterface = transform.Find("KitchenShop/BottomInterface");
			itemName = kitchenFridges[index].name;
			price = kitchenFridges[index].price;
			purchased = kitchenFridges[index].purchased;
			selected_Kitchen.parent = transform.Find("KitchenShop/ButtonFridge");
			selected_Kitchen.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Kitchen.localScale = Vector3.one;
			if (!selected_Kitchen.GetComponent<Image>().enabled)
			{
				selected_Kitchen.GetComponent<Image>().enabled = true;
			}
			break;
		case 6:
			category = Category.Kitchen_TableCloth;
			index = activeIndex_KitchenTableCloth;
			activeRoomInterface = transform.Find("KitchenShop/BottomInterface");
			itemName = kitchenTableCloth[index].name;
			price = kitchenTableCloth[index].price;
			purchased = kitchenTableCloth[index].purchased;
			selected_Kitchen.parent = transform.Find("KitchenShop/ButtonTableCloth");
			selected_Kitchen.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Kitchen.localScale = Vector3.one;
			if (!selected_Kitchen.GetComponent<Image>().enabled)
			{
				selected_Kitchen.GetComponent<Image>().enabled = true;
			}
			break;
		case 7:
			category = Category.Kitchen_WallPatterns;
			index = activeIndex_KitchenWallPatterns;
			activeRoomInterface = transform.Find("KitchenShop/BottomInterface");
			itemName = kitchenWallPatterns[index].name;
			price = kitchenWallPatterns[index].price;
			purchased = kitchenWallPatterns[index].purchased;
			selected_Kitchen.parent = transform.Find("KitchenShop/ButtonWall");
			selected_Kitchen.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Kitchen.localScale = Vector3.one;
			if (!selected_Kitchen.GetComponent<Image>().enabled)
			{
				selected_Kitchen.GetComponent<Image>().enabled = true;
			}
			break;
		// The fitness cases follow the same pattern using the FitnessShop panel and
		// selected_Fitness.
		case 8:
			category = Category.Fitness_Equipment;
			index = activeIndex_FitnessEquipment;
			activeRoomInterface = transform.Find("FitnessShop/BottomInterface");
			itemName = fitnessEquipment[index].name;
			price = fitnessEquipment[index].price;
			purchased = fitnessEquipment[index].purchased;
			selected_Fitness.parent = transform.Find("FitnessShop/ButtonEquipment");
			selected_Fitness.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Fitness.localScale = Vector3.one;
			if (!selected_Fitness.GetComponent<Image>().enabled)
			{
				selected_Fitness.GetComponent<Image>().enabled = true;
			}
			break;
		case 9:
			category = Category.Fitness_Weights;
			index = activeIndex_FitnessWeights;
			activeRoomInterface = transform.Find("FitnessShop/BottomInterface");
			itemName = fitnessWeights[index].name;
			price = fitnessWeights[index].price;
			purchased = fitnessWeights[index].purchased;
			selected_Fitness.parent = transform.Find("FitnessShop/ButtonWeights");
			selected_Fitness.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Fitness.localScale = Vector3.one;
			if (!selected_Fitness.GetComponent<Image>().enabled)
			{
				selected_Fitness.GetComponent<Image>().enabled = true;
			}
			break;
		case 10:
			category = Category.Fitness_WallPatterns;
			index = activeIndex_FitnessWallPatterns;
			activeRoomInterface = transform.Find("FitnessShop/BottomInterface");
			itemName = fitnessWallPatterns[index].name;
			price = fitnessWallPatterns[index].price;
			purchased = fitnessWallPatterns[index].purchased;
			selected_Fitness.parent = transform.Find("FitnessShop/ButtonWall");
			selected_Fitness.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Fitness.localScale = Vector3.one;
			if (!selected_Fitness.GetComponent<Image>().enabled)
			{
				selected_Fitness.GetComponent<Image>().enabled = true;
			}
			break;
		// The bedroom cases follow the same pattern using the BedroomShop panel and
		// selected_Bedroom.
		case 11:
			category = Category.Bedroom_Lamps;
			index = activeIndex_BedroomLamps;
			activeRoomInterface = transform.Find("BedroomShop/BottomInterface");
			itemName = bedroomLamps[index].name;
			price = bedroomLamps[index].price;
			purchased = bedroomLamps[index].purchased;
			selected_Bedroom.parent = transform.Find("BedroomShop/ButtonLamp");
			selected_Bedroom.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Bedroom.localScale = Vector3.one;
			if (!selected_Bedroom.GetComponent<Image>().enabled)
			{
				selected_Bedroom.GetComponent<Image>().enabled = true;
			}
			break;
		case 12:
			category = Category.Bedroom_Shelves;
			index = activeIndex_BedroomShelves;
			activeRoomInterface = transform.Find("BedroomShop/BottomInterface");
			itemName = bedroomShelves[index].name;
			price = bedroomShelves[index].price;
			purchased = bedroomShelves[index].purchased;
			selected_Bedroom.parent = transform.Find("BedroomShop/ButtonShelf");
			selected_Bedroom.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Bedroom.localScale = Vector3.one;
			if (!selected_Bedroom.GetComponent<Image>().enabled)
			{
				selected_Bedroom.GetComponent<Image>().enabled = true;
			}
			break;
		case 13:
			category = Category.Bedroom_BedSheets;
			index = activeIndex_BedroomBedSheets;
			activeRoomInterface = transform.Find("BedroomShop/BottomInterface");
			itemName = bedroomBedSheets[index].name;
			price = bedroomBedSheets[index].price;
			purchased = bedroomBedSheets[index].purchased;
			selected_Bedroom.parent = transform.Find("BedroomShop/ButtonPillowAndSheets");
			selected_Bedroom.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Bedroom.localScale = Vector3.one;
			if (!selected_Bedroom.GetComponent<Image>().enabled)
			{
				selected_Bedroom.GetComponent<Image>().enabled = true;
			}
			break;
		case 14:
			category = Category.Bedroom_WallPatterns;
			index = activeIndex_BedroomWallPatterns;
			activeRoomInterface = transform.Find("BedroomShop/BottomInterface");
			itemName = bedroomWallPatterns[index].name;
			price = bedroomWallPatterns[index].price;
			purchased = bedroomWallPatterns[index].purchased;
			selected_Bedroom.parent = transform.Find("BedroomShop/ButtonWall");
			selected_Bedroom.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Bedroom.localScale = Vector3.one;
			if (!selected_Bedroom.GetComponent<Image>().enabled)
			{
				selected_Bedroom.GetComponent<Image>().enabled = true;
			}
			break;
		// Skin and eyes read their lists without a -1 check, so their active index must always
		// point at a real entry.
		case 15:
			category = Category.Wardrobe_Skin;
			index = activeIndex_WardrobeSkin;
			activeRoomInterface = transform.Find("WardrobeShop/BottomInterface");
			itemName = skinItems[index].name;
			price = skinItems[index].price;
			purchased = skinItems[index].purchased;
			selected_Wardrobe.parent = transform.Find("WardrobeShop/ButtonSkin");
			selected_Wardrobe.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Wardrobe.localScale = Vector3.one;
			if (!selected_Wardrobe.GetComponent<Image>().enabled)
			{
				selected_Wardrobe.GetComponent<Image>().enabled = true;
			}
			break;
		case 16:
			category = Category.Wardrobe_Eyes;
			index = activeIndex_WardrobeEyes;
			activeRoomInterface = transform.Find("WardrobeShop/BottomInterface");
			itemName = eyesItems[index].name;
			price = eyesItems[index].price;
			purchased = eyesItems[index].purchased;
			selected_Wardrobe.parent = transform.Find("WardrobeShop/ButtonEyes");
			selected_Wardrobe.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Wardrobe.localScale = Vector3.one;
			if (!selected_Wardrobe.GetComponent<Image>().enabled)
			{
				selected_Wardrobe.GetComponent<Image>().enabled = true;
			}
			break;
		case 17:
			category = Category.Wardrobe_Clothes;
			index = activeIndex_WardrobeClothes;
			activeRoomInterface = transform.Find("WardrobeShop/BottomInterface");
			// An index of -1 means no clothing entry is active, so the list is not read. The
			// tempIndex check below then hands the call to NextInCategory(1) to choose what to
			// preview.
			if (index != -1)
			{
				itemName = clothesItems[index].name;
				price = clothesItems[index].price;
				purchased = clothesItems[index].purchased;
			}
			selected_Wardrobe.parent = transform.Find("WardrobeShop/ButtonClothes");
			selected_Wardrobe.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Wardrobe.localScale = Vector3.one;
			if (!selected_Wardrobe.GetComponent<Image>().enabled)
			{
				selected_Wardrobe.GetComponent<Image>().enabled = true;
			}
			break;
		case 18:
			category = Category.Wardrobe_Head;
			index = activeIndex_WardrobeHead;
			activeRoomInterface = transform.Find("WardrobeShop/BottomInterface");
			// Head items use the same -1 rule as clothes.
			if (index != -1)
			{
				itemName = headItems[index].name;
				price = headItems[index].price;
				purchased = headItems[index].purchased;
			}
			selected_Wardrobe.parent = transform.Find("WardrobeShop/ButtonHead");
			selected_Wardrobe.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			selected_Wardrobe.localScale = Vector3.one;
			if (!selected_Wardrobe.GetComponent<Image>().enabled)
			{
				selected_Wardrobe.GetComponent<Image>().enabled = true;
			}
			break;
		}
		// Example: pressing the chairs button (code 0) while LivingRoom_Chairs is already open
		// skips this branch and runs NextInCategory(1). That steps to the next chair instead of
		// reloading the active one.
		if (shopItemCategory != category)
		{
			// This runs before shopItemCategory is overwritten, so anything it reads from that
			// field still refers to the category being left.
			SetCategoryImageOnExit();
			shopItemCategory = category;
			// tempIndex is the previewed item, and previewing starts at the item that is currently
			// active.
			tempIndex = index;
			if (tempIndex != -1)
			{
				// The panel is looked up by fixed child paths. Renaming ItemName or any ButtonBuy
				// child in the scene makes these Find calls return null.
				activeRoomInterface.Find("ItemName").GetComponent<Text>().text = itemName;
				// ButtonBuy stacks alternative backgrounds, and each branch turns on exactly one
				// of Buy, Selection and Locked. An unbought item shows the Buy background with its
				// price.
				if (!purchased)
				{
					activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(value: true);
					activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive(value: false);
					activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(value: false);
					// Prices here are ints turned into text, so a price of 250 is shown as "250".
					activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy/Price").GetComponent<Text>().text = price.ToString();
				}
				else
				{
					activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(value: false);
					// A bought item shows the Selection background. Its ON and OFF images indicate
					// whether the previewed item is the active one.
					activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive(value: true);
					activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(value: false);
					if (index == tempIndex)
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
				// The panel is switched on only after its text and backgrounds have been set for
				// the new item.
				activeRoomInterface.gameObject.SetActive(value: true);
			}
			else
			{
				// When nothing is active, the first step forward picks the item to preview. The
				// panel is then shown whatever NextInCategory chose.
				NextInCategory(1);
				activeRoomInterface.gameObject.SetActive(value: true);
			}
		}
		else
		{
			// A second press on the open category cycles through its items one step at a time.
			NextInCategory(1);
		}
	}

	/// <summary>
	/// Opens the parrot shop panel on the active parrot, or steps to the first one when none is
	/// active. It uses the same ButtonBuy backgrounds as the item categories, plus an extra in-app
	/// background, and restores the active parrot model when the preview object is hidden.
	/// </summary>
	public void OpenParrotsShop()
	{
		SoundManager.Instance.Play_ButtonClick4();
		// Previewing starts at the active parrot. tempIndex is shared with the item categories, so
		// opening this shop replaces any item preview index.
		tempIndex = activeIndex_Parrots;
		// activeRoomInterface now points at the parrot panel, replacing whichever room panel was
		// set before.
		activeRoomInterface = transform.Find("ParrotShop/BottomInterface");
		if (tempIndex != -1)
		{
			activeRoomInterface.Find("ItemName").GetComponent<Text>().text = parrots[activeIndex_Parrots].name;
			if (!parrots[activeIndex_Parrots].purchased)
			{
				activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(value: true);
				// The parrot panel has an in-app purchase background that the other shops lack. It
				// is hidden in both branches here, so this method only shows the coin Buy,
				// Selection or Locked state.
				activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive(value: false);
				activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive(value: false);
				activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(value: false);
				// The parrot price is assigned straight to the text, so it is stored as a string,
				// unlike the int prices of the item categories.
				activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy/Price").GetComponent<Text>().text = parrots[activeIndex_Parrots].price;
			}
			else
			{
				activeRoomInterface.Find("ButtonBuy/BgImageButtonBuyInapp").gameObject.SetActive(value: false);
				activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(value: false);
				activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive(value: true);
				activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(value: false);
				// As in the item categories, ON marks the previewed parrot as the active one and
				// OFF marks any other.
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
			activeRoomInterface.gameObject.SetActive(value: true);
			// The model is restored only when a preview object exists and is currently inactive.
			// If tempParrotObject is null, no model is found or spawned here.
			if (tempParrotObject != null && !tempParrotObject.activeSelf)
			{
				// The instantiated flag records whether this parrot's model already exists under
				// parrotSlot. If it does, the model is reused by name instead of being created
				// again.
				if (parrots[tempIndex].instantiated)
				{
					// This lookup depends on the model being named after its file, as set when it
					// was first created.
					tempParrotObject = parrotSlot.Find(parrots[tempIndex].file).gameObject;
					tempParrotObject.SetActive(value: true);
				}
				else
				{
					// The entry is copied into a local, changed and written back. This updates the
					// stored entry even if Parrot is a value type, where changing
					// parrots[tempIndex].instantiated in place would not compile or would change
					// only a copy.
					RoomsAndWardrobeInit.Parrot item = parrots[tempIndex];
					item.instantiated = true;
					parrots[tempIndex] = item;
					tempParrotObject = UnityEngine.Object.Instantiate(parrots[tempIndex].prefabObject);
					// Setting parent keeps the world pose, so local rotation and position are
					// reset to place the model exactly on parrotSlot.
					tempParrotObject.transform.parent = parrotSlot;
					tempParrotObject.transform.localRotation = Quaternion.identity;
					tempParrotObject.transform.localPosition = Vector3.zero;
					// The name is set to the file so that later calls can find this same object
					// under parrotSlot instead of creating another one.
					tempParrotObject.name = parrots[tempIndex].file;
				}
			}
		}
		else
		{
			// With no active parrot, NextInCategory_Parrots(1) chooses the first parrot to preview
			// before the panel is shown.
			NextInCategory_Parrots(1);
			activeRoomInterface.gameObject.SetActive(value: true);
		}
	}
}
