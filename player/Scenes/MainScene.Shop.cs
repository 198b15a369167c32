// Scene table: the main scene's shops, wardrobe and parrot shop: RoomsAndWardrobe's references (rooms, the pet's body,
// eyes and head, the parrot slot, the shops' selection frames, the level-up popup's item slots, the reference icons).
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static partial void MainSceneShop()
	{
		// The catalogue comes from the splash; a main scene started on its own gets it here.
		if (Object.FindObjectOfType(typeof(RoomsAndWardrobeInit)) == null) Add<RoomsAndWardrobeInit>("RoomsAndWardrobeInit");

		RoomsAndWardrobe rw = Obj("Canvas").GetComponent<RoomsAndWardrobe>() ?? Add<RoomsAndWardrobe>("Canvas");
		rw.LivingRoom = Obj("1_LivingRoom").transform;
		rw.Kitchen = Obj("2_Kitchen").transform;
		rw.Fitness = Obj("3_Fitness").transform;
		rw.Bedroom = Obj("4_Bedroom").transform;

		// The pet: body (blend shapes for clothes, its material takes skin and clothes), eyes, the head slot for hats.
		rw.pet = Obj("Pet/Body").GetComponent<SkinnedMeshRenderer>();
		rw.skin = rw.pet.material;
		rw.eyes = Obj("Pet/Eyes").GetComponent<MeshRenderer>();
		rw.head = Obj("Pet/Head").transform;
		// The first weights of the catalogue hang on the pet's gym weight from the start.
		Obj("Pet/GymWeight/DumbbellsLight");

		// Where the parrot shop shows the parrot being browsed (in front of its camera). The pet's parrot is in the scene
		// and active: RoomsAndWardrobe's start hides it when no parrot is chosen.
		rw.parrotSlot = Obj("ParrotSlot").transform;
		rw.parrotSlot.position = new Vector3(100f, 0f, 0f);
		Obj("Canvas").GetComponent<VariablesManager>().activeParrot.SetActive(true);

		// Each shop's bottom bar and locked-item popup start hidden; a selection frame, off until a category is picked.
		foreach (string shop in new[] { "LivingRoomShop", "KitchenShop", "FitnessShop", "BedroomShop", "WardrobeShop", "ParrotShop" })
		{
			Hidden("Canvas/" + shop + "/BottomInterface");
			Hidden("Canvas/" + shop + "/BottomInterface/BuyLockedItemPopup");
		}
		rw.selected_LivingRoom = SelectionFrame("LivingRoomShop");
		rw.selected_Kitchen = SelectionFrame("KitchenShop");
		rw.selected_Fitness = SelectionFrame("FitnessShop");
		rw.selected_Bedroom = SelectionFrame("BedroomShop");
		rw.selected_Wardrobe = SelectionFrame("WardrobeShop");

		// The icons of the categories, copied into the level-up popup's item slots (child 0: the "owned" tick).
		rw.references = Hidden("Canvas/References").transform;
		foreach (string icon in new[] { "IconChair", "IconCarpet", "IconPicture", "IconTV", "IconWall", "IconFoodTray", "IconFridge",
			"IconTableCloth", "IconEquipment", "IconWeights", "IconLamp", "IconBedSheets", "IconSkin", "IconEyes", "IconClothes",
			"IconHead", "IconParrot" })
			Obj("Canvas/References/" + icon).GetComponent<Image>().sprite = new Sprite(icon);
		Transform[] icons = new Transform[3];
		Text[] names = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			string item = "Canvas/NewLevelHolder/AnimationHolder/Items/Item" + (i + 1);
			icons[i] = Obj(item + "/Icon").transform;
			Obj(item + "/Icon/Owned").GetComponent<Image>().enabled = false;
			names[i] = Obj(item + "/Name").GetComponent<Text>();
		}
		rw.icon1 = icons[0];
		rw.icon2 = icons[1];
		rw.icon3 = icons[2];
		rw.name1 = names[0];
		rw.name2 = names[1];
		rw.name3 = names[2];
	}

	static Transform SelectionFrame(string shop)
	{
		GameObject frame = Obj("Canvas/" + shop + "/Selected");
		frame.GetComponent<Image>().enabled = false;
		return frame.transform;
	}
}
