/// <summary>
/// Static settings and flags with their starting values, public for any class to read and set:
/// purchase flags, store price strings, ad and notification options, the chosen mini-game music,
/// the pet's sleep state and name, and the timed reward's amount and status.
/// </summary>
public class GlobalVariables
{
	public static string applicationID = "com.example.petgame";

	public static bool removeAdsBought = false;

	public static bool doubleCoinsBought = false;

	public static bool parrotBought = false;

	public static bool inappsAllowed = true;

	public static bool nativeAdsAllowed = true;

	public static string priceDoubleCoins = string.Empty;

	public static string priceParrot = string.Empty;

	public static bool adDisplayed = false;

	public static bool showZenvirixBanner;

	public static int allowNotifications = 1;

	public static int chosenMiniGameMusic = 1;

	public static bool petIsSleeping = false;

	public static string petName = string.Empty;

	public static int timeRewardAmount = 50;

	public static int timeRewardStatus;
}
