using System;

public class FoodManagerInit
{
	[Serializable]
	public struct Food
	{
		public int quantity;
	}
}
