using System;
using UnityEngine;

public class RoomsAndWardrobeInit : MonoBehaviour
{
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

	[HideInInspector]
	public bool doneLoading;

	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		this.doneLoading = true;
	}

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
		public bool instantiated;
	}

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
		public int seen;
		public string file;
		public GameObject prefabObject;
		public bool instantiated;
	}
}
