using UnityEngine;

/// <summary>
/// 배포 구분: which store and build this client is.
/// </summary>
public static class SectManager
{
	public static STORE_ID eStoreID = STORE_ID.eSI_AOS_360;
	public static string szStoreName = "Android";
	public static string szWechatAppID = string.Empty;
	/// <summary>빌드 대상 비트 (notice pop-ups name the builds they are for).</summary>
	public static int eBuildTargetType = 1;
}
