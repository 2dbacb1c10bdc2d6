/// <summary>
/// What a rewarded video gives (AdsManager passes it back to the caller's callback).
/// </summary>
public enum eRewardType
{
	doubleReward,
	premiumModeDay,
	gold,
	silver,
	fuel
}
