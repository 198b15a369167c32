/*
 * Runs the parrot purchase and toggle flow, the locked-item popup, a fitness equipment position
 * indicator and the "new items" badges of the room shops. BuyParrot chooses between opening the
 * locked popup, buying with coins and switching an owned parrot on or off; ActuallyBuyParrot then
 * records the purchase, stores the active index under "AI_PARR" and swaps the model under
 * VariablesManager.Instance.activeParrot. The methods share tempIndex (the item in view),
 * buyingLockedItem (set when the popup opens, cleared by CloseLockedItemPopup),
 * activeIndex_Parrots and parrotON. Each SetNumberOfUnseenItems_ method counts unseen unlocked
 * items per category, updates badges and writes the seen flags to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour {

	/// <summary>
	/// Entry point for the parrot button, acting on parrots[tempIndex]. A locked parrot takes two
	/// calls: the first opens the popup and returns, and a later call made while buyingLockedItem
	/// is still true skips the popup and charges the locked-item fee.
	/// </summary>
	public void BuyParrot()  //**************************BUY PARROT SCRIPT******************************
	{
		if( parrots[tempIndex].purchased == false )
		{	//if it is not already purchased

			// Locked means the player's level is below the parrot's requiredLevel; an unlocked
			// unpurchased parrot skips straight to the price check.
			if( parrots[tempIndex].requiredLevel > VariablesManager.level )
			{	// the item is LOCKED
				if( buyingLockedItem == false )
				{	// not already buying it
					// The current escape location is saved as the previous one before switching,
					// so the escape handling can return to it after the popup.
					VariablesManager.Instance.previousLocationForEscapeButton = VariablesManager.Instance.currentLocationForEscapeButton;
					VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.LockedItemPopup;

					activeRoomInterface.Find( "BuyLockedItemPopup/AnimationHolder/Body/ContentHolder/TextBG/Level" ).GetComponent<Text>().text = parrots[tempIndex].requiredLevel.ToString();
					// The popup shows price plus fee, e.g. price "500" with a fee of 100 shows
					// 600; this is the same sum charged below when buyingLockedItem is true.
					activeRoomInterface.Find( "BuyLockedItemPopup/AnimationHolder/Body/ButtonsHolder/ButtonBuy/Price" ).GetComponent<Text>().text = ( int.Parse( parrots[tempIndex].price ) + VariablesManager.additionalFeeForLockedItem ).ToString();

					activeRoomInterface.Find( "BuyLockedItemPopup" ).gameObject.SetActive(true);
					// Setting the flag before returning is what sends the next call past this
					// block and into the purchase.
					buyingLockedItem = true;
					return;
				}
			}

			// The price is stored as a string, and "inapp" marks items not bought with coins; the
			// check must come before int.Parse, which would throw on that text.
			if( parrots[tempIndex].price.Equals( "inapp" ) == false )
			{
				// The fee is added only when the purchase came through the locked popup; unlocked
				// parrots cost their plain price.
				int tempPrice = buyingLockedItem? int.Parse( parrots[tempIndex].price ) + VariablesManager.additionalFeeForLockedItem : int.Parse( parrots[tempIndex].price );

				if( VariablesManager.money >= tempPrice )
				{   //have necessary funds
					// Swaps the buy button to its selection state, with the buy, in-app and locked
					// backgrounds hidden.
					activeRoomInterface.Find( "ButtonBuy/BgImageButtonBuy" ).gameObject.SetActive(false);
					activeRoomInterface.Find( "ButtonBuy/BgImageButtonBuyInapp" ).gameObject.SetActive(false);
					activeRoomInterface.Find( "ButtonBuy/BgImageSelection" ).gameObject.SetActive(true);
					activeRoomInterface.Find( "ButtonBuy/BgImageLocked" ).gameObject.SetActive(false);

					// Passing true marks the parrot as purchased and persists it, besides making
					// it the active parrot.
					ActuallyBuyParrot( true );
					activeRoomInterface.Find( "ButtonBuy/BgImageSelection/OFF" ).GetComponent<Image>().enabled = false;
					activeRoomInterface.Find( "ButtonBuy/BgImageSelection/ON" ).GetComponent<Image>().enabled = true;
					
					if( buyingLockedItem )
					{
						// Runs after tempPrice was computed, so clearing buyingLockedItem here
						// does not change the amount taken below.
						CloseLockedItemPopup();
					}

					// Coins are deducted after the parrot has been granted; the negative value
					// subtracts the full price including any fee.
					VariablesManager.Instance.UpdateMoney( -tempPrice );

					// The multiplier grows by 10 for each band of 10 levels, from 20 at level 10
					// or below to 90 above level 70.
					int multiply = 20;
					if( VariablesManager.level <= 10 )		multiply = 20;
					else if( VariablesManager.level <= 20 )	multiply = 30;
					else if( VariablesManager.level <= 30 )	multiply = 40;
					else if( VariablesManager.level <= 40 )	multiply = 50;
					else if( VariablesManager.level <= 50 )	multiply = 60;
					else if( VariablesManager.level <= 60 )	multiply = 70;
					else if( VariablesManager.level <= 70 )	multiply = 80;
					else multiply = 90;
					// Example: at level 15 with price "500" this gives 15 * 30 + (int)(0.1 * 500)
					// = 450 + 50 = 500; the locked-item fee is not part of the experience reward.
					int expToBeEarnt = VariablesManager.level * multiply + (int)( 0.1f * int.Parse(parrots[tempIndex].price) );
					VariablesManager.Instance.UpdateExp( expToBeEarnt );
					SoundManager.Instance.Play_DrinkPotion();
				}else
				{   //needs more funds
					// Not enough coins: nothing is bought and buyingLockedItem stays as it was, so
					// a locked popup stays in its buying state.
					VariablesManager.Instance.OpenGetCoins();
				}
			}else
			{	//inapp purchase item
			}
		}else
		{	//already bought
			// An owned parrot that is not the active one becomes active; tapping the active one
			// turns it off.
			if( activeIndex_Parrots != tempIndex )
			{	//not the same as active one
				// False only makes this parrot active, leaving the purchase record and the
				// "Parrots" list untouched.
				ActuallyBuyParrot( false );
				activeRoomInterface.Find( "ButtonBuy/BgImageSelection/OFF" ).GetComponent<Image>().enabled = false;
				activeRoomInterface.Find( "ButtonBuy/BgImageSelection/ON" ).GetComponent<Image>().enabled = true;				
				
				SoundManager.Instance.Play_SwitchOnOff();
				// Set after ActuallyBuyParrot, which resets parrotON to false at its end;
				// reversing the order would leave it false.
				parrotON = true;
			}else
			{  //the same as active one, so turn it off
				SoundManager.Instance.Play_SwitchOnOff();
				VariablesManager.Instance.activeParrot.SetActive(false);				
				parrotON = false;
				// -1 means no parrot is active, and it is saved under "AI_PARR" just like a real
				// index.
				activeIndex_Parrots = -1;
				activeRoomInterface.Find( "ButtonBuy/BgImageSelection/OFF" ).GetComponent<Image>().enabled = true;
				activeRoomInterface.Find( "ButtonBuy/BgImageSelection/ON" ).GetComponent<Image>().enabled = false;
				PlayerPrefs.SetInt( "AI_PARR", activeIndex_Parrots );
				PlayerPrefs.Save();
			}
		}
	}

	/// <summary>
	/// Makes parrots[tempIndex] the active parrot; with setPurchasedValue true it also marks it
	/// seen and purchased and appends it to the saved purchase list. Called by both BuyParrot and
	/// InappParrotBought, after which each caller sets the ON/OFF images.
	/// </summary>
	public void ActuallyBuyParrot( bool setPurchasedValue )
	{		
		if( setPurchasedValue )
		{
			// The entry is modified through a local copy and written back, which is what keeps the
			// change if Parrot is a value type.
			RoomsAndWardrobeInit.Parrot tempPurchasedParrot = parrots[tempIndex];
			tempPurchasedParrot.seen = 1;
			tempPurchasedParrot.purchased = true;
			parrots[tempIndex] = tempPurchasedParrot;
			
			// Purchased indices are stored as one "#"-joined string, e.g. "3" after the first
			// purchase and "3#7" after the next; this method does not check for an index already
			// in the list.
			if( PlayerPrefs.HasKey( "Parrots" ) )
			{
				PlayerPrefs.SetString( "Parrots", PlayerPrefs.GetString( "Parrots" ) + "#" + tempIndex );
			}else
			{
				PlayerPrefs.SetString( "Parrots", tempIndex.ToString() );
			}

			if( VariablesManager.Instance.atLeastOneParrotBought == false )
			{
				VariablesManager.Instance.atLeastOneParrotBought = true;
			}
		}

		//Set new
		activeIndex_Parrots = tempIndex;

		// The active index is saved on every call, so it is kept even when only switching between
		// owned parrots.
		PlayerPrefs.SetInt( "AI_PARR", activeIndex_Parrots );
		PlayerPrefs.Save();

		if( VariablesManager.Instance.activeParrot.activeSelf == false )
		{
			VariablesManager.Instance.activeParrot.SetActive(true);
		}
		
		// Destroy only takes effect at the end of the frame, so DetachChildren removes the old
		// model from the hierarchy at once; otherwise the old one would still count as a child
		// alongside the new instance. Nothing is removed when the holder has zero or more than one
		// child.
		if( VariablesManager.Instance.activeParrot.transform.childCount == 1 )
		{
			Destroy( VariablesManager.Instance.activeParrot.transform.GetChild(0).gameObject );
			VariablesManager.Instance.activeParrot.transform.DetachChildren();
		}
		
		// tempParrotObject is set outside this method; the copy is parented under the holder with
		// zeroed local position and unit scale so it sits in the holder's place.
		GameObject tempParrot = (GameObject)Instantiate( tempParrotObject );
		tempParrot.transform.parent = VariablesManager.Instance.activeParrot.transform;
		tempParrot.transform.localPosition = Vector3.zero;
		tempParrot.transform.localScale = Vector3.one;
		// The Animator sits on the instance's first child, not on its root.
		tempParrot.transform.GetChild(0).GetComponent<Animator>().Play( "ParrotIdleGame" );
		parrotON = false;
	}


	/// <summary>
	/// Completes a parrot bought through an in-app purchase: the same button and parrot changes as
	/// a coin purchase, without deducting coins or granting experience.
	/// </summary>
	public void InappParrotBought() //************************* INAPP PARROT BUY ************************
	{
		activeRoomInterface.Find( "ButtonBuy/BgImageButtonBuy" ).gameObject.SetActive(false);
		activeRoomInterface.Find( "ButtonBuy/BgImageButtonBuyInapp" ).gameObject.SetActive(false);
		activeRoomInterface.Find( "ButtonBuy/BgImageSelection" ).gameObject.SetActive(true);
		activeRoomInterface.Find( "ButtonBuy/BgImageLocked" ).gameObject.SetActive(false);

		ActuallyBuyParrot( true );
		activeRoomInterface.Find( "ButtonBuy/BgImageSelection/OFF" ).GetComponent<Image>().enabled = false;
		activeRoomInterface.Find( "ButtonBuy/BgImageSelection/ON" ).GetComponent<Image>().enabled = true;
		parrotON = false;
		
		// Closes the locked popup if the purchase started from it, which also clears
		// buyingLockedItem.
		if( buyingLockedItem )
		{
			CloseLockedItemPopup();
		}
	
		SoundManager.Instance.Play_DrinkPotion();
	}

	public void DisableButtonIfBought( Button btn )
	{
	}
	

	/// <summary>
	/// Clears the locked-purchase flag and plays the "PopupDeparting" animation; the popup object
	/// stays active until TurnOffLockedItemPopup runs.
	/// </summary>
	public void CloseLockedItemPopup()
	{
		buyingLockedItem = false;
		Debug.Log( "active : " + activeRoomInterface.parent.name + ", only: " + activeRoomInterface.name );
		activeRoomInterface.Find( "BuyLockedItemPopup" ).GetComponent<Animator>().Play( "PopupDeparting" );
	}

	/// <summary>
	/// Deactivates the locked-item popup; the closing animation started by CloseLockedItemPopup
	/// runs while it is still active.
	/// </summary>
	public void TurnOffLockedItemPopup()
	{
		activeRoomInterface.Find( "BuyLockedItemPopup" ).gameObject.SetActive(false);
	}


	/// <summary>
	/// A switcher of 0 reads the active fitness equipment, and any other value the one at
	/// tempIndex.
	/// </summary>
	public void SetEquipmentIndicator( int switcher )   //0 active, 1 temp
	{
		if( switcher == 0 )	switcher = activeIndex_FitnessEquipment;
		else switcher = tempIndex;

		// A negative y marks equipment placed low and shows the bottom indicator; y of exactly
		// zero or above shows the top one.
		if( fitnessEquipment[ switcher ].position.y < 0f )
		{
			transform.Find( "FitnessShop/Indicators/EquipmentBottom" ).gameObject.SetActive( true );
			transform.Find( "FitnessShop/Indicators/EquipmentTop" ).gameObject.SetActive( false );
		}else
		{
			transform.Find( "FitnessShop/Indicators/EquipmentBottom" ).gameObject.SetActive( false );
			transform.Find( "FitnessShop/Indicators/EquipmentTop" ).gameObject.SetActive( true );
		}
		
		SoundManager.Instance.Play_ButtonClick4();
	}


	/// <summary>
	/// Counts, for each living room category, the items that are unseen (seen == 0) and already
	/// unlocked by level, shows each count on its badge and the sum on the living room category
	/// button, hiding any badge whose count is zero.
	/// </summary>
	public void SetNumberOfUnseenItems_LR()
	{
		int all = 0;
		int counter = 0;
		// The saved string always starts with "1" for index 0, and the loop appends only indices 1
		// onward, so item 0's own seen value is counted but never written.
		string seen = "1";
		for( int i = 0; i < livingRoomChairs.Count; i++ )
		{
			// Unseen items still locked by level are not counted, though their seen flag is saved
			// anyway.
			if( livingRoomChairs[i].seen == 0 && livingRoomChairs[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			// Example: seen values 0, 1, 0 give "1#1#0"; an empty list gives just "1" and a count
			// of zero.
			if( i > 0 )
				seen += "#" + livingRoomChairs[i].seen.ToString();
		}
		
		transform.Find( "LivingRoomShop/NewItemsChair/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		// all collects every category's count for the badge on the living room category button.
		all += counter;
		
		if( counter == 0 )
			transform.Find( "LivingRoomShop/NewItemsChair" ).gameObject.SetActive(false);
		else
			transform.Find( "LivingRoomShop/NewItemsChair" ).gameObject.SetActive(true);
		
		// Each category has its own PlayerPrefs key; the string holds one entry per item in list
		// order.
		PlayerPrefs.SetString( "LRCH_Seen", seen );
		
		// counter and seen are reset so each category is counted and saved independently.
		counter = 0;
		seen = "1";
		for( int i = 0; i < livingRoomCarpets.Count; i++ )
		{
			if( livingRoomCarpets[i].seen == 0 && livingRoomCarpets[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + livingRoomCarpets[i].seen.ToString();
		}
		
		transform.Find( "LivingRoomShop/NewItemsCarpet/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "LivingRoomShop/NewItemsCarpet" ).gameObject.SetActive(false);
		else
			transform.Find( "LivingRoomShop/NewItemsCarpet" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "LRCA_Seen", seen );

		counter = 0;
		seen = "1";
		for( int i = 0; i < livingRoomWallAccessories.Count; i++ )
		{
			if( livingRoomWallAccessories[i].seen == 0 && livingRoomWallAccessories[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + livingRoomWallAccessories[i].seen.ToString();
		}
		
		transform.Find( "LivingRoomShop/NewItemsPicture/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "LivingRoomShop/NewItemsPicture" ).gameObject.SetActive(false);
		else
			transform.Find( "LivingRoomShop/NewItemsPicture" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "LRWA_Seen", seen );

		counter = 0;
		seen = "1";
		for( int i = 0; i < livingRoomWallPatterns.Count; i++ )
		{
			if( livingRoomWallPatterns[i].seen == 0 && livingRoomWallPatterns[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + livingRoomWallPatterns[i].seen.ToString();
		}
		
		transform.Find( "LivingRoomShop/NewItemsWall/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "LivingRoomShop/NewItemsWall" ).gameObject.SetActive(false);
		else
			transform.Find( "LivingRoomShop/NewItemsWall" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "LRWP_Seen", seen );

		counter = 0;
		seen = "1";
		for( int i = 0; i < livingRoomTV.Count; i++ )
		{
			if( livingRoomTV[i].seen == 0 && livingRoomTV[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + livingRoomTV[i].seen.ToString();
		}
		
		transform.Find( "LivingRoomShop/NewItemsTV/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "LivingRoomShop/NewItemsTV" ).gameObject.SetActive(false);
		else
			transform.Find( "LivingRoomShop/NewItemsTV" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "LRTV_Seen", seen );

		// The category button shows the sum over all five living room categories.
		transform.Find( "ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle/NewItemsText" ).GetComponent<Text>().text = all.ToString();
		
		if( all == 0 )
			transform.Find( "ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle" ).gameObject.SetActive( false );
		else
			transform.Find( "ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle" ).gameObject.SetActive( true );
	}

	
	/// <summary>
	/// Same counting, badge and save pattern as SetNumberOfUnseenItems_LR, for the four kitchen
	/// categories and the kitchen category button.
	/// </summary>
	public void SetNumberOfUnseenItems_KI()
	{
		int all = 0;
		int counter = 0;
		// As in the living room version, entry 0 of each saved string is always "1".
		string seen = "1";
		for( int i = 0; i < kitchenFoodTrays.Count; i++ )
		{
			if( kitchenFoodTrays[i].seen == 0 && kitchenFoodTrays[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + kitchenFoodTrays[i].seen.ToString();
		}
		
		transform.Find( "KitchenShop/NewItemsFoodTray/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "KitchenShop/NewItemsFoodTray" ).gameObject.SetActive(false);
		else
			transform.Find( "KitchenShop/NewItemsFoodTray" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "KIFT_Seen", seen );

		counter = 0;
		seen = "1";
		for( int i = 0; i < kitchenFridges.Count; i++ )
		{
			if( kitchenFridges[i].seen == 0 && kitchenFridges[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + kitchenFridges[i].seen.ToString();
		}
		
		transform.Find( "KitchenShop/NewItemsFridge/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "KitchenShop/NewItemsFridge" ).gameObject.SetActive(false);
		else
			transform.Find( "KitchenShop/NewItemsFridge" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "KIFR_Seen", seen );

		counter = 0;
		seen = "1";
		for( int i = 0; i < kitchenTableCloth.Count; i++ )
		{
			if( kitchenTableCloth[i].seen == 0 && kitchenTableCloth[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + kitchenTableCloth[i].seen.ToString();
		}
		
		transform.Find( "KitchenShop/NewItemsTableCloth/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "KitchenShop/NewItemsTableCloth" ).gameObject.SetActive(false);
		else
			transform.Find( "KitchenShop/NewItemsTableCloth" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "KITC_Seen", seen );

		counter = 0;
		seen = "1";
		for( int i = 0; i < kitchenWallPatterns.Count; i++ )
		{
			if( kitchenWallPatterns[i].seen == 0 && kitchenWallPatterns[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + kitchenWallPatterns[i].seen.ToString();
		}
		
		transform.Find( "KitchenShop/NewItemsWall/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "KitchenShop/NewItemsWall" ).gameObject.SetActive(false);
		else
			transform.Find( "KitchenShop/NewItemsWall" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "KIWP_Seen", seen );

		// all is the total over the four kitchen categories.
		transform.Find( "ShopCategories/AnimationHolder/ButtonKitchen/RedCircle/NewItemsText" ).GetComponent<Text>().text = all.ToString();
		
		if( all == 0 )
			transform.Find( "ShopCategories/AnimationHolder/ButtonKitchen/RedCircle" ).gameObject.SetActive( false );
		else
			transform.Find( "ShopCategories/AnimationHolder/ButtonKitchen/RedCircle" ).gameObject.SetActive( true );
	}
	
	/// <summary>
	/// Same pattern for the three fitness categories, including the equipment list that
	/// SetEquipmentIndicator reads.
	/// </summary>
	public void SetNumberOfUnseenItems_FI()
	{
		int all = 0;
		int counter = 0;
		// As in the other rooms, entry 0 of each saved string is always "1".
		string seen = "1";
		for( int i = 0; i < fitnessEquipment.Count; i++ )
		{
			if( fitnessEquipment[i].seen == 0 && fitnessEquipment[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + fitnessEquipment[i].seen.ToString();
		}
		
		transform.Find( "FitnessShop/NewItemsEquipment/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "FitnessShop/NewItemsEquipment" ).gameObject.SetActive(false);
		else
			transform.Find( "FitnessShop/NewItemsEquipment" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "FIEQ_Seen", seen );

		counter = 0;
		seen = "1";
		for( int i = 0; i < fitnessWeights.Count; i++ )
		{
			if( fitnessWeights[i].seen == 0 && fitnessWeights[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + fitnessWeights[i].seen.ToString();
		}
		
		transform.Find( "FitnessShop/NewItemsWeights/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "FitnessShop/NewItemsWeights" ).gameObject.SetActive(false);
		else
			transform.Find( "FitnessShop/NewItemsWeights" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "FIWE_Seen", seen );

		counter = 0;
		seen = "1";
		for( int i = 0; i < fitnessWallPatterns.Count; i++ )
		{
			if( fitnessWallPatterns[i].seen == 0 && fitnessWallPatterns[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + fitnessWallPatterns[i].seen.ToString();
		}
		
		transform.Find( "FitnessShop/NewItemsWall/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "FitnessShop/NewItemsWall" ).gameObject.SetActive(false);
		else
			transform.Find( "FitnessShop/NewItemsWall" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "FIWP_Seen", seen );

		// all is the total over the three fitness categories.
		transform.Find( "ShopCategories/AnimationHolder/ButtonFitness/RedCircle/NewItemsText" ).GetComponent<Text>().text = all.ToString();
		
		if( all == 0 )
			transform.Find( "ShopCategories/AnimationHolder/ButtonFitness/RedCircle" ).gameObject.SetActive( false );
		else
			transform.Find( "ShopCategories/AnimationHolder/ButtonFitness/RedCircle" ).gameObject.SetActive( true );
	}
	
	
	/// <summary>
	/// Same pattern for the four bedroom categories and the bedroom category button.
	/// </summary>
	public void SetNumberOfUnseenItems_BE()
	{
		int all = 0;
		int counter = 0;
		// As in the other rooms, entry 0 of each saved string is always "1".
		string seen = "1";
		for( int i = 0; i < bedroomLamps.Count; i++ )
		{
			if( bedroomLamps[i].seen == 0 && bedroomLamps[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + bedroomLamps[i].seen.ToString();
		}
		
		transform.Find( "BedroomShop/NewItemsLamp/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "BedroomShop/NewItemsLamp" ).gameObject.SetActive(false);
		else
			transform.Find( "BedroomShop/NewItemsLamp" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "BELA_Seen", seen );

		counter = 0;
		seen = "1";
		for( int i = 0; i < bedroomShelves.Count; i++ )
		{
			if( bedroomShelves[i].seen == 0 && bedroomShelves[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + bedroomShelves[i].seen.ToString();
		}
		
		transform.Find( "BedroomShop/NewItemsShelf/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "BedroomShop/NewItemsShelf" ).gameObject.SetActive(false);
		else
			transform.Find( "BedroomShop/NewItemsShelf" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "BESH_Seen", seen );

		counter = 0;
		seen = "1";
		for( int i = 0; i < bedroomBedSheets.Count; i++ )
		{
			if( bedroomBedSheets[i].seen == 0 && bedroomBedSheets[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + bedroomBedSheets[i].seen.ToString();
		}
		
		transform.Find( "BedroomShop/NewItemsBedSheets/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "BedroomShop/NewItemsBedSheets" ).gameObject.SetActive(false);
		else
			transform.Find( "BedroomShop/NewItemsBedSheets" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "BEBS_Seen", seen );

		counter = 0;
		seen = "1";
		for( int i = 0; i < bedroomWallPatterns.Count; i++ )
		{
			if( bedroomWallPatterns[i].seen == 0 && bedroomWallPatterns[i].requiredLevel <= VariablesManager.level )
			{
				counter ++;
			}
			
			if( i > 0 )
				seen += "#" + bedroomWallPatterns[i].seen.ToString();
		}
		
		transform.Find( "BedroomShop/NewItemsWall/NewItemsText" ).GetComponent<Text>().text = counter.ToString();
		all += counter;
		
		if( counter == 0 )
			transform.Find( "BedroomShop/NewItemsWall" ).gameObject.SetActive(false);
		else
			transform.Find( "BedroomShop/NewItemsWall" ).gameObject.SetActive(true);
		
		PlayerPrefs.SetString( "BEWP_Seen", seen );

		// all is the total over the four bedroom categories.
		transform.Find( "ShopCategories/AnimationHolder/ButtonBedroom/RedCircle/NewItemsText" ).GetComponent<Text>().text = all.ToString();
		
		if( all == 0 )
			transform.Find( "ShopCategories/AnimationHolder/ButtonBedroom/RedCircle" ).gameObject.SetActive( false );
		else
			transform.Find( "ShopCategories/AnimationHolder/ButtonBedroom/RedCircle" ).gameObject.SetActive( true );
	}

}
