// Scene table: the main scene (the pet's house). The parts of other areas are built by the partial methods below.
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static void MainScene()
	{
		Transform cam = MainCamera().transform;
		cam.position = new Vector3(0f, 1f, -10f);
		Obj("Main Camera/Dark").GetComponent<MeshRenderer>().enabled = false;
		Hidden("Main Camera/GestureBlocker");

		// SoundManager: one AudioSource a sound.
		SoundManager sound = Add<SoundManager>("SoundManager");
		// GetFields() with no flags returns public fields only. Each AudioSource field is filled
		// from the SoundManager child with exactly the field's name, so renaming a field means
		// renaming its child too.
		foreach (System.Reflection.FieldInfo f in typeof(SoundManager).GetFields())
			if (f.FieldType == typeof(AudioSource)) f.SetValue(sound, Obj("SoundManager/" + f.Name).GetComponent<AudioSource>());

		// The rooms: living room, kitchen, fitness (treadmill and weights), bedroom.
		Obj("1_LivingRoom/Console").GetComponent<Collider>();
		Hidden("1_LivingRoom/WatchVideoTreasureHolder").GetComponent<Collider>();
		// The rooms sit 20 units apart on x (living room 0, kitchen 20, fitness 40, bedroom 60).
		// The camera, pet, neck and parrot positions set below follow the same spacing.
		Obj("2_Kitchen").transform.position = new Vector3(20f, 0f, 0f);
		Obj("3_Fitness").transform.position = new Vector3(40f, 0f, 0f);
		GameObject weightsIcon = Obj("3_Fitness/Weights/WeightsIcon");
		weightsIcon.GetComponent<Collider>();
		Obj("3_Fitness/Threadmill_back").GetComponent<Collider>();
		Hidden("3_Fitness/Threadmill_back/RunParticles");
		Obj("4_Bedroom").transform.position = new Vector3(60f, 0f, 0f);
		Obj("4_Bedroom/Lamp").GetComponent<Collider>();
		// Kept in a variable because vm.activeParrot takes it below. MainSceneShop later reads it
		// back through VariablesManager, so the VariablesManager must exist before MainSceneShop
		// runs.
		GameObject activeParrot = Hidden("ActiveParrot");
		// The stand starts at (100, 100, 100), well away from every room;
		// parrotStandPositionLivingRoom and parrotStandPositionFitness hold its in-room spots.
		Obj("ParrotStand").transform.position = new Vector3(100f, 100f, 100f);

		// The pet (touched through its collider and its parts' colliders): Animator with its state machine behaviours, Gestures, need-message cloud, shadow, neck, dumbbell.
		GameObject pet = Obj("Pet");
		pet.GetComponent<Collider>();
		Animator animator = pet.GetComponent<Animator>();
		animator.currentState = "Idle";
		animator.behaviours.Add(new BlockUnblockCanvas());
		animator.behaviours.Add(new DisableEnableGestures());
		animator.behaviours.Add(new RequestFoodOrFitness());
		Obj("Pet/MessageHolder/AnimationHolder").GetComponent<Animator>().currentState = "CloudMessageDefault";
		Hidden("Pet/SleepParticle");
		Gestures gestures = Add<Gestures>("Pet");
		gestures.animator = animator;
		gestures.neck = Obj("Pet/Neck");
		// (0, 1.5, 0) equals neckPositionLivingRoom. Each neck position below is its room's pet
		// position raised by 1.5.
		gestures.neck.transform.position = new Vector3(0f, 1.5f, 0f);
		gestures.neck.GetComponent<Collider>();
		foreach (string part in new[] { "Mouth", "Leg", "Stomach", "Eye" })
			Obj("Pet/" + part).GetComponent<Collider>();
		gestures.gymWeight = Hidden("Pet/GymWeight");
		// The same fitness-room WeightsIcon object fetched above, shared with Gestures.
		gestures.gymWeightIcon = weightsIcon;

		// The main Canvas: interface, popups and panels start hidden where the code opens them.
		foreach (string hidden in new[] { "Settings", "Settings/AnimationHolder/ButtonExitSettings", "GetCoins", "NewLevelHolder",
			"PopUpTutorialGestures", "GlassBreak", "SpecialAnimationsBlocker", "SleepingPetNativeAds", "TutorialHandHolder",
			"ShopCategories/AnimationHolder", "ButtonExitShop", "LivingRoomShop", "KitchenShop", "FitnessShop", "BedroomShop",
			"WardrobeShop", "ParrotShop", "FoodShop/AnimationHolder", "GameRoom", "RecordingRoom", "TreasureReward",
			"GameLoadingHolder", "Interface/Button4-1_LightOnOff", "Interface/Button4-2_DrinkPotion" })
			Hidden("Canvas/" + hidden);
		// The light-off button image is disabled inside a parent that also starts hidden.
		Obj("Canvas/Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = false;
		foreach (string holder in new[] { "BiteHolder", "LegHolder", "StomachHolder", "EyeHolder", "NeckHolder" })
			Hidden("Canvas/PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/" + holder);
		// The clips whose end the code relies on: the need bars' red overlay, and the pop-ups that leave by their departing clip.
		foreach (string need in new[] { "Button1_Happiness", "Button2_Hunger", "Button3_Fitness", "Button4_Sleepiness" })
		{
			// Each of the four need bars gets the same four overlay clips, which makes 16 ClipEnd
			// calls in all.
			string overlay = "Canvas/Interface/" + need + "/Bar/RedOverlay";
			ClipEnd(overlay, "WhiteOverlayToRed", 0.5f, Color.red);
			ClipEnd(overlay, "RedOverlayOnlyRed", 0f, Color.red);
			ClipEnd(overlay, "RedOverlayToWhite", 0.5f, Color.white);
			ClipEnd(overlay, "RedOverlayOnlyWhite", 0f, Color.white);
		}
		// The active: false form is used for objects that leave through a departing clip.
		ClipEnd("Canvas/Settings", "SettingsDeparting", 0.5f, active: false);
		ClipEnd("Canvas/NewLevelHolder", "PopupLevelUpDeparting", 0.5f, active: false);
		ClipEnd("Canvas/PopUpTutorialGestures", "PopupDeparting", 0.5f, active: false);
		ClipEnd("1_LivingRoom/WatchVideoTreasureHolder", "TreasureDeparting", 0.5f, active: false);

		// Added before the partial methods run: MainSceneShop reads activeParrot from this
		// component, and the recording room's button sprites are copied by it.
		VariablesManager vm = Add<VariablesManager>("Canvas");
		vm.transformCamera = cam;
		vm.pet = pet.transform;
		vm.petShadow = Obj("Pet/Shadow").transform;
		vm.livingRoom = Obj("1_LivingRoom").transform;
		vm.kitchen = Obj("2_Kitchen").transform;
		vm.activeParrot = activeParrot;
		vm.parrotStand = Obj("ParrotStand");
		vm.sleepParticle = Obj("Pet/SleepParticle");
		vm.selector = (RectTransform)Obj("Canvas/Interface/Selector").transform;
		vm.selector.anchoredPosition = new Vector2(-143f, -571f);
		vm.tutorialHandHolder = (RectTransform)Obj("Canvas/TutorialHandHolder").transform;
		vm.btn_RecRoom = Obj("Canvas/Interface/RightBtnsBg/ButtonRecordingRoom").GetComponent<Image>();
		vm.fillHappiness = Obj("Canvas/Interface/Button1_Happiness/Bar/Fill").GetComponent<Image>();
		vm.fillHunger = Obj("Canvas/Interface/Button2_Hunger/Bar/Fill").GetComponent<Image>();
		vm.fillFitness = Obj("Canvas/Interface/Button3_Fitness/Bar/Fill").GetComponent<Image>();
		vm.fillSleepiness = Obj("Canvas/Interface/Button4_Sleepiness/Bar/Fill").GetComponent<Image>();
		vm.percentHappiness = Obj("Canvas/Interface/Button1_Happiness/Percent").GetComponent<Text>();
		vm.percentHunger = Obj("Canvas/Interface/Button2_Hunger/Percent").GetComponent<Text>();
		vm.percentFitness = Obj("Canvas/Interface/Button3_Fitness/Percent").GetComponent<Text>();
		vm.percentSleepiness = Obj("Canvas/Interface/Button4_Sleepiness/Percent").GetComponent<Text>();
		vm.expFill = Obj("Canvas/Interface/Level/Fill").GetComponent<Image>();
		vm.expText = Obj("Canvas/Interface/Level/Text").GetComponent<Text>();
		// Seconds for 1 % of a need: lost while idle, gained while petting, feeding, exercising, sleeping.
		vm.happinessDropRate = 180f;
		vm.hungerDropRate = 150f;
		vm.fitnessDropRate = 240f;
		vm.sleepinessDropRate = 200f;
		// Hunger at 0.1 fills from empty in 10 s. Sleepiness at 2 takes 200 s, and happiness in a
		// mini-game at 1 takes 100 s.
		vm.happinessFillRate = 0.1f;
		vm.happinessFillRateInMiniGame = 1f;
		vm.hungerFillRate = 0.1f;
		vm.fitnessFillRate = 0.2f;
		vm.sleepinessFillRate = 2f;
		// At y = 100 the camera sits far above every room.
		vm.cameraNeutralPosition = new Vector3(0f, 100f, -10f);
		vm.cameraPositionLivingRoom = cam.position;
		vm.cameraPositionKitchen = new Vector3(20f, 1f, -10f);
		vm.cameraPositionFitness = new Vector3(40f, 1f, -10f);
		vm.cameraPositionBedroom = new Vector3(60f, 1f, -10f);
		vm.cameraPositionWardrobe = new Vector3(80f, 1f, -10f);
		vm.cameraPositionParrot = new Vector3(100f, 1f, -10f);
		vm.cameraPositionRecordingRoom = new Vector3(120f, 1f, -10f);
		// Pet positions share the camera's x for each room. The parrot room has no pet position.
		vm.petPositionLivingRoom = Vector3.zero;
		vm.petPositionKitchen = new Vector3(20f, 0f, 0f);
		vm.petPositionFitness = new Vector3(40f, 0f, 0f);
		vm.petPositionBedroom = new Vector3(60f, 0f, 0f);
		vm.petPositionWardrobe = new Vector3(80f, 0f, 0f);
		vm.petPositionRecordingRoom = new Vector3(120f, 0f, 0f);
		// The treadmill spot is 2 to the right of the fitness pet position and 0.5 higher.
		vm.petPositionThreadmill = new Vector3(42f, 0.5f, 0f);
		vm.petShadowLocalPosition = new Vector3(0f, 0.01f, 0f);
		// At unit scale, the pet's raised y of 0.5 plus −0.49 puts the shadow at 0.01, the same
		// height it has off the treadmill.
		vm.petShadowLocalPositionThreadmill = new Vector3(0f, -0.49f, 0f);
		vm.neckPositionLivingRoom = new Vector3(0f, 1.5f, 0f);
		vm.neckPositionKitchen = new Vector3(20f, 1.5f, 0f);
		vm.neckPositionFitness = new Vector3(40f, 1.5f, 0f);
		vm.neckPositionBedroom = new Vector3(60f, 1.5f, 0f);
		vm.neckPositionWardrobe = new Vector3(80f, 1.5f, 0f);
		// Each parrot spot is its room's pet position plus (2, 1, 0). Only the living room and
		// fitness have a stand position.
		vm.parrotPositionLivingRoom = new Vector3(2f, 1f, 0f);
		vm.parrotPositionKitchen = new Vector3(22f, 1f, 0f);
		vm.parrotPositionFitness = new Vector3(42f, 1f, 0f);
		vm.parrotPositionBedroom = new Vector3(62f, 1f, 0f);
		vm.parrotStandPositionLivingRoom = new Vector3(2f, 0f, 0f);
		vm.parrotStandPositionFitness = new Vector3(42f, 0f, 0f);
		Add<GetCoins>("Canvas/GetCoins");
		// RoomsAndWardrobe sits on the Canvas too; its references are set in Scenes/MainScene.Shop.cs.
		Add<RoomsAndWardrobe>("Canvas");

		// The call order matters: MainSceneShop looks up the RoomsAndWardrobe and VariablesManager
		// added above on the Canvas.
		MainSceneFood();
		MainSceneShop();
		MainSceneRewards();
		MainSceneRecording();
		MainSceneGamesRoom();
	}

	/// <summary>The kitchen, food shop and FoodManager (Scenes/MainScene.Food.cs).</summary>
	static partial void MainSceneFood();

	/// <summary>The shops, wardrobe, parrots and RoomsAndWardrobe's catalogue references (Scenes/MainScene.Shop.cs).</summary>
	static partial void MainSceneShop();

	/// <summary>Time reward, treasure chest, banner, ads and cross-promotion objects (Scenes/MainScene.Rewards.cs).</summary>
	static partial void MainSceneRewards();

	/// <summary>The recording room with TalkAndRepeat and VoiceRepeater (Scenes/MainScene.Recording.cs).</summary>
	static partial void MainSceneRecording();

	/// <summary>The games room (Scenes/MainScene.GamesRoom.cs).</summary>
	static partial void MainSceneGamesRoom();
}
