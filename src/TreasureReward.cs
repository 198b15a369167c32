/*
 * Runs a pick-one-of-six treasure screen: it deals a shuffled mix of coin, food and potion rewards
 * onto six treasure slots, shows each slot's amount and icon, and pays out only the slot the
 * player picks. SetRewards builds the pool of reward types and the candidate coin amounts, food
 * IDs and potion IDs, then AssignRewardToTreasure draws one reward per slot and records it in
 * per-slot fields. RewardChosen locks further clicks, plays the animations, remembers the chosen
 * slot and hands that slot's stored reward to GiveTreasureReward. CloseRewardScreen runs from a
 * timer or the close button; it resets the animations, hides the screen, deals a fresh set and
 * unlocks clicking.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TreasureReward : MonoBehaviour
{
    enum RewardType
    {
        food,
        potion,
        coins
    }

    /// <summary>
    /// Display roots, one per slot: each is the child named Treasure1 inside its own
    /// TreasureNHolder. Awake finds them and AssignRewardToTreasure fills them.
    /// </summary>
    private Transform treasure1;
    private Transform treasure2;
    private Transform treasure3;
    private Transform treasure4;
    private Transform treasure5;
    private Transform treasure6;

    /// <summary>
    /// Pool of reward types still to be dealt. SetRewards fills it with exactly six entries and
    /// each AssignRewardToTreasure call removes one, so it is empty after a full deal.
    /// </summary>
    private List<RewardType> rewards;
    public Sprite coin;

    /// <summary>
    /// Candidate lists used up during a deal. Each picked entry is removed, so no two slots show
    /// the same food, potion or coin amount.
    /// </summary>
    private List<int> foodIDs;
    private List<int> potionIDs;
    private List<int> coinAmounts;

    private RewardType assignedReward1;
    private RewardType assignedReward2;
    private RewardType assignedReward3;
    private RewardType assignedReward4;
    private RewardType assignedReward5;
    private RewardType assignedReward6;

    /// <summary>
    /// Per-slot payload: the coin amount for a coins reward, otherwise the food or potion ID passed
    /// to FoodManager.
    /// </summary>
    private int assignedRewardValue1;
    private int assignedRewardValue2;
    private int assignedRewardValue3;
    private int assignedRewardValue4;
    private int assignedRewardValue5;
    private int assignedRewardValue6;

    /// <summary>
    /// Scratch quantity for the slot being dealt. The per-slot copies below keep it for the payout,
    /// because each later food slot overwrites this one.
    /// </summary>
    private int foodAmountToGive;

    private int foodAmountToGive1;
    private int foodAmountToGive2;
    private int foodAmountToGive3;
    private int foodAmountToGive4;
    private int foodAmountToGive5;
    private int foodAmountToGive6;

    /// <summary>
    /// Slot picked by the player; GiveTreasureReward reads it to find the food quantity.
    /// </summary>
    private int treasureChosen;
    /// <summary>
    /// Cleared on the first pick and reset only by CloseRewardScreen, so a round pays out once.
    /// </summary>
    private bool canClickOnTreasure = true;

    private void Awake()
    {
        treasure1 = transform.Find("AnimationHolder/TreasuresHolder/Treasure1Holder/AnimationHolder/Treasure1");
        treasure2 = transform.Find("AnimationHolder/TreasuresHolder/Treasure2Holder/AnimationHolder/Treasure1");
        treasure3 = transform.Find("AnimationHolder/TreasuresHolder/Treasure3Holder/AnimationHolder/Treasure1");
        treasure4 = transform.Find("AnimationHolder/TreasuresHolder/Treasure4Holder/AnimationHolder/Treasure1");
        treasure5 = transform.Find("AnimationHolder/TreasuresHolder/Treasure5Holder/AnimationHolder/Treasure1");
        treasure6 = transform.Find("AnimationHolder/TreasuresHolder/Treasure6Holder/AnimationHolder/Treasure1");
    }

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("POSLE SE POZOVE OVO");
        // The lists must exist before SetRewards runs. coinAmounts is appended to there, while the
        // food and potion lists are replaced.
        coinAmounts = new List<int>();
        foodIDs = new List<int>();
        potionIDs = new List<int>();
        SetRewards();
    }   

    public void SetRewards()
    {
        rewards = new List<RewardType>();

        //prvo procitaj na koliko ce se treasures naci koji resursi
        //bar 2 coins, bar 2 hrane, bar 1 potion

        int coinNumber = Random.Range(2, 4);
        // Random.Range with ints excludes the upper bound, so coinNumber is 2 or 3. With 2 coins,
        // foodNumber is 2 or 3; with 3 coins, it is 2.
        int foodNumber = Random.Range(2, 6-coinNumber);

        // The remainder goes to potions, which always leaves at least one: 2+2 leaves 2, 2+3
        // leaves 1, and 3+2 leaves 1. The pool therefore always totals six.
        int potionNumber = 6 - coinNumber - foodNumber;

        Debug.Log("COINS TREASURES: "+coinNumber.ToString()+", FOOD TREASURES: "+foodNumber.ToString() + ", POTION TREASURES: " + potionNumber.ToString());

        for(int i=0; i<coinNumber; i++)
        {
            rewards.Add(RewardType.coins);
        }

        for (int i = 0; i < foodNumber; i++)
        {
            rewards.Add(RewardType.food);
        }

        for (int i = 0; i < potionNumber; i++)
        {
            rewards.Add(RewardType.potion);
        }

        //generisi 3 opcije za coins
        for (int i = 0; i < 3; i++)
        {
            // Three distinct amounts that rise by 50, plus a level bonus; at level 4 they are 70,
            // 120 and 170. At most three slots are coins, so three amounts cover every coin slot.
            int coins = (i + 1) * 50 + 5*VariablesManager.level;
            coinAmounts.Add(coins);
        }

        //vidi koje hrane i potions su dostupni
        foodIDs = FoodManager.Instance.ReturnAllAvailableFoodIDs(false);
        potionIDs = FoodManager.Instance.ReturnAllAvailableFoodIDs(true);

        Debug.Log("PLAYER LEVEL: "+VariablesManager.level);

        Debug.Log("§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§");

        for (int i = 0; i < foodIDs.Count; i++)
        {
            Debug.Log("ID: " + foodIDs[i]);
        }

        Debug.Log("---------------------------------------");

        for (int i = 0; i < potionIDs.Count; i++)
        {
            Debug.Log("ID: " + potionIDs[i]);
        }

        // Each call takes a random entry from rewards, so together the six calls shuffle the six
        // types over the six slots.
        AssignRewardToTreasure(treasure1, 1);
        AssignRewardToTreasure(treasure2, 2);
        AssignRewardToTreasure(treasure3, 3);
        AssignRewardToTreasure(treasure4, 4);
        AssignRewardToTreasure(treasure5, 5);
        AssignRewardToTreasure(treasure6, 6);

        // Emptied so the next SetRewards starts from fresh candidates. Without this, coinAmounts
        // would keep unused amounts, since it is only ever appended to.
        coinAmounts.Clear();
        foodIDs.Clear();
        potionIDs.Clear();

        Debug.Log("-------------------------------------------");
    }

    /// <summary>
    /// Draws one reward type at random for slot No and picks a matching value. It shows the value
    /// on the treasure's RewardText and RewardImage, removes what it used from the candidate lists,
    /// and stores the type and value in the fields for slot No. For values of No outside 1 to 6, it
    /// sets the display but stores nothing.
    /// </summary>
    private void AssignRewardToTreasure (Transform treasure,int No)
    {
        // These defaults remain only if the drawn type matches no case.
        RewardType assignedReward = RewardType.coins;
        int assignedRewardValue = 0;


        int randomReward = Random.Range(0, rewards.Count);
        RewardType rewardType = rewards[randomReward];
        
        switch (rewardType)
        {
            case RewardType.coins:
                //oduzmi iskorisceni amount coinsa

                int randomCoins = Random.Range(0, coinAmounts.Count);
                Debug.Log("COINS AMOUNT: " + coinAmounts[randomCoins]);

                treasure.Find("RewardText").GetComponent<Text>().text = "+" + coinAmounts[randomCoins].ToString();
                treasure.Find("RewardImage").GetComponent<Image>().sprite = coin;

                assignedRewardValue = coinAmounts[randomCoins];
                coinAmounts.RemoveAt(randomCoins);

                assignedReward = rewardType;
                break;
            case RewardType.food:
                int randomFood = Random.Range(0, foodIDs.Count);

                // The quantity is 1 to 4 because the upper bound is exclusive. It is shown now and
                // saved per slot, so the payout matches the label.
                foodAmountToGive = Random.Range(1, 5);

                treasure.Find("RewardText").GetComponent<Text>().text = "+"+foodAmountToGive;
                

                Debug.Log("FOOD ID: " + foodIDs[randomFood]);
                treasure.Find("RewardImage").GetComponent<Image>().sprite = FoodManager.Instance.ReturnSpriteForID(foodIDs[randomFood]);

                assignedRewardValue = foodIDs[randomFood];
                foodIDs.RemoveAt(randomFood);

                assignedReward = rewardType;

                switch (No)
                {
                    case 1:
                        foodAmountToGive1 = foodAmountToGive;
                        break;
                    case 2:
                        foodAmountToGive2 = foodAmountToGive;
                        break;
                    case 3:
                        foodAmountToGive3 = foodAmountToGive;
                        break;
                    case 4:
                        foodAmountToGive4 = foodAmountToGive;
                        break;
                    case 5:
                        foodAmountToGive5 = foodAmountToGive;
                        break;
                    case 6:
                        foodAmountToGive6 = foodAmountToGive;
                        break;
                }

                break;
            case RewardType.potion:
                int randomPotion = Random.Range(0, potionIDs.Count);

                // Potions are always given singly, matching the fixed quantity of 1 in
                // GiveTreasureReward.
                treasure.Find("RewardText").GetComponent<Text>().text = "+1";

                Debug.Log("POTION ID: " + potionIDs[randomPotion]);
                treasure.Find("RewardImage").GetComponent<Image>().sprite = FoodManager.Instance.ReturnSpriteForID(potionIDs[randomPotion]);

                assignedRewardValue = potionIDs[randomPotion];
                potionIDs.RemoveAt(randomPotion);

                assignedReward = rewardType;
                break;
        }

        // Removing the drawn type shrinks the pool, so later slots draw only from what remains.
        rewards.RemoveAt(randomReward);


        switch (No)
        {
            case 1:
                assignedReward1 = assignedReward;
                assignedRewardValue1 = assignedRewardValue;
                break;
            case 2:
                assignedReward2 = assignedReward;
                assignedRewardValue2 = assignedRewardValue;
                break;
            case 3:
                assignedReward3 = assignedReward;
                assignedRewardValue3 = assignedRewardValue;
                break;
            case 4:
                assignedReward4 = assignedReward;
                assignedRewardValue4 = assignedRewardValue;
                break;
            case 5:
                assignedReward5 = assignedReward;
                assignedRewardValue5 = assignedRewardValue;
                break;
            case 6:
                assignedReward6 = assignedReward;
                assignedRewardValue6 = assignedRewardValue;
                break;
        }
    }

    /// <summary>
    /// Takes the clicked slot number, 1 to 6. It acts only on the first pick of a round, then pays
    /// out that slot's stored reward.
    /// </summary>
    public void RewardChosen(int treasureNo)
    {
        if (canClickOnTreasure)
        {
            canClickOnTreasure = false;
            Debug.Log("assigned Reward: " + assignedReward1.ToString() + ", value: "+ assignedRewardValue1);

            Transform treasuresHolder = transform.Find("AnimationHolder/TreasuresHolder");
            // The picked slot plays its clicked animation, and the other five play the not-clicked
            // one.
            treasuresHolder.Find("Treasure" + treasureNo + "Holder/AnimationHolder").GetComponent<Animator>().Play("TreasureRewardClicked");

            for (int i=1; i<=6; i++)
            {
                if (i != treasureNo)
                {
                    treasuresHolder.Find("Treasure" + i + "Holder/AnimationHolder").GetComponent<Animator>().Play("TreasureRewardNotClicked");
                }
            }


            // Closes the screen automatically after five seconds, unless the close button calls
            // CloseRewardScreen first.
            Invoke("CloseRewardScreen", 5f);

            // This must be set before the payout below, because GiveTreasureReward uses it to pick
            // the food quantity for this slot.
            treasureChosen = treasureNo;

            switch (treasureNo)
            {
                case 1:
                    GiveTreasureReward(assignedReward1, assignedRewardValue1);
                    break;
                case 2:
                    GiveTreasureReward(assignedReward2, assignedRewardValue2);
                    break;
                case 3:
                    GiveTreasureReward(assignedReward3, assignedRewardValue3);
                    break;
                case 4:
                    GiveTreasureReward(assignedReward4, assignedRewardValue4);
                    break;
                case 5:
                    GiveTreasureReward(assignedReward5, assignedRewardValue5);
                    break;
                case 6:
                    GiveTreasureReward(assignedReward6, assignedRewardValue6);
                    break;
            }

            // The close button appears only after a pick; CloseRewardScreen hides it again.
            transform.Find("AnimationHolder/ButtonClose").gameObject.SetActive(true);
        }
    }
    

    /// <summary>
    /// Pays out a stored reward. Coins go to VariablesManager.UpdateMoney; food and potions go to
    /// FoodManager.AddFoodWithID as an ID and a quantity.
    /// </summary>
    private void GiveTreasureReward(RewardType assignedReward, int assignedRewardValue)
    {
        Debug.Log("assigned reward: " + assignedReward.ToString() + ", value: " + assignedRewardValue);
        switch (assignedReward)
        {
            case RewardType.coins:
                VariablesManager.Instance.UpdateMoney(assignedRewardValue);
                break;
            case RewardType.food:
                switch (treasureChosen)
                {
                    case 1:
                        FoodManager.Instance.AddFoodWithID(assignedRewardValue, foodAmountToGive1);
                        break;
                    case 2:
                        FoodManager.Instance.AddFoodWithID(assignedRewardValue, foodAmountToGive2);
                        break;
                    case 3:
                        FoodManager.Instance.AddFoodWithID(assignedRewardValue, foodAmountToGive3);
                        break;
                    case 4:
                        FoodManager.Instance.AddFoodWithID(assignedRewardValue, foodAmountToGive4);
                        break;
                    case 5:
                        FoodManager.Instance.AddFoodWithID(assignedRewardValue, foodAmountToGive5);
                        break;
                    case 6:
                        FoodManager.Instance.AddFoodWithID(assignedRewardValue, foodAmountToGive6);
                        break;
                }
                break;
            case RewardType.potion:
                FoodManager.Instance.AddFoodWithID(assignedRewardValue, 1);
                break;
        }
    }

    public void CloseRewardScreen()
    {
        // Drops the pending five-second call, so a manual close does not trigger a second close.
        CancelInvoke("CloseRewardScreen");

        Transform treasuresHolder = transform.Find("AnimationHolder/TreasuresHolder");
        for (int i = 1; i <= 6; i++)
        {
            treasuresHolder.Find("Treasure" + i + "Holder/AnimationHolder").GetComponent<Animator>().Play("TreasureRewardIdle");
        }

        // The screen is hidden before SetRewards deals the next round, so the new labels are in
        // place before it is shown again.
        gameObject.SetActive(false);

        SetRewards();

        transform.Find("AnimationHolder/ButtonClose").gameObject.SetActive(false);
        VariablesManager.Instance.EnableDisableGestureBlocker(false);

        VariablesManager.Instance.treasureRewardCheck = 4;

        AdsManager.Instance.IsVideoRewardAvailable("2");
        // Clicking is unlocked last, after the next set of rewards has been stored.
        canClickOnTreasure = true;
    }
}
