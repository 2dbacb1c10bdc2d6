public class IAPManager
{
	static IAPManager instance;

	public static IAPManager Instance()
	{
		if (instance == null)
			instance = new IAPManager();
		return instance;
	}

	// There is no promotion server: a promotion is on while the game's config says so.
	public bool GetActiveIAPPromotion()
	{
		return GameConfig.GetConfigValueAsBool("IAPPromotion");
	}
}
