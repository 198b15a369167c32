/*
 * Steps the shop preview forward or back through the list for the current shopItemCategory and
 * shows the resulting item on its room object or on the pet. Each case wraps the shared tempIndex
 * around the list and copies the item's name, owned flag, level and price into locals. It marks
 * the item seen if the player's level allows, and applies its sprite, texture, mesh or blend
 * shapes at once, owned or not. The common tail sets the item-name text and picks one of three
 * button states (locked, buy, selection) from those locals and the category's active index. A buy
 * press after this call acts on the item shown here, since BuyCategoryItem reads the same
 * tempIndex.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static RoomsAndWardrobeInit;




public partial class RoomsAndWardrobe : MonoBehaviour 
{
	/// <summary>
	/// A direction above 0 steps forward; 0 or below steps back. tempIndex is shared by all
	/// categories and must already be in range for the current list, because the wrap only corrects
	/// a single step past either end. An empty list makes the indexing throw.
	/// </summary>
	public void NextInCategory(int direction)
	{
		SoundManager.Instance.Play_ButtonClick4 ();

		// These locals are filled by whichever case matches and read by the button-state code at
		// the end; with no matching case the name text is set empty and the item counts as not
		// owned at level 0.
		int 	length       = 0;
		string  itemName     = string.Empty;

		bool	purchased	 = false;
		int     requiredLevel = 0;
		int		price = 0;
		int     activeIndex = 0;

        switch (shopItemCategory)
        {
		case Category.LivingRoom_Chairs:

			length 			=  livingRoomChairs.Count;

			// With 4 chairs, stepping forward from 3 gives 4, which equals length and wraps to 0;
			// stepping back from 0 gives -1, which wraps to 3.
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;
			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}
			
			itemName 	 = livingRoomChairs[tempIndex].name;
			purchased 	 =  livingRoomChairs[tempIndex].purchased;
			requiredLevel  = livingRoomChairs[tempIndex].requiredLevel;
			price			= livingRoomChairs[tempIndex].price;
			// activeIndex is the owned item currently in use; the tail compares it with tempIndex
			// to light ON or OFF.
			activeIndex = activeIndex_LivingRoomChairs;

			// Only items the player may already buy are marked seen, so an item above the player's
			// level stays unseen until it is previewed again at a high enough level.
			if (livingRoomChairs[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				// The entry is copied into a local, its seen field is set to 1, and it is stored
				// back at the same index so the list keeps the change; every case repeats this.
				RoomItem item = livingRoomChairs[tempIndex]; 
				item.seen = 1;
				livingRoomChairs[tempIndex] = item;

			}


			// The preview is applied straight to the LivingRoom child named Chair, whether or not
			// the item is owned.
			LivingRoom.Find("Chair").GetComponent<SpriteRenderer> ().sprite =  livingRoomChairs[tempIndex].image;
                
			break;

		case Category.LivingRoom_Carpets:

			length 			=  livingRoomCarpets.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = livingRoomCarpets[tempIndex].name;
			purchased 	 = livingRoomCarpets[tempIndex].purchased;
			requiredLevel = livingRoomCarpets[tempIndex].requiredLevel;
			price = livingRoomCarpets[tempIndex].price;
			activeIndex = activeIndex_LivingRoomCarpets;


			if (livingRoomCarpets[tempIndex].seen == 0 &&  requiredLevel <= VariablesManager.level)
			{
				RoomItem item = livingRoomCarpets[tempIndex]; 
				item.seen = 1;
				livingRoomCarpets[tempIndex] = item;
			}

			LivingRoom.Find("Carpet").GetComponent<SpriteRenderer> ().sprite =  livingRoomCarpets[tempIndex].image;


			break;

		case Category.LivingRoom_WallAccessories:
                
			length 			=  livingRoomWallAccessories.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = livingRoomWallAccessories[tempIndex].name;
			purchased 	 = livingRoomWallAccessories[tempIndex].purchased;
			requiredLevel = livingRoomWallAccessories[tempIndex].requiredLevel;
			price = livingRoomWallAccessories[tempIndex].price;
			activeIndex = activeIndex_LivingRoomWallAccessories;


			if (livingRoomWallAccessories[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = livingRoomWallAccessories[tempIndex]; 
				item.seen = 1;
				livingRoomWallAccessories[tempIndex] = item;
			}

			LivingRoom.Find("WallAccessories").GetComponent<SpriteRenderer> ().sprite =  livingRoomWallAccessories[tempIndex].image;


			break;

		case Category.LivingRoom_TV:

			length 			=  livingRoomTV.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = livingRoomTV[tempIndex].name;
			purchased 	 = livingRoomTV[tempIndex].purchased;
			requiredLevel = livingRoomTV[tempIndex].requiredLevel;
			price = livingRoomTV[tempIndex].price;
			activeIndex = activeIndex_LivingRoomTV;


			if (livingRoomTV[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = livingRoomTV[tempIndex]; 
				item.seen = 1;
				livingRoomTV[tempIndex] = item;
			}

			LivingRoom.Find("TV").GetComponent<SpriteRenderer> ().sprite =  livingRoomTV[tempIndex].image;


			break;

		case Category.LivingRoom_WallPatterns:

			length 			=  livingRoomWallPatterns.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = livingRoomWallPatterns[tempIndex].name;
			purchased 	 = livingRoomWallPatterns[tempIndex].purchased;
			requiredLevel = livingRoomWallPatterns[tempIndex].requiredLevel;
			price = livingRoomWallPatterns[tempIndex].price;
			activeIndex = activeIndex_LivingRoomWallPatterns;


			if (livingRoomWallPatterns[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = livingRoomWallPatterns[tempIndex]; 
				item.seen = 1;
				livingRoomWallPatterns[tempIndex] = item;
			}


			// Tiling comes from the item's tileX and tileY and is set along with the texture.
			// Reading .material gives this renderer its own material instance, so other objects
			// using the original material are unchanged.
			LivingRoom.Find("Wall").GetComponent<MeshRenderer> ().material.mainTextureScale = new Vector2 (livingRoomWallPatterns[tempIndex].tileX,livingRoomWallPatterns[tempIndex].tileY);
			LivingRoom.Find("Wall").GetComponent<MeshRenderer> ().material.mainTexture =  livingRoomWallPatterns [tempIndex].texture;



			break;


		// Kitchen cases follow the same steps and draw on children of Kitchen instead of
		// LivingRoom.
		case Category.Kitchen_FoodTrays:

			length 			=  kitchenFoodTrays.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = kitchenFoodTrays[tempIndex].name;
			purchased 	 = kitchenFoodTrays[tempIndex].purchased;
			requiredLevel = kitchenFoodTrays[tempIndex].requiredLevel;
			price = kitchenFoodTrays[tempIndex].price;
			activeIndex = activeIndex_KitchenFoodTrays;


			if (kitchenFoodTrays[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = kitchenFoodTrays[tempIndex]; 
				item.seen = 1;
				kitchenFoodTrays[tempIndex] = item;
			}


			Kitchen.Find("Tray").GetComponent<SpriteRenderer> ().sprite =  kitchenFoodTrays[tempIndex].image;

			break;


		case Category.Kitchen_Fridges:
                
			length 			=  kitchenFridges.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = kitchenFridges[tempIndex].name;
			purchased 	 =  kitchenFridges[tempIndex].purchased;
			requiredLevel = kitchenFridges[tempIndex].requiredLevel;
			price = kitchenFridges[tempIndex].price;
			activeIndex = activeIndex_KitchenFridge;

			if (kitchenFridges[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = kitchenFridges[tempIndex]; 
				item.seen = 1;
				kitchenFridges[tempIndex] = item;
			}


			Kitchen.Find("Fridge").GetComponent<SpriteRenderer> ().sprite =  kitchenFridges[tempIndex].image;

			break;




		case Category.Kitchen_TableCloth:

			length 			=  kitchenTableCloth.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = kitchenTableCloth[tempIndex].name;
			purchased 	 = kitchenTableCloth[tempIndex].purchased;
			requiredLevel = kitchenTableCloth[tempIndex].requiredLevel;
			price = kitchenTableCloth[tempIndex].price;
			activeIndex = activeIndex_KitchenTableCloth;

			if (kitchenTableCloth[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = kitchenTableCloth[tempIndex]; 
				item.seen = 1;
				kitchenTableCloth[tempIndex] = item;
			}


			// The table cloth uses a SkinnedMeshRenderer under TableCloth/TableCloth, so its
			// texture is set through that renderer's material.
			Kitchen.Find("TableCloth/TableCloth").GetComponent<SkinnedMeshRenderer> ().material.mainTexture =  kitchenTableCloth[tempIndex].texture;

			break;

		case Category.Kitchen_WallPatterns:

			length 			=  kitchenWallPatterns.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = kitchenWallPatterns[tempIndex].name;
			purchased 	 = kitchenWallPatterns[tempIndex].purchased;
			requiredLevel = kitchenWallPatterns[tempIndex].requiredLevel;
			price = kitchenWallPatterns[tempIndex].price;
			activeIndex = activeIndex_KitchenWallPatterns;

			if (kitchenWallPatterns[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = kitchenWallPatterns[tempIndex]; 
				item.seen = 1;
				kitchenWallPatterns[tempIndex] = item;
			}


			Kitchen.Find("Wall").GetComponent<MeshRenderer> ().material.mainTextureScale = new Vector2 (kitchenWallPatterns[tempIndex].tileX,kitchenWallPatterns[tempIndex].tileY);
			Kitchen.Find("Wall").GetComponent<MeshRenderer> ().material.mainTexture =  kitchenWallPatterns [tempIndex].texture;


			break;

		case Category.Fitness_Equipment:

			length 			=  fitnessEquipment.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = fitnessEquipment[tempIndex].name;
			purchased 	 =  fitnessEquipment[tempIndex].purchased;
			requiredLevel = fitnessEquipment[tempIndex].requiredLevel;
			price = fitnessEquipment[tempIndex].price;
			activeIndex = activeIndex_FitnessEquipment;

			if (fitnessEquipment[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = fitnessEquipment[tempIndex]; 
				item.seen = 1;
				fitnessEquipment[tempIndex] = item;
			}


			// Each equipment item also sets the Equipment object's local position from its own
			// position field, and SetEquipmentIndicator is called with 1.
			Fitness.Find("Equipment").GetComponent<SpriteRenderer> ().sprite =  fitnessEquipment[tempIndex].image;
			Fitness.Find("Equipment").localPosition = fitnessEquipment[tempIndex].position;
			SetEquipmentIndicator (1);
			break;
		case Category.Fitness_Weights:

			length 			=  fitnessWeights.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = fitnessWeights[tempIndex].name;
			purchased 	 = fitnessWeights[tempIndex].purchased;
			requiredLevel = fitnessWeights[tempIndex].requiredLevel;
			price = fitnessWeights[tempIndex].price;
			activeIndex = activeIndex_FitnessWeights;

			if (fitnessWeights[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = fitnessWeights[tempIndex]; 
				item.seen = 1;
				fitnessWeights[tempIndex] = item;
			}


			// The preview changes only the weights sprite; the 3D mesh under gymWeight is swapped
			// by ChangePurchasedValueAndSetPlayerPrefs when a weight is bought or selected.
			Fitness.Find("WeightsHolder/Weights").GetComponent<SpriteRenderer> ().sprite =  fitnessWeights[tempIndex].image;

			break;

		case Category.Fitness_WallPatterns:

			length 			=  fitnessWallPatterns.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = fitnessWallPatterns[tempIndex].name;
			purchased 	 = fitnessWallPatterns[tempIndex].purchased;
			requiredLevel = fitnessWallPatterns[tempIndex].requiredLevel;
			price = fitnessWallPatterns[tempIndex].price;
			activeIndex = activeIndex_FitnessWallPatterns;

			if (fitnessWallPatterns[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = fitnessWallPatterns[tempIndex]; 
				item.seen = 1;
				fitnessWallPatterns[tempIndex] = item;
			}


			Fitness.Find("Wall").GetComponent<MeshRenderer> ().material.mainTextureScale = new Vector2 (fitnessWallPatterns[tempIndex].tileX,fitnessWallPatterns[tempIndex].tileY);
			Fitness.Find("Wall").GetComponent<MeshRenderer> ().material.mainTexture =  fitnessWallPatterns [tempIndex].texture;


			break;



		case Category.Bedroom_Lamps:

			length 			=  bedroomLamps.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = bedroomLamps[tempIndex].name;
			purchased 	 =  bedroomLamps[tempIndex].purchased;
			requiredLevel = bedroomLamps[tempIndex].requiredLevel;
			price = bedroomLamps[tempIndex].price;
			activeIndex = activeIndex_BedroomLamps;

			if (bedroomLamps[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = bedroomLamps[tempIndex]; 
				item.seen = 1;
				bedroomLamps[tempIndex] = item;
			}


			Bedroom.Find("Lamp").GetComponent<SpriteRenderer> ().sprite =  bedroomLamps[tempIndex].image;

			break;
		case Category.Bedroom_Shelves:

			length 			=  bedroomShelves.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = bedroomShelves[tempIndex].name;
			purchased 	 =  bedroomShelves[tempIndex].purchased;
			requiredLevel = bedroomShelves[tempIndex].requiredLevel;
			price = bedroomShelves[tempIndex].price;
			activeIndex = activeIndex_BedroomShelves;

			if (bedroomShelves[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = bedroomShelves[tempIndex]; 
				item.seen = 1;
				bedroomShelves[tempIndex] = item;
			}


			Bedroom.Find("Shelf").GetComponent<SpriteRenderer> ().sprite =  bedroomShelves[tempIndex].image;

			break;
		case Category.Bedroom_BedSheets:

			length 			=  bedroomBedSheets.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = bedroomBedSheets[tempIndex].name;
			purchased 	 =  bedroomBedSheets[tempIndex].purchased;
			requiredLevel = bedroomBedSheets[tempIndex].requiredLevel;
			price = bedroomBedSheets[tempIndex].price;
			activeIndex = activeIndex_BedroomBedSheets;

			if (bedroomBedSheets[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = bedroomBedSheets[tempIndex]; 
				item.seen = 1;
				bedroomBedSheets[tempIndex] = item;
			}


			// sharedMaterial changes the material asset itself rather than a per-renderer copy, so
			// every renderer using that material shows the new bed sheet texture.
			Bedroom.Find("BlanketAndPillow/Pillow").GetComponent<MeshRenderer> ().sharedMaterial.mainTexture =  bedroomBedSheets[tempIndex].texture;
                
			break;



		case Category.Bedroom_WallPatterns:

			length 			=  bedroomWallPatterns.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = bedroomWallPatterns[tempIndex].name;
			purchased 	 = bedroomWallPatterns[tempIndex].purchased;
			requiredLevel = bedroomWallPatterns[tempIndex].requiredLevel;
			price = bedroomWallPatterns[tempIndex].price;
			activeIndex = activeIndex_BedroomWallPatterns;

			if (bedroomWallPatterns[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				RoomItem item = bedroomWallPatterns[tempIndex]; 
				item.seen = 1;
				bedroomWallPatterns[tempIndex] = item;
			}


			Bedroom.Find("Wall").GetComponent<MeshRenderer> ().material.mainTextureScale = new Vector2 (bedroomWallPatterns[tempIndex].tileX,bedroomWallPatterns[tempIndex].tileY);
			Bedroom.Find("Wall").GetComponent<MeshRenderer> ().material.mainTexture =  bedroomWallPatterns [tempIndex].texture;


			break;



		case Category.Wardrobe_Skin:

			length 			=  skinItems.Count;
			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;

			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}

			itemName 	 = skinItems[tempIndex].name;
			purchased 	 =  skinItems[tempIndex].purchased;
			requiredLevel = skinItems[tempIndex].requiredLevel;
			price = skinItems[tempIndex].price;
			activeIndex = activeIndex_WardrobeSkin;


			if (skinItems[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				WardrobeItem item = skinItems[tempIndex]; 
				item.seen = 1;
				skinItems[tempIndex] = item;
			}

			// Skin writes _MainTex on the skin material, while clothes write _DecalTex on the same
			// material, so both layers sit on one material and changing one leaves the other in
			// place.
			skin.SetTexture ("_MainTex", skinItems [tempIndex].texture);
			Gestures.Instance.animator.Play ("Dressing");

			break;


		case Category.Wardrobe_Eyes:
                
			length 			=  eyesItems.Count;

			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;
			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}
			
			itemName 	 = eyesItems[tempIndex].name;
			purchased 	 =  eyesItems[tempIndex].purchased;
			requiredLevel = eyesItems[tempIndex].requiredLevel;
			price = eyesItems[tempIndex].price;
			activeIndex = activeIndex_WardrobeEyes;


			if (eyesItems[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				WardrobeItem item = eyesItems[tempIndex]; 
				item.seen = 1;
				eyesItems[tempIndex] = item;
			}


			// As with the bed sheets, the eye texture is set on the shared material, so every
			// renderer using it changes too.
			eyes.sharedMaterial.SetTexture ("_MainTex", eyesItems [tempIndex].texture);
                
			break;




		case Category.Wardrobe_Clothes:
                
			length 			=  clothesItems.Count;

			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;
			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}
			
			itemName 	 = clothesItems[tempIndex].name;
			purchased 	 =  clothesItems[tempIndex].purchased;
			requiredLevel = clothesItems[tempIndex].requiredLevel;
			price = clothesItems[tempIndex].price;
			// activeIndex_WardrobeClothes can be -1 after clothes are taken off, in which case it
			// matches no tempIndex.
			activeIndex = activeIndex_WardrobeClothes;

			if (clothesItems[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				WardrobeItem item = clothesItems[tempIndex]; 
				item.seen = 1;
				clothesItems[tempIndex] = item;
			}


			// The preview sets the decal texture and five blend shapes, each 100 if clothesType
			// contains its keyword and 0 otherwise; BuyCategoryItem repeats the same mapping when
			// an owned item is selected.
			skin.SetTexture ("_DecalTex", clothesItems [tempIndex].texture);

			if (clothesItems [tempIndex].clothesType.Contains ("UpperShort")) {

				pet.SetBlendShapeWeight (upperShortBlendWeight, 100);
			}
			else {
				pet.SetBlendShapeWeight (upperShortBlendWeight, 0);
			}

			if (clothesItems [tempIndex].clothesType.Contains ("UpperLong")) {

				pet.SetBlendShapeWeight (upperLongBlendWeight, 100);
			}
			else {
				pet.SetBlendShapeWeight (upperLongBlendWeight, 0);
			}

			if (clothesItems [tempIndex].clothesType.Contains ("LowerShort")) {

				pet.SetBlendShapeWeight (lowerShortBlendWeight, 100);
			}
			else {
				pet.SetBlendShapeWeight (lowerShortBlendWeight, 0);
			}

			if (clothesItems [tempIndex].clothesType.Contains ("LowerLong")) {

				pet.SetBlendShapeWeight (lowerLongBlendWeight, 100);
			}
			else {
				pet.SetBlendShapeWeight (lowerLongBlendWeight, 0);
			}

			if (clothesItems [tempIndex].clothesType.Contains ("Shoes")) {

				pet.SetBlendShapeWeight (shoesBlendWeight, 100);
			}
			else {
				pet.SetBlendShapeWeight (shoesBlendWeight, 0);
			}

			// Flat overrides the checks above, so any type containing Flat ends with all five
			// weights at 0.
			if (clothesItems [tempIndex].clothesType.Contains ("Flat")) {

				pet.SetBlendShapeWeight (upperShortBlendWeight, 0);
				pet.SetBlendShapeWeight (upperLongBlendWeight, 0);
				pet.SetBlendShapeWeight (lowerShortBlendWeight, 0);
				pet.SetBlendShapeWeight (lowerLongBlendWeight, 0);
				pet.SetBlendShapeWeight (shoesBlendWeight, 0);
			}

			// Dressing plays for skin, clothes and head previews but not for eyes.
			Gestures.Instance.animator.Play ("Dressing");

			break;

		case Category.Wardrobe_Head:

			length 			=  headItems.Count;

			tempIndex = direction > 0 ? tempIndex + 1 : tempIndex - 1;
			if (tempIndex == length) {tempIndex = 0;}
			else if (tempIndex < 0) {tempIndex = length-1;}
			
			itemName 	 = headItems[tempIndex].name;
			purchased 	 =  headItems[tempIndex].purchased;
			requiredLevel = headItems[tempIndex].requiredLevel;
			price = headItems[tempIndex].price;
			activeIndex = activeIndex_WardrobeHead;

			if (headItems[tempIndex].seen == 0 && requiredLevel <= VariablesManager.level)
			{
				WardrobeItem item = headItems[tempIndex]; 
				item.seen = 1;
				headItems[tempIndex] = item;
			}

			// The previous head object is hidden, not destroyed, so each head item created once
			// stays as a hidden child of head.
			if (tempHeadObject != null) {
				tempHeadObject.SetActive(false);
			}

			// On first preview the item is marked instantiated and its prefab is created under
			// head; later previews take the Find branch instead.
			if (!headItems [tempIndex].instantiated) {

				WardrobeItem item = headItems [tempIndex];
				item.instantiated = true;
				headItems [tempIndex] = item;

				tempHeadObject = Instantiate (headItems [tempIndex].prefabObject);
				// Setting transform.parent keeps the world pose, so local rotation and position
				// are reset afterwards to seat the object on the head anchor.
				tempHeadObject.transform.parent = head;
				tempHeadObject.transform.localRotation = Quaternion.identity; 
				tempHeadObject.transform.localPosition = Vector3.zero; 
				// Naming the object after the item's file is what lets the Find branch locate it
				// on later previews.
				tempHeadObject.name = headItems [tempIndex].file;

			} else {

				// Find relies on the name given at creation; if no child of head carries that
				// name, reading gameObject from the missing Transform throws.
				tempHeadObject = head.Find (headItems [tempIndex].file).gameObject;
				tempHeadObject.SetActive (true);
			}


			Gestures.Instance.animator.Play ("Dressing");


			break;
		}





		// The common tail runs for every case and uses the locals and tempIndex set above.
		activeRoomInterface.Find ("ItemName").GetComponent<Text> ().text = itemName;

		if (!purchased) {

			// For a locked item the button shows the base price and the required level; the extra
			// locked-item fee appears only in BuyCategoryItem's popup.
			if (requiredLevel > VariablesManager.level) {

				activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy").gameObject.SetActive (false);
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection").gameObject.SetActive (false);
				activeRoomInterface.Find ("ButtonBuy/BgImageLocked/Price").GetComponent<Text> ().text = price.ToString ();
				activeRoomInterface.Find ("ButtonBuy/BgImageLocked/RequiredLevel").GetComponent<Text> ().text = requiredLevel.ToString ();
				activeRoomInterface.Find ("ButtonBuy/BgImageLocked").gameObject.SetActive (true);


			}
            else
            {
				// If the item is affordable by level but not owned, the buy look is shown with the
				// plain price.
				activeRoomInterface.Find ("ButtonBuy/BgImageButtonBuy").gameObject.SetActive (true);
				activeRoomInterface.Find ("ButtonBuy/BgImageSelection").gameObject.SetActive (false);
				activeRoomInterface.Find ("ButtonBuy/BgImageLocked").gameObject.SetActive (false);

                activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy/Price").GetComponent<Text>().text = price.ToString();
            }

		} else {

            // Owned items always show the selection look; only the ON and OFF images differ.
            activeRoomInterface.Find("ButtonBuy/BgImageButtonBuy").gameObject.SetActive(false);
            activeRoomInterface.Find("ButtonBuy/BgImageSelection").gameObject.SetActive(true);
            activeRoomInterface.Find("ButtonBuy/BgImageLocked").gameObject.SetActive(false);

            // ON is lit when the previewed item is the one in use. Clothes or head with
            // activeIndex -1 match no index, so OFF shows.
            if (activeIndex == tempIndex) 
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
}
