// Stand-in for the Prime31 Etcetera Android plugin: the native progress dialog, shown and hidden in the log.
using UnityEngine;

public static class EtceteraAndroid
{
	public static bool isProgressDialogShown;
	public static void showProgressDialog(string title, string message) { isProgressDialogShown = true; Debug.Log("[Android] progress dialog shown " + title + " " + message); }
	public static void hideProgressDialog() { isProgressDialogShown = false; Debug.Log("[Android] progress dialog hidden"); }
}
