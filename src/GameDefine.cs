/// <summary>
/// 게임 정의: job grades and the out-game steps the hope screen names.
/// </summary>
namespace GameDefine
{
	public enum eJOB_GRADE
	{
		A_MAGICIAN = 1,
		B_MAGICIAN,
	}

	public enum eOUT_GAME_TYPE
	{
		CHAPTER11_CHOICE_GOOD2 = 11,
	}
}

namespace GameDefineCommon
{
}
