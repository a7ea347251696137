/// <summary>
/// 룰렛 보상 종류 (RULLET_TABLE.bDlRewardType).
/// </summary>
public enum eRullet : byte
{
	ACTION = 1,
	GOLD,
	GROWTH,
	ITEM,
	SOCIALITY,
	ROULETTECOIN,
	ROULETTETICKET,
}

/// <summary>
/// 아이템 등급 (ITEM_TABLE.bItemRate).
/// </summary>
public enum eITEM_RATE
{
	NORMAL = 0,
	RARE,
	SUPERIOR,
	HEROIC,
}
