/*
 * Snaps this food back to local position (0, 0, 1) and reports its selected-food and plate indices
 * to FoodManager.
 */
using UnityEngine;

public class FoodInstance : MonoBehaviour
{
    public int selectedFoodIndex;
    public int foodPlateIndex;

    private void ReturnFoodToOriginalPos()
    {
        transform.localPosition = new Vector3(0f, 0f, 1f);
        FoodManager.Instance.DetermineIndexAndTypeOfSelectedFood(transform, selectedFoodIndex, foodPlateIndex);        
    }
}
