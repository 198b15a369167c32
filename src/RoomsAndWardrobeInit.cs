/*
 * Builds the shop catalogue once and keeps it across scene loads. Awake fills one list per
 * category with RoomItem, WardrobeItem or Parrot structs made by small factory methods. Each item
 * gets its price, required level and a sprite, texture or placeholder object created from its
 * name. doneLoading is set when the last list is ready. Other code reaches the object through the
 * lazily found Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomsAndWardrobeInit : MonoBehaviour
{
	/// <summary>
	/// Looks the object up on first use and caches it; if none is in the scene, it returns null and
	/// searches again on the next call.
	/// </summary>
	public static RoomsAndWardrobeInit Instance
	{
		get
		{
			if (RoomsAndWardrobeInit.instance == null)
			{
				RoomsAndWardrobeInit.instance = (FindObjectOfType(typeof(RoomsAndWardrobeInit)) as RoomsAndWardrobeInit);
			}
			return RoomsAndWardrobeInit.instance;
		}
	}

	private static RoomsAndWardrobeInit instance;

	/// <summary>
	/// Set only at the end of Awake, after every list is filled, so callers can wait on it before
	/// copying the lists.
	/// </summary>
	[HideInInspector]
	public bool doneLoading;

	//the shop catalogue; RoomsAndWardrobe takes its own copy of each list when the main scene starts
	[HideInInspector]
	public List<RoomItem> livingRoomChairs;

	[HideInInspector]
	public List<RoomItem> livingRoomCarpets;

	[HideInInspector]
	public List<RoomItem> livingRoomWallAccessories;

	[HideInInspector]
	public List<RoomItem> livingRoomWallPatterns;

	[HideInInspector]
	public List<RoomItem> livingRoomTV;

	[HideInInspector]
	public List<RoomItem> kitchenFoodTrays;

	[HideInInspector]
	public List<RoomItem> kitchenFridges;

	[HideInInspector]
	public List<RoomItem> kitchenTableCloth;

	[HideInInspector]
	public List<RoomItem> kitchenWallPatterns;

	[HideInInspector]
	public List<RoomItem> fitnessEquipment;

	[HideInInspector]
	public List<RoomItem> fitnessWeights;

	[HideInInspector]
	public List<RoomItem> fitnessWallPatterns;

	[HideInInspector]
	public List<RoomItem> bedroomLamps;

	[HideInInspector]
	public List<RoomItem> bedroomShelves;

	[HideInInspector]
	public List<RoomItem> bedroomBedSheets;

	[HideInInspector]
	public List<RoomItem> bedroomWallPatterns;

	[HideInInspector]
	public List<WardrobeItem> skinItems;

	[HideInInspector]
	public List<WardrobeItem> eyesItems;

	[HideInInspector]
	public List<WardrobeItem> clothesItems;

	[HideInInspector]
	public List<WardrobeItem> headItems;

	[HideInInspector]
	public List<Parrot> parrots;

	/// <summary>
	/// The inactive holder for every object created by Placeholder.
	/// </summary>
	private Transform prefabs;

	private void Awake()
	{
		// Keeps the catalogue and its placeholders when scenes change.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);

		//placeholder prefabs wait under an inactive holder, out of the scene, until they are instantiated
		prefabs = new GameObject("Prefabs").transform;
		prefabs.parent = transform;
		// Placeholders keep their own active flag set, so a clone made from one and reparented
		// under an active object becomes visible while the templates here stay hidden.
		prefabs.gameObject.SetActive(false);

		//LIVING room (item 0 of each list and wall patterns 0-3 are owned from the start)
		livingRoomChairs = new List<RoomItem> {
			SpriteItem("Old Armchair", "Chairs", 0, 1),
			SpriteItem("Green Sofa", "Chairs", 150, 1),
			SpriteItem("Leather Sofa", "Chairs", 400, 2),
			SpriteItem("Royal Throne", "Chairs", 900, 4)
		};
		livingRoomCarpets = new List<RoomItem> {
			SpriteItem("Plain Rug", "Carpets", 0, 1),
			SpriteItem("Round Carpet", "Carpets", 120, 1),
			SpriteItem("Persian Carpet", "Carpets", 500, 3)
		};
		livingRoomWallAccessories = new List<RoomItem> {
			SpriteItem("Wall Clock", "WallAccessories", 0, 1),
			SpriteItem("Landscape Painting", "WallAccessories", 100, 1),
			SpriteItem("Mirror", "WallAccessories", 350, 2)
		};
		// The wall pattern lists share one layout and differ only in category and the names of the
		// two paid patterns.
		livingRoomWallPatterns = WallPatterns("LivingRoomWallPatterns", "Brick Wall", "Golden Damask");
		livingRoomTV = new List<RoomItem> {
			SpriteItem("Old TV", "TV", 0, 1),
			SpriteItem("Flat TV", "TV", 250, 1),
			SpriteItem("Home Cinema", "TV", 800, 3)
		};

		//KITCHEN
		kitchenFoodTrays = new List<RoomItem> {
			SpriteItem("Wooden Tray", "FoodTray", 0, 1),
			SpriteItem("Steel Tray", "FoodTray", 100, 1),
			SpriteItem("Silver Tray", "FoodTray", 450, 2)
		};
		kitchenFridges = new List<RoomItem> {
			SpriteItem("Small Fridge", "Fridge", 0, 1),
			SpriteItem("Red Fridge", "Fridge", 200, 1),
			SpriteItem("Double Fridge", "Fridge", 700, 3)
		};
		// Table cloths are textures at 1 by 1 tiling rather than sprites.
		kitchenTableCloth = new List<RoomItem> {
			TextureItem("White Cloth", "TableCloth", 0, 1, 1, 1),
			TextureItem("Checkered Cloth", "TableCloth", 80, 1, 1, 1),
			TextureItem("Lace Cloth", "TableCloth", 300, 2, 1, 1)
		};
		kitchenWallPatterns = WallPatterns("KitchenWallPatterns", "Blue Tiles", "Marble");

		//FITNESS (equipment below y 0 stands on the floor, the rest hangs on the wall)
		fitnessEquipment = new List<RoomItem> {
			EquipmentItem("Punching Bag", 0, 1, new Vector3(2f, 1.5f, 0f)),
			EquipmentItem("Exercise Ball", 150, 1, new Vector3(2f, -1f, 0f)),
			EquipmentItem("Rowing Machine", 600, 3, new Vector3(-2f, -1f, 0f))
		};
		fitnessWeights = new List<RoomItem> {
			WeightsItem("Light Dumbbells", 0, 1, "DumbbellsLight"),
			WeightsItem("Kettlebell", 150, 1, "Kettlebell"),
			WeightsItem("Heavy Dumbbells", 500, 2, "DumbbellsHeavy")
		};
		//the light dumbbells are already in the scene, under the pet's gym weight
		RoomItem weights = fitnessWeights[0];
		// The struct is copied out, flagged and stored back, since a field cannot be changed in
		// place through the list indexer of a value type.
		weights.instantiated = true;
		fitnessWeights[0] = weights;
		fitnessWallPatterns = WallPatterns("FitnessWallPatterns", "Sport Stripes", "Stadium");

		//BEDROOM
		bedroomLamps = new List<RoomItem> {
			SpriteItem("Desk Lamp", "Lamps", 0, 1),
			SpriteItem("Moon Lamp", "Lamps", 120, 1),
			SpriteItem("Star Lamp", "Lamps", 400, 2)
		};
		bedroomShelves = new List<RoomItem> {
			SpriteItem("Book Shelf", "Shelves", 0, 1),
			SpriteItem("Toy Shelf", "Shelves", 150, 1),
			SpriteItem("Trophy Shelf", "Shelves", 450, 3)
		};
		bedroomBedSheets = new List<RoomItem> {
			TextureItem("White Sheets", "BedSheets", 0, 1, 1, 1),
			TextureItem("Striped Sheets", "BedSheets", 100, 1, 1, 1),
			TextureItem("Starry Sheets", "BedSheets", 350, 2, 1, 1)
		};
		bedroomWallPatterns = WallPatterns("BedroomWallPatterns", "Clouds", "Night Sky");

		//WARDROBE (skin 0 and eyes 0 are owned from the start; clothes and head start off)
		skinItems = new List<WardrobeItem> {
			WardrobeTexture("Natural Fur", 0, 1, string.Empty),
			WardrobeTexture("Spotted Fur", 200, 1, string.Empty),
			WardrobeTexture("Golden Fur", 700, 3, string.Empty)
		};
		eyesItems = new List<WardrobeItem> {
			WardrobeTexture("Brown Eyes", 0, 1, string.Empty),
			WardrobeTexture("Blue Eyes", 100, 1, string.Empty),
			WardrobeTexture("Cat Eyes", 400, 2, string.Empty)
		};
		// clothesType strings are matched by substring in RoomsAndWardrobe, so each of the
		// tracksuit's three parts switches on a shape, while Flat zeroes them all. No clothes item
		// here is free.
		clothesItems = new List<WardrobeItem> {
			WardrobeTexture("T-Shirt", 150, 1, "UpperShort"),
			WardrobeTexture("Body Paint", 80, 1, "Flat"),
			WardrobeTexture("Tracksuit", 300, 2, "UpperLong_LowerLong_Shoes")
		};
		// The file names become object names that head.Find looks up; headphones are the only item
		// marked as covering the ears.
		headItems = new List<WardrobeItem> {
			HeadItem("Cap", 100, 1, "HeadCap", false),
			HeadItem("Headphones", 250, 1, "HeadHeadphones", true),
			HeadItem("Crown", 800, 3, "HeadCrown", false)
		};

		//PARROTS (the price is coins, or "inapp" for the one sold in the store)
		parrots = new List<Parrot> {
			ParrotItem("Green Parrot", "150", 1, "ParrotGreen"),
			ParrotItem("Rainbow Parrot", "inapp", 1, "ParrotRainbow"),
			ParrotItem("Blue Macaw", "400", 3, "ParrotBlueMacaw")
		};

		this.doneLoading = true;
	}

	/// <summary>
	/// Fills the fields every room item shares; purchased, seen and instantiated keep their
	/// defaults of false, 0 and false.
	/// </summary>
	private RoomItem Item(string name, string category, int price, int requiredLevel)
	{
		RoomItem item = new RoomItem();
		item.name = name;
		item.category = category;
		item.price = price;
		item.requiredLevel = requiredLevel;
		return item;
	}

	private RoomItem SpriteItem(string name, string category, int price, int requiredLevel)
	{
		RoomItem item = Item(name, category, price, requiredLevel);
		item.image = new Sprite(name);
		return item;
	}

	/// <summary>
	/// tileX and tileY are later used as the material's tiling scale.
	/// </summary>
	private RoomItem TextureItem(string name, string category, int price, int requiredLevel, int tileX, int tileY)
	{
		RoomItem item = Item(name, category, price, requiredLevel);
		item.texture = new Texture2D(name);
		item.tileX = tileX;
		item.tileY = tileY;
		return item;
	}

	/// <summary>
	/// The category is fixed to Equipment, and position is applied as the Equipment object's
	/// localPosition when the item is active.
	/// </summary>
	private RoomItem EquipmentItem(string name, int price, int requiredLevel, Vector3 position)
	{
		RoomItem item = SpriteItem(name, "Equipment", price, requiredLevel);
		item.position = position;
		return item;
	}

	/// <summary>
	/// The mesh placeholder is what SetInitialItems clones under the gym weight when this set is
	/// active.
	/// </summary>
	private RoomItem WeightsItem(string name, int price, int requiredLevel, string mesh)
	{
		RoomItem item = SpriteItem(name, "Weights", price, requiredLevel);
		item.weightMesh = Placeholder(mesh);
		return item;
	}

	//four free patterns, then one to buy at level 1 and one from level 3
	private List<RoomItem> WallPatterns(string category, string cheap, string dear)
	{
		// Tiling examples: Stripes repeats 4 across and 1 down, while Dots and the last pattern
		// repeat 3 by 3.
		return new List<RoomItem> {
			TextureItem("Plain Wall", category, 0, 1, 1, 1),
			TextureItem("Stripes", category, 0, 1, 4, 1),
			TextureItem("Dots", category, 0, 1, 3, 3),
			TextureItem("Squares", category, 0, 1, 2, 2),
			TextureItem(cheap, category, 200, 1, 2, 4),
			TextureItem(dear, category, 600, 3, 3, 3)
		};
	}

	/// <summary>
	/// Skin and eyes pass an empty clothesType, which contains none of the shape names and so
	/// switches no blend shape on.
	/// </summary>
	private WardrobeItem WardrobeTexture(string name, int price, int requiredLevel, string clothesType)
	{
		WardrobeItem item = new WardrobeItem();
		item.name = name;
		item.price = price;
		item.requiredLevel = requiredLevel;
		item.texture = new Texture2D(name);
		item.clothesType = clothesType;
		return item;
	}

	/// <summary>
	/// Head items have no texture; they are shown by cloning prefabObject, and earCover is copied
	/// into earCovered when the item is put on at start.
	/// </summary>
	private WardrobeItem HeadItem(string name, int price, int requiredLevel, string file, bool earCover)
	{
		WardrobeItem item = new WardrobeItem();
		item.name = name;
		item.price = price;
		item.requiredLevel = requiredLevel;
		item.file = file;
		item.prefabObject = Placeholder(file);
		item.earCover = earCover;
		return item;
	}

	/// <summary>
	/// Parrot prices are strings so that one entry can hold the "inapp" marker instead of a coin
	/// amount.
	/// </summary>
	private Parrot ParrotItem(string name, string price, int requiredLevel, string file)
	{
		Parrot item = new Parrot();
		item.name = name;
		item.price = price;
		item.requiredLevel = requiredLevel;
		item.file = file;
		item.prefabObject = Placeholder(file);
		//the parrot's body with its animator is the prefab's first child
		GameObject body = new GameObject("Body");
		body.transform.parent = item.prefabObject.transform;
		// SetInitialItems reaches this Animator through GetChild(0) to play the idle animation on
		// the in-game copy.
		body.AddComponent<Animator>();
		return item;
	}

	private GameObject Placeholder(string name)
	{
		// Every placeholder starts under the hidden holder.
		GameObject prefab = new GameObject(name);
		prefab.transform.parent = prefabs;
		return prefab;
	}

	/// <summary>
	/// A value type, so code editing a list entry must copy it out, change it and store it back, as
	/// RoomsAndWardrobe does. The factories fill either image or texture, depending on the
	/// category.
	/// </summary>
	[Serializable]
	public struct RoomItem
	{
		public string name;
		public string category;
		public int price;
		public int requiredLevel;
		public bool purchased;
		public int seen;
		public Sprite image;
		public Texture texture;
		public int tileX;
		public int tileY;
		public Vector3 position;
		public GameObject weightMesh;
		/// <summary>
		/// Tells whether a scene object for this item already exists, so code can reuse that object
		/// instead of cloning again.
		/// </summary>
		public bool instantiated;
	}

	/// <summary>
	/// Covers skin, eyes and clothes, which use texture and clothesType, and head items, which use
	/// file, prefabObject and earCover.
	/// </summary>
	[Serializable]
	public struct WardrobeItem
	{
		public string name;
		public int price;
		public int requiredLevel;
		public bool purchased;
		public int seen;
		public Texture texture;
		public string clothesType;
		public string file;
		public GameObject prefabObject;
		public bool instantiated;
		public bool earCover;
	}

	[Serializable]
	public struct Parrot
	{
		public string name;
		public string price;
		public int requiredLevel;
		public bool purchased;
		/// <summary>
		/// Used as a flag: NextInCategory_Parrots sets it from 0 to 1 when the parrot is first
		/// viewed at a high enough level.
		/// </summary>
		public int seen;
		public string file;
		public GameObject prefabObject;
		public bool instantiated;
	}
}
