/*
 * Holds the game's page and data addresses, built once from a single root. OpenURL picks one by
 * its eURLData value and opens it with Application.OpenURL.
 */
using UnityEngine;

/// <summary>
/// 웹 주소: the game's web pages and data files.
/// </summary>
public static class URLData
{
	public const string urlRoot = "http://web.game.example/";
	/// <summary>
	/// These are static fields, not constants. They are joined to the root when the type
	/// initializes and can be reassigned later.
	/// </summary>
	public static string urlNotice = urlRoot + "notice.xml";
	public static string urlEvent = urlRoot + "event.xml";
	public static string urlCoupon = urlRoot + "coupon.html";
	public static string urlAgreement = urlRoot + "agreement.html";
	public static string urlCustom = urlRoot + "custom.html";
	public static string urlPrivacy = urlRoot + "privacy.html";
	public static string urlReview = urlRoot + "review.html";
	public static string urlTips = urlRoot + "tips.html";
	public static string urlHomepage = urlRoot + "index.html";
	public static string urlGoogleDownload = "market://details?id=com.game.example";

	/// <summary>페이지 열기: a link given with it replaces the page's own address.</summary>
	public static void OpenURL(eURLData type, string szLink = null)
	{
		string url;
		switch (type)
		{
			case eURLData.urlCoupon: url = urlCoupon; break;
			case eURLData.urlNotice: url = urlNotice; break;
			case eURLData.urlEvent: url = urlEvent; break;
			case eURLData.urlReview: url = urlReview; break;
			case eURLData.urlPrivacy: url = urlPrivacy; break;
			case eURLData.urlTips: url = urlTips; break;
			case eURLData.urlCustom: url = urlCustom; break;
			// Any type without its own case, such as the agreement page, opens the homepage.
			default: url = urlHomepage; break;
		}
		// Any non-empty link wins, even when the type names a page.
		if (!string.IsNullOrEmpty(szLink)) url = szLink;
		Application.OpenURL(url);
	}
}
