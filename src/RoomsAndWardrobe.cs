/*
 * Holds this scene's catalogue of room furnishings, wardrobe items and parrots, and restores from
 * PlayerPrefs which of them the player owns, is using and has already seen. Start copies every
 * list from the RoomsAndWardrobeInit singleton. CheckForBoughtItems then parses the saved strings
 * into each item's purchased and seen fields and reads the active indexes. Only after that does
 * Start flag parrot ownership, find the first weight mesh by name under the gym weight object, and
 * call SetInitialItems. On a first run each missing ownership key gets a default set that is also
 * saved, and PlayerPrefs.Save at the end of the check writes it out.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class RoomsAndWardrobe : MonoBehaviour 
{
	/// <summary>
	/// Awake fills the cached field. If this is read earlier, or while the field is null, the
	/// getter searches the loaded scene for the component and caches the result, so it yields null
	/// when no such component exists.
	/// </summary>
	public static RoomsAndWardrobe Instance
	{
		get
		{
			if (RoomsAndWardrobe.instance == null)
			{
				RoomsAndWardrobe.instance = (FindObjectOfType(typeof(RoomsAndWardrobe)) as RoomsAndWardrobe);
			}
			return RoomsAndWardrobe.instance;
		}
	}

	/// <summary>
	/// Backing field shared by Awake and the Instance getter. It is static, so every caller sees
	/// the same component.
	/// </summary>
	private static RoomsAndWardrobe instance;

	public Transform LivingRoom;

	public Transform Kitchen;

	public Transform Fitness;

	public Transform Bedroom;

	public SkinnedMeshRenderer pet;

	public Material skin;

	public Renderer eyes;

	public Transform head;

	public Transform parrotSlot;

	public Transform selected_LivingRoom;

	public Transform selected_Kitchen;

	public Transform selected_Fitness;

	public Transform selected_Bedroom;

	public Transform selected_Wardrobe;

	public Transform references;

	public Transform icon1;

	public Transform icon2;

	public Transform icon3;

	public Text name1;

	public Text name2;

	public Text name3;

	/// <summary>
	/// Start replaces each of these catalogue lists with a fresh copy of the matching
	/// RoomsAndWardrobeInit list, so what the Inspector holds here does not survive Start. An
	/// item's position in its list is the index stored in the saved strings and in the active-index
	/// fields.
	/// </summary>
	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> livingRoomChairs;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> livingRoomCarpets;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> livingRoomWallAccessories;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> livingRoomWallPatterns;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> livingRoomTV;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> kitchenFoodTrays;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> kitchenFridges;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> kitchenTableCloth;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> kitchenWallPatterns;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> fitnessEquipment;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> fitnessWeights;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> fitnessWallPatterns;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> bedroomLamps;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> bedroomShelves;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> bedroomBedSheets;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem> bedroomWallPatterns;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.WardrobeItem> headItems;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.WardrobeItem> eyesItems;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.WardrobeItem> skinItems;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.WardrobeItem> clothesItems;

	public System.Collections.Generic.List<RoomsAndWardrobeInit.Parrot> parrots;

	/// <summary>
	/// Each active index is a position in the matching list. CheckForBoughtItems loads it from its
	/// AI_ key and leaves the field at its current value (0 unless set elsewhere) when the key is
	/// absent, which selects the first item.
	/// </summary>
	[HideInInspector]
	public int activeIndex_LivingRoomChairs;

	[HideInInspector]
	public int activeIndex_LivingRoomCarpets;

	[HideInInspector]
	public int activeIndex_LivingRoomWallAccessories;

	[HideInInspector]
	public int activeIndex_LivingRoomWallPatterns;

	[HideInInspector]
	public int activeIndex_LivingRoomTV;

	[HideInInspector]
	public int activeIndex_KitchenFoodTrays;

	[HideInInspector]
	public int activeIndex_KitchenFridge;

	[HideInInspector]
	public int activeIndex_KitchenTableCloth;

	[HideInInspector]
	public int activeIndex_KitchenWallPatterns;

	[HideInInspector]
	public int activeIndex_FitnessEquipment;

	[HideInInspector]
	public int activeIndex_FitnessWeights;

	[HideInInspector]
	public int activeIndex_FitnessWallPatterns;

	[HideInInspector]
	public int activeIndex_BedroomLamps;

	[HideInInspector]
	public int activeIndex_BedroomShelves;

	[HideInInspector]
	public int activeIndex_BedroomBedSheets;

	[HideInInspector]
	public int activeIndex_BedroomWallPatterns;

	[HideInInspector]
	public int activeIndex_WardrobeEyes;

	[HideInInspector]
	public int activeIndex_WardrobeSkin;

	[HideInInspector]
	public Category shopItemCategory;

	[HideInInspector]
	public int tempIndex;

	[HideInInspector]
	public Transform activeRoomInterface;

	[HideInInspector]
	public GameObject tempHeadObject;

	[HideInInspector]
	public GameObject tempParrotObject;

	[HideInInspector]
	public GameObject tempWeightMesh;

	[HideInInspector]
	public bool buyingLockedItem;

	[HideInInspector]
	public bool earCovered;

	[HideInInspector]
	public bool parrotON;

	[HideInInspector]
	public string boughtItemForAnalytics;

	/// <summary>
	/// Registers this component during Awake, which Unity runs before Start, so other scripts'
	/// Start methods can read Instance without falling back to the scene search.
	/// </summary>
	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		//each visit of the main scene starts from the catalogue that the splash loaded
		RoomsAndWardrobeInit catalogue = RoomsAndWardrobeInit.Instance;
		// Each list is a new List built from the catalogue's list, so putting a changed item into
		// a slot here never replaces the slot in the catalogue's list. The marks set below are
		// applied to these copies.
		livingRoomChairs = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.livingRoomChairs);
		livingRoomCarpets = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.livingRoomCarpets);
		livingRoomWallAccessories = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.livingRoomWallAccessories);
		livingRoomWallPatterns = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.livingRoomWallPatterns);
		livingRoomTV = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.livingRoomTV);
		kitchenFoodTrays = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.kitchenFoodTrays);
		kitchenFridges = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.kitchenFridges);
		kitchenTableCloth = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.kitchenTableCloth);
		kitchenWallPatterns = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.kitchenWallPatterns);
		fitnessEquipment = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.fitnessEquipment);
		fitnessWeights = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.fitnessWeights);
		fitnessWallPatterns = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.fitnessWallPatterns);
		bedroomLamps = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.bedroomLamps);
		bedroomShelves = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.bedroomShelves);
		bedroomBedSheets = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.bedroomBedSheets);
		bedroomWallPatterns = new System.Collections.Generic.List<RoomsAndWardrobeInit.RoomItem>(catalogue.bedroomWallPatterns);
		skinItems = new System.Collections.Generic.List<RoomsAndWardrobeInit.WardrobeItem>(catalogue.skinItems);
		eyesItems = new System.Collections.Generic.List<RoomsAndWardrobeInit.WardrobeItem>(catalogue.eyesItems);
		clothesItems = new System.Collections.Generic.List<RoomsAndWardrobeInit.WardrobeItem>(catalogue.clothesItems);
		headItems = new System.Collections.Generic.List<RoomsAndWardrobeInit.WardrobeItem>(catalogue.headItems);
		parrots = new System.Collections.Generic.List<RoomsAndWardrobeInit.Parrot>(catalogue.parrots);

		// Must come before the parrot loop, because this call is what sets the purchased flags
		// that loop reads.
		CheckForBoughtItems();

		// Sets the shared flag when any parrot is owned. The flag is only ever set to true here,
		// never cleared.
		for (int i = 0; i < parrots.Count; i++) {
			if (parrots [i].purchased) {
				VariablesManager.Instance.atLeastOneParrotBought = true;
			}
		}

		//the first weights are in the scene already
		tempWeightMesh = Gestures.Instance.gymWeight.transform.Find (fitnessWeights [0].weightMesh.name).gameObject;

		// Runs last, once ownership, active indexes and seen values are all in place.
		SetInitialItems();
	}

	/// <summary>
	/// Rebuilds ownership, selection and seen state from PlayerPrefs. Ownership keys hold
	/// underscore-separated tokens made of a two-letter code, '#', and a list index, for example
	/// "CH#0_CA#2_WP#12". int.Parse throws on a non-numeric tail, and the list indexer throws for
	/// an index past the end of its list; either one ends the method before the remaining keys are
	/// read.
	/// </summary>
	void CheckForBoughtItems()
	{
		// Scratch copies used for a read, change and write-back of each list element. Writing the
		// changed copy back into the list slot is what keeps the change when the element type is a
		// struct.
		RoomsAndWardrobeInit.RoomItem ri;
		RoomsAndWardrobeInit.WardrobeItem wai;
		RoomsAndWardrobeInit.Parrot p;

		//mark them all as purchased
		//LIVING room
		if (PlayerPrefs.HasKey("LivingRoomItems")) {
			// Split('_') gives one token per owned item. A token that contains none of the codes
			// below is skipped.
			string[] itemsLivingRoom = PlayerPrefs.GetString("LivingRoomItems").Split('_');
			int itemIndex = 0;
			for (int i = 0; i < itemsLivingRoom.Length; i++) {
				// Codes are tested in this order and the first code the token contains wins. The
				// codes of one room must therefore not appear inside another token of the same
				// key.
				if (itemsLivingRoom [i].Contains ("CH")) {
					// Substring(3) drops the two letters and the '#', so "CH#3" gives 3 and
					// "CH#14" gives 14.
					itemIndex = int.Parse(itemsLivingRoom [i].Substring (3));
					ri = livingRoomChairs [itemIndex];
					ri.purchased = true;
					livingRoomChairs [itemIndex] = ri;
				} else if (itemsLivingRoom [i].Contains ("CA")) {
					itemIndex = int.Parse(itemsLivingRoom [i].Substring (3));
					ri = livingRoomCarpets [itemIndex];
					ri.purchased = true;
					livingRoomCarpets [itemIndex] = ri;
				} else if (itemsLivingRoom [i].Contains ("WA")) {
					itemIndex = int.Parse(itemsLivingRoom [i].Substring (3));
					ri = livingRoomWallAccessories [itemIndex];
					ri.purchased = true;
					livingRoomWallAccessories [itemIndex] = ri;
				} else if (itemsLivingRoom [i].Contains ("WP")) {
					itemIndex = int.Parse(itemsLivingRoom [i].Substring (3));
					ri = livingRoomWallPatterns [itemIndex];
					ri.purchased = true;
					livingRoomWallPatterns [itemIndex] = ri;
				} else if (itemsLivingRoom [i].Contains ("TV")) {
					itemIndex = int.Parse(itemsLivingRoom [i].Substring (3));
					ri = livingRoomTV [itemIndex];
					ri.purchased = true;
					livingRoomTV [itemIndex] = ri;
				}
			}
		} else {
			// First run with no living-room key. Index 0 of each category is owned, plus wall
			// patterns 0 through 3. Each list must hold at least that many items, or the indexer
			// throws.
			ri = livingRoomChairs [0];
			ri.purchased = true;
			livingRoomChairs [0] = ri;
			ri = livingRoomCarpets [0];
			ri.purchased = true;
			livingRoomCarpets [0] = ri;
			ri = livingRoomWallAccessories [0];
			ri.purchased = true;
			livingRoomWallAccessories [0] = ri;
			ri = livingRoomWallPatterns [0];
			ri.purchased = true;
			livingRoomWallPatterns [0] = ri;
			ri = livingRoomWallPatterns [1];
			ri.purchased = true;
			livingRoomWallPatterns [1] = ri;
			ri = livingRoomWallPatterns [2];
			ri.purchased = true;
			livingRoomWallPatterns [2] = ri;
			ri = livingRoomWallPatterns [3];
			ri.purchased = true;
			livingRoomWallPatterns [3] = ri;
			ri = livingRoomTV [0];
			ri.purchased = true;
			livingRoomTV [0] = ri;
			// The saved string lists exactly the items marked above, so the next launch takes the
			// parsing branch and arrives at the same ownership.
			PlayerPrefs.SetString("LivingRoomItems", "CH#0_CA#0_WA#0_WP#0_WP#1_WP#2_WP#3_TV#0");
		}

		//KITCHEN
		if (PlayerPrefs.HasKey("KitchenItems")) {
			// Same token format as the living room, with the codes FT, FR, TC and WP. Here WP
			// indexes kitchenWallPatterns, because each room has its own key.
			string[] itemsKitchen = PlayerPrefs.GetString("KitchenItems").Split('_');
			int itemIndex = 0;
			for (int i = 0; i < itemsKitchen.Length; i++) {
				if (itemsKitchen [i].Contains ("FT")) {
					itemIndex = int.Parse(itemsKitchen [i].Substring (3));
					ri = kitchenFoodTrays[itemIndex];
					ri.purchased = true;
					kitchenFoodTrays [itemIndex] = ri;
				} else if (itemsKitchen [i].Contains ("FR")) {
					itemIndex = int.Parse(itemsKitchen [i].Substring (3));
					ri = kitchenFridges [itemIndex];
					ri.purchased = true;
					kitchenFridges [itemIndex] = ri;
				} else if (itemsKitchen [i].Contains ("TC")) {
					itemIndex = int.Parse(itemsKitchen [i].Substring (3));
					ri = kitchenTableCloth [itemIndex];
					ri.purchased = true;
					kitchenTableCloth [itemIndex] = ri;
				} else if (itemsKitchen [i].Contains ("WP")) {
					itemIndex = int.Parse(itemsKitchen [i].Substring (3));
					ri = kitchenWallPatterns [itemIndex];
					ri.purchased = true;
					kitchenWallPatterns [itemIndex] = ri;
				}
			}
		} else {
			// Same default set as the living room: the first item of every kitchen list plus wall
			// patterns 0 to 3.
			ri = kitchenFoodTrays [0];
			ri.purchased = true;
			kitchenFoodTrays [0] = ri;
			ri = kitchenFridges [0];
			ri.purchased = true;
			kitchenFridges [0] = ri;
			ri = kitchenTableCloth [0];
			ri.purchased = true;
			kitchenTableCloth [0] = ri;
			ri = kitchenWallPatterns [0];
			ri.purchased = true;
			kitchenWallPatterns [0] = ri;
			ri = kitchenWallPatterns [1];
			ri.purchased = true;
			kitchenWallPatterns [1] = ri;
			ri = kitchenWallPatterns [2];
			ri.purchased = true;
			kitchenWallPatterns [2] = ri;
			ri = kitchenWallPatterns [3];
			ri.purchased = true;
			kitchenWallPatterns [3] = ri;
			PlayerPrefs.SetString("KitchenItems", "FT#0_FR#0_TC#0_WP#0_WP#1_WP#2_WP#3");
		}
	
		//FITNESS
		if (PlayerPrefs.HasKey("FitnessItems")) {
			// Fitness tokens use EQ for equipment, WE for weights and WP for this room's wall
			// patterns.
			string[] itemsFitness = PlayerPrefs.GetString("FitnessItems").Split('_');
			int itemIndex = 0;
			for (int i = 0; i < itemsFitness.Length; i++) {
				if (itemsFitness [i].Contains ("EQ")) {
					itemIndex = int.Parse(itemsFitness [i].Substring (3));
					ri = fitnessEquipment[itemIndex];
					ri.purchased = true;
					fitnessEquipment [itemIndex] = ri;
				} else if (itemsFitness [i].Contains ("WE")) {
					itemIndex = int.Parse(itemsFitness [i].Substring (3));
					ri = fitnessWeights [itemIndex];
					ri.purchased = true;
					fitnessWeights [itemIndex] = ri;
				} else if (itemsFitness [i].Contains ("WP")) {
					itemIndex = int.Parse(itemsFitness [i].Substring (3));
					ri = fitnessWallPatterns [itemIndex];
					ri.purchased = true;
					fitnessWallPatterns [itemIndex] = ri;
				}
			}
		} else {
			// The default includes fitnessWeights[0], the item whose mesh name Start looks up
			// after this method returns.
			ri = fitnessEquipment [0];
			ri.purchased = true;
			fitnessEquipment [0] = ri;
			ri = fitnessWeights [0];
			ri.purchased = true;
			fitnessWeights [0] = ri;
			ri = fitnessWallPatterns [0];
			ri.purchased = true;
			fitnessWallPatterns [0] = ri;
			ri = fitnessWallPatterns [1];
			ri.purchased = true;
			fitnessWallPatterns [1] = ri;
			ri = fitnessWallPatterns [2];
			ri.purchased = true;
			fitnessWallPatterns [2] = ri;
			ri = fitnessWallPatterns [3];
			ri.purchased = true;
			fitnessWallPatterns [3] = ri;
			PlayerPrefs.SetString("FitnessItems", "EQ#0_WE#0_WP#0_WP#1_WP#2_WP#3");
		}

		//BEDROOM
		if (PlayerPrefs.HasKey("BedroomItems")) {
			// Bedroom tokens use LA for lamps, SH for shelves, BS for bed sheets and WP for this
			// room's wall patterns.
			string[] itemsBedroom = PlayerPrefs.GetString("BedroomItems").Split('_');
			int itemIndex = 0;
			for (int i = 0; i < itemsBedroom.Length; i++) {
				if (itemsBedroom [i].Contains ("LA")) {
					itemIndex = int.Parse(itemsBedroom [i].Substring (3));
					ri = bedroomLamps[itemIndex];
					ri.purchased = true;
					bedroomLamps [itemIndex] = ri;
				} else if (itemsBedroom [i].Contains ("SH")) {
					itemIndex = int.Parse(itemsBedroom [i].Substring (3));
					ri = bedroomShelves [itemIndex];
					ri.purchased = true;
					bedroomShelves [itemIndex] = ri;
				} else if (itemsBedroom [i].Contains ("BS")) {
					itemIndex = int.Parse(itemsBedroom [i].Substring (3));
					ri = bedroomBedSheets [itemIndex];
					ri.purchased = true;
					bedroomBedSheets [itemIndex] = ri;
				} else if (itemsBedroom [i].Contains ("WP")) {
					itemIndex = int.Parse(itemsBedroom [i].Substring (3));
					ri = bedroomWallPatterns [itemIndex];
					ri.purchased = true;
					bedroomWallPatterns [itemIndex] = ri;
				}
			}
		} else {
			// Same default shape as the other rooms: the first lamp, shelf and bed sheet, plus
			// wall patterns 0 to 3.
			ri = bedroomLamps [0];
			ri.purchased = true;
			bedroomLamps [0] = ri;
			ri = bedroomShelves [0];
			ri.purchased = true;
			bedroomShelves [0] = ri;
			ri = bedroomBedSheets [0];
			ri.purchased = true;
			bedroomBedSheets [0] = ri;
			ri = bedroomWallPatterns [0];
			ri.purchased = true;
			bedroomWallPatterns [0] = ri;
			ri = bedroomWallPatterns [1];
			ri.purchased = true;
			bedroomWallPatterns [1] = ri;
			ri = bedroomWallPatterns [2];
			ri.purchased = true;
			bedroomWallPatterns [2] = ri;
			ri = bedroomWallPatterns [3];
			ri.purchased = true;
			bedroomWallPatterns [3] = ri;
			PlayerPrefs.SetString("BedroomItems", "LA#0_SH#0_BS#0_WP#0_WP#1_WP#2_WP#3");
		}

		//WARDROBE
		if (PlayerPrefs.HasKey("WardrobeItems")) {
			// Wardrobe tokens use SK for skinItems, CL for clothesItems, HE for headItems and EY
			// for eyesItems.
			string[] itemsWardrobe = PlayerPrefs.GetString("WardrobeItems").Split('_');
			int itemIndex = 0;
			for (int i = 0; i < itemsWardrobe.Length; i++) {
				if (itemsWardrobe [i].Contains ("SK")) {
					itemIndex = int.Parse(itemsWardrobe [i].Substring (3));
					wai = skinItems[itemIndex];
					wai.purchased = true;
					skinItems [itemIndex] = wai;
				} else if (itemsWardrobe [i].Contains ("CL")) {
					itemIndex = int.Parse(itemsWardrobe [i].Substring (3));
					wai = clothesItems [itemIndex];
					wai.purchased = true;
					clothesItems [itemIndex] = wai;
				} else if (itemsWardrobe [i].Contains ("HE")) {
					itemIndex = int.Parse(itemsWardrobe [i].Substring (3));
					wai = headItems [itemIndex];
					wai.purchased = true;
					headItems [itemIndex] = wai;
				} else if (itemsWardrobe [i].Contains ("EY")) {
					itemIndex = int.Parse(itemsWardrobe [i].Substring (3));
					wai = eyesItems [itemIndex];
					wai.purchased = true;
					eyesItems [itemIndex] = wai;
				}
			}
		} else {
			// Only skin 0 and eyes 0 are owned by default. Clothes and head items start with none
			// owned, so their lists may be empty without breaking this branch.
			wai = skinItems[0];
			wai.purchased = true;
			skinItems [0] = wai;
			wai = eyesItems [0];
			wai.purchased = true;
			eyesItems [0] = wai;
			PlayerPrefs.SetString("WardrobeItems", "SK#0_EY#0");
		}

		//PARROTS
		if (PlayerPrefs.HasKey("Parrots")) {
			//formated as strings 3#15#5#12 etc
			string[] itemsParrots = PlayerPrefs.GetString("Parrots").Split('#');
			int itemIndex = 0;
			// Split on an empty string gives one empty token, which int.Parse would reject. An
			// empty saved value is therefore skipped and means no parrot is owned. Otherwise each
			// '#'-separated number is a parrot index, so "0#2" marks parrots 0 and 2.
			if (PlayerPrefs.GetString("Parrots").Equals (string.Empty) == false) {
				for (int i = 0; i < itemsParrots.Length; i++) {
					itemIndex = int.Parse (itemsParrots [i]);
					p = parrots [itemIndex];
					p.purchased = true;
					parrots [itemIndex] = p;
				}
			}
		} else if (GlobalVariables.parrotBought) {
			//for backwards compatiblity for all players, if parrot was bought it will be saved to our new system
			int parrotIndex = -1;
			// Searches for the parrot whose price string is "inapp". The loop does not stop at a
			// match, so if several parrots have that price the last one is used.
			bool parrotWasFound = false;
			for (int i = 0; i < parrots.Count; i++) {
				if (parrots [i].price.Equals ("inapp")) {
					parrotWasFound = true;
					parrotIndex = i;
				}
			}
			// Nothing is saved when no parrot carries that price. The Parrots key then stays
			// missing, and this branch runs again on the next launch while the global flag is set.
			if (parrotWasFound) {
				p = parrots [parrotIndex];
				p.purchased = true;
				parrots [parrotIndex] = p;
				// Saved as a single index such as "4", the same format the branch above parses, so
				// later launches go through that branch instead.
				PlayerPrefs.SetString("Parrots", parrotIndex.ToString());
			}
		}

		//mark current items as active
		if (PlayerPrefs.HasKey("AI_LRCH")) {
			// Each AI_ key holds one int, a position in the matching list. The four letters after
			// AI_ name the room and category: LR, KI, FI, BE or WA, followed by the same category
			// codes used in the ownership tokens.
			activeIndex_LivingRoomChairs = PlayerPrefs.GetInt("AI_LRCH");
		}

		if (PlayerPrefs.HasKey("AI_LRCA")) {
			activeIndex_LivingRoomCarpets = PlayerPrefs.GetInt("AI_LRCA");
		}

		if (PlayerPrefs.HasKey("AI_LRWA")) {
			activeIndex_LivingRoomWallAccessories = PlayerPrefs.GetInt("AI_LRWA");
		}

		if (PlayerPrefs.HasKey("AI_LRWP")) {
			activeIndex_LivingRoomWallPatterns = PlayerPrefs.GetInt("AI_LRWP");
		}

		if (PlayerPrefs.HasKey("AI_LRTV")) {
			activeIndex_LivingRoomTV = PlayerPrefs.GetInt("AI_LRTV");
		}

		// Kitchen selections: AI_KIFT for food trays, AI_KIFR for fridges, AI_KITC for table
		// cloths and AI_KIWP for wall patterns.
		if (PlayerPrefs.HasKey("AI_KIFT")) {
			activeIndex_KitchenFoodTrays = PlayerPrefs.GetInt("AI_KIFT");
		}

		if (PlayerPrefs.HasKey("AI_KIFR")) {
			activeIndex_KitchenFridge = PlayerPrefs.GetInt("AI_KIFR");
		}

		if (PlayerPrefs.HasKey("AI_KITC")) {
			activeIndex_KitchenTableCloth = PlayerPrefs.GetInt("AI_KITC");
		}

		if (PlayerPrefs.HasKey("AI_KIWP")) {
			activeIndex_KitchenWallPatterns = PlayerPrefs.GetInt("AI_KIWP");
		}

		// Fitness selections follow the same pattern, with EQ, WE and WP after AI_FI.
		if (PlayerPrefs.HasKey("AI_FIEQ")) {
			activeIndex_FitnessEquipment = PlayerPrefs.GetInt("AI_FIEQ");
		}

		if (PlayerPrefs.HasKey("AI_FIWE")) {
			activeIndex_FitnessWeights = PlayerPrefs.GetInt("AI_FIWE");
		}

		if (PlayerPrefs.HasKey("AI_FIWP")) {
			activeIndex_FitnessWallPatterns = PlayerPrefs.GetInt("AI_FIWP");
		}

		// Bedroom selections use AI_BE followed by LA, SH, BS or WP.
		if (PlayerPrefs.HasKey("AI_BELA")) {
			activeIndex_BedroomLamps = PlayerPrefs.GetInt("AI_BELA");
		}

		if (PlayerPrefs.HasKey("AI_BESH")) {
			activeIndex_BedroomShelves = PlayerPrefs.GetInt("AI_BESH");
		}

		if (PlayerPrefs.HasKey("AI_BEBS")) {
			activeIndex_BedroomBedSheets = PlayerPrefs.GetInt("AI_BEBS");
		}

		if (PlayerPrefs.HasKey("AI_BEWP")) {
			activeIndex_BedroomWallPatterns = PlayerPrefs.GetInt("AI_BEWP");
		}

		// Wardrobe selections use AI_WA followed by SK, CL, HE or EY. The parrot selection uses
		// AI_PARR.
		if (PlayerPrefs.HasKey("AI_WASK")) {
			activeIndex_WardrobeSkin = PlayerPrefs.GetInt("AI_WASK");
		}
		if (PlayerPrefs.HasKey("AI_WACL")) {
			activeIndex_WardrobeClothes = PlayerPrefs.GetInt("AI_WACL");
		}
		if (PlayerPrefs.HasKey("AI_WAHE")) {
			activeIndex_WardrobeHead = PlayerPrefs.GetInt("AI_WAHE");
		}
		if (PlayerPrefs.HasKey("AI_WAEY")) {
			activeIndex_WardrobeEyes = PlayerPrefs.GetInt("AI_WAEY");
		}
		if (PlayerPrefs.HasKey("AI_PARR")) {
			activeIndex_Parrots = PlayerPrefs.GetInt("AI_PARR");
		}
     
		//mark those we have seen before
		if (PlayerPrefs.HasKey("LRCH_Seen")) {
			// A seen string holds one int per list position, separated by '#'. With "1#0#1" and
			// five chairs, chairs 0 to 2 get 1, 0 and 1, and chairs 3 and 4 keep the value copied
			// from the catalogue. Entries beyond the end of the list are never read.
			string[] LRCHs = PlayerPrefs.GetString ("LRCH_Seen").Split ('#');
			for (int i = 0; i < livingRoomChairs.Count; i++) {
				ri = livingRoomChairs [i];
				if (i < LRCHs.Length) {
					ri.seen = int.Parse (LRCHs [i]);
				}
				livingRoomChairs [i] = ri;
			}
		} else {
			// With no saved string, only the first chair is set to seen = 1. The others keep their
			// catalogue value.
			ri = livingRoomChairs [0];
			ri.seen = 1;
			livingRoomChairs [0] = ri;
		}

		if (PlayerPrefs.HasKey("LRCA_Seen")) {
			string[] LRCAs = PlayerPrefs.GetString ("LRCA_Seen").Split ('#');
			for (int i = 0; i < livingRoomCarpets.Count; i++) {
				ri = livingRoomCarpets [i];
				if (i < LRCAs.Length) {
					ri.seen = int.Parse (LRCAs [i]);
				}
				livingRoomCarpets [i] = ri;
			}
		} else {
			ri = livingRoomCarpets [0];
			ri.seen = 1;
			livingRoomCarpets [0] = ri;
		}

		if (PlayerPrefs.HasKey("LRWA_Seen")) {
			string[] LRWAs = PlayerPrefs.GetString ("LRWA_Seen").Split ('#');
			for (int i = 0; i < livingRoomWallAccessories.Count; i++) {
				ri = livingRoomWallAccessories [i];
				if (i < LRWAs.Length) {
					ri.seen = int.Parse (LRWAs [i]);
				}
				livingRoomWallAccessories [i] = ri;
			}
		} else {
			ri = livingRoomWallAccessories [0];
			ri.seen = 1;
			livingRoomWallAccessories [0] = ri;
		}

		if (PlayerPrefs.HasKey("LRWP_Seen")) {
			string[] LRWPs = PlayerPrefs.GetString ("LRWP_Seen").Split ('#');
			for (int i = 0; i < livingRoomWallPatterns.Count; i++) {
				ri = livingRoomWallPatterns [i];
				if (i < LRWPs.Length) {
					ri.seen = int.Parse (LRWPs [i]);
				}
				livingRoomWallPatterns [i] = ri;
			}
		} else {
			ri = livingRoomWallPatterns [0];
			ri.seen = 1;
			livingRoomWallPatterns [0] = ri;
		}

		// The TV list follows the same rule: saved values by position, or only index 0 marked seen
		// on a first run.
		if (PlayerPrefs.HasKey("LRTV_Seen")) {
			string[] LRTVSeen = PlayerPrefs.GetString ("LRTV_Seen").Split ('#');
			for (int i = 0; i < livingRoomTV.Count; i++) {
				ri = livingRoomTV [i];
				if (i < LRTVSeen.Length) {
					ri.seen = int.Parse (LRTVSeen [i]);
				}
				livingRoomTV [i] = ri;
			}
		} else {
			ri = livingRoomTV [0];
			ri.seen = 1;
			livingRoomTV [0] = ri;
		}

		// The kitchen lists use the KIFT, KIFR, KITC and KIWP seen strings in the same positional
		// format.
		if (PlayerPrefs.HasKey("KIFT_Seen")) {
			string[] KIFTs = PlayerPrefs.GetString ("KIFT_Seen").Split ('#');
			for (int i = 0; i < kitchenFoodTrays.Count; i++) {
				ri = kitchenFoodTrays [i];
				if (i < KIFTs.Length) {
					ri.seen = int.Parse (KIFTs [i]);
				}
				kitchenFoodTrays [i] = ri;
			}
		} else {
			ri = kitchenFoodTrays [0];
			ri.seen = 1;
			kitchenFoodTrays [0] = ri;
		}

		if (PlayerPrefs.HasKey("KIFR_Seen")) {
			string[] KIFRSeen = PlayerPrefs.GetString ("KIFR_Seen").Split ('#');
			for (int i = 0; i < kitchenFridges.Count; i++) {
				ri = kitchenFridges [i];
				if (i < KIFRSeen.Length) {
					ri.seen = int.Parse (KIFRSeen [i]);
				}
				kitchenFridges [i] = ri;
			}
		} else {
			ri = kitchenFridges [0];
			ri.seen = 1;
			kitchenFridges [0] = ri;
		}

		if (PlayerPrefs.HasKey("KITC_Seen")) {
			string[] KITCSeen = PlayerPrefs.GetString ("KITC_Seen").Split ('#');
			for (int i = 0; i < kitchenTableCloth.Count; i++) {
				ri = kitchenTableCloth [i];
				if (i < KITCSeen.Length) {
					ri.seen = int.Parse (KITCSeen [i]);
				}
				kitchenTableCloth [i] = ri;
			}
		} else {
			ri = kitchenTableCloth [0];
			ri.seen = 1;
			kitchenTableCloth [0] = ri;
		}

		if (PlayerPrefs.HasKey("KIWP_Seen")) {
			string[] KIWPSeen = PlayerPrefs.GetString ("KIWP_Seen").Split ('#');
			for (int i = 0; i < kitchenWallPatterns.Count; i++) {
				ri = kitchenWallPatterns [i];
				if (i < KIWPSeen.Length) {
					ri.seen = int.Parse (KIWPSeen [i]);
				}
				kitchenWallPatterns [i] = ri;
			}
		} else {
			ri = kitchenWallPatterns [0];
			ri.seen = 1;
			kitchenWallPatterns [0] = ri;
		}

		// The fitness lists use the FIEQ, FIWE and FIWP seen strings, with the same fallback of
		// marking only index 0.
		if (PlayerPrefs.HasKey("FIEQ_Seen")) {
			string[] FIEQSeen = PlayerPrefs.GetString ("FIEQ_Seen").Split ('#');
			for (int i = 0; i < fitnessEquipment.Count; i++) {
				ri = fitnessEquipment [i];
				if (i < FIEQSeen.Length) {
					ri.seen = int.Parse (FIEQSeen [i]);
				}
				fitnessEquipment [i] = ri;
			}
		} else {
			ri = fitnessEquipment [0];
			ri.seen = 1;
			fitnessEquipment [0] = ri;
		}

		if (PlayerPrefs.HasKey("FIWE_Seen")) {
			string[] FIWESeen = PlayerPrefs.GetString ("FIWE_Seen").Split ('#');
			for (int i = 0; i < fitnessWeights.Count; i++) {
				ri = fitnessWeights [i];
				if (i < FIWESeen.Length) {
					ri.seen = int.Parse (FIWESeen [i]);
				}
				fitnessWeights [i] = ri;
			}
		} else {
			ri = fitnessWeights [0];
			ri.seen = 1;
			fitnessWeights [0] = ri;
		}

		if (PlayerPrefs.HasKey("FIWP_Seen")) {
			string[] FIWPSeen = PlayerPrefs.GetString ("FIWP_Seen").Split ('#');
			for (int i = 0; i < fitnessWallPatterns.Count; i++) {
				ri = fitnessWallPatterns [i];
				if (i < FIWPSeen.Length) {
					ri.seen = int.Parse (FIWPSeen [i]);
				}
				fitnessWallPatterns [i] = ri;
			}
		} else {
			ri = fitnessWallPatterns [0];
			ri.seen = 1;
			fitnessWallPatterns [0] = ri;
		}

		// The bedroom lists use the BELA, BESH, BEBS and BEWP seen strings in the same way.
		if (PlayerPrefs.HasKey("BELA_Seen")) {
			string[] BELASeen = PlayerPrefs.GetString ("BELA_Seen").Split ('#');
			for (int i = 0; i < bedroomLamps.Count; i++) {
				ri = bedroomLamps [i];
				if (i < BELASeen.Length) {
					ri.seen = int.Parse (BELASeen [i]);
				}
				bedroomLamps [i] = ri;
			}
		} else {
			ri = bedroomLamps [0];
			ri.seen = 1;
			bedroomLamps [0] = ri;
		}

		if (PlayerPrefs.HasKey("BESH_Seen")) {
			string[] BESHSeen = PlayerPrefs.GetString ("BESH_Seen").Split ('#');
			for (int i = 0; i < bedroomShelves.Count; i++) {
				ri = bedroomShelves [i];
				if (i < BESHSeen.Length) {
					ri.seen = int.Parse (BESHSeen [i]);
				}
				bedroomShelves [i] = ri;
			}
		} else {
			ri = bedroomShelves [0];
			ri.seen = 1;
			bedroomShelves [0] = ri;
		}

		if (PlayerPrefs.HasKey("BEBS_Seen")) {
			string[] BEBSSeen = PlayerPrefs.GetString ("BEBS_Seen").Split ('#');
			for (int i = 0; i < bedroomBedSheets.Count; i++) {
				ri = bedroomBedSheets [i];
				if (i < BEBSSeen.Length) {
					ri.seen = int.Parse (BEBSSeen [i]);
				}
				bedroomBedSheets [i] = ri;
			}
		} else {
			ri = bedroomBedSheets [0];
			ri.seen = 1;
			bedroomBedSheets [0] = ri;
		}

		if (PlayerPrefs.HasKey("BEWP_Seen")) {
			string[] BEWPSeen = PlayerPrefs.GetString ("BEWP_Seen").Split ('#');
			for (int i = 0; i < bedroomWallPatterns.Count; i++) {
				ri = bedroomWallPatterns [i];
				if (i < BEWPSeen.Length) {
					ri.seen = int.Parse (BEWPSeen [i]);
				}
				bedroomWallPatterns [i] = ri;
			}
		} else {
			ri = bedroomWallPatterns [0];
			ri.seen = 1;
			bedroomWallPatterns [0] = ri;
		}

		// Skin and eyes follow the room pattern, including the fallback that marks index 0 seen
		// when no string is saved.
		if (PlayerPrefs.HasKey("WASK_Seen")) {
			string[] WASKSeen = PlayerPrefs.GetString ("WASK_Seen").Split ('#');
			for (int i = 0; i < skinItems.Count; i++) {
				wai = skinItems [i];
				if (i < WASKSeen.Length) {
					wai.seen = int.Parse (WASKSeen [i]);
				}
				skinItems [i] = wai;
			}
		} else {
			wai = skinItems [0];
			wai.seen = 1;
			skinItems [0] = wai;
		}

		if (PlayerPrefs.HasKey("WAEY_Seen")) {
			string[] WAEYSeen = PlayerPrefs.GetString ("WAEY_Seen").Split ('#');
			for (int i = 0; i < eyesItems.Count; i++) {
				wai = eyesItems [i];
				if (i < WAEYSeen.Length) {
					wai.seen = int.Parse (WAEYSeen [i]);
				}
				eyesItems [i] = wai;
			}
		} else {
			wai = eyesItems [0];
			wai.seen = 1;
			eyesItems [0] = wai;
		}

		// Clothes, head items and parrots have no else branch. Without a saved string, none of
		// them is marked seen here, unlike every category above.
		if (PlayerPrefs.HasKey("WACL_Seen")) {
			string[] WACLSeen = PlayerPrefs.GetString ("WACL_Seen").Split ('#');
			for (int i = 0; i < clothesItems.Count; i++) {
				wai = clothesItems [i];
				if (i < WACLSeen.Length) {
					wai.seen = int.Parse (WACLSeen [i]);
				}
				clothesItems [i] = wai;
			}
		}

		if (PlayerPrefs.HasKey("WAHE_Seen")) {
			string[] WAHESeen = PlayerPrefs.GetString ("WAHE_Seen").Split ('#');
			for (int i = 0; i < headItems.Count; i++) {
				wai = headItems [i];
				if (i < WAHESeen.Length) {
					wai.seen = int.Parse (WAHESeen [i]);
				}
				headItems [i] = wai;
			}
		}

		// Parrot seen values are read by position in the same '#'-separated format, so "0#1" sets
		// parrot 0 to 0 and parrot 1 to 1.
		if (PlayerPrefs.HasKey("PARR_Seen")) {
			string[] PARRSeen = PlayerPrefs.GetString ("PARR_Seen").Split ('#');
			for (int i = 0; i < parrots.Count; i++) {
				p = parrots [i];
				if (i < PARRSeen.Length) {
					p.seen = int.Parse (PARRSeen [i]);
				}
				parrots [i] = p;
			}
		}
		// Writes out any default ownership strings set above. This method only reads the seen and
		// AI_ keys and never writes them.
		PlayerPrefs.Save();
    }
}
