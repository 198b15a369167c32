// Scene table: the games room of the main scene (the no-energy popup with its potion button, the loading holder).
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static partial void MainSceneGamesRoom()
	{
		Hidden("Canvas/GameRoom/InsufficientEnergy").GetComponent<Animator>();
		ClipEnd("Canvas/GameRoom/InsufficientEnergy", "PopupDeparting", 0.5f, active: false);
		const string potion = "Canvas/GameRoom/InsufficientEnergy/AnimationHolder/Body/ButtonsHolder/DrinkPotion/";
		Obj(potion + "QuantityBg/QuantityText").GetComponent<Text>();
		Obj(potion + "PriceBg/PriceText").GetComponent<Text>();
		Obj("Canvas/GameLoadingHolder/AnimationHolder").GetComponent<Animator>();
	}
}
