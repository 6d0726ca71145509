// Stand-in for the Prime31 Etcetera plug-in: the progress dialog and the web view are reported to the host.
using UnityEngine;

public static class EtceteraAndroid {
	public static bool myDialogShown;

	public static void showProgressDialog(string title, string message) {
		myDialogShown = true;
		Host.report("dialog " + message);
	}

	public static void hideProgressDialog() {
		if (myDialogShown) {
			Host.report("dialog hidden");
		}
		myDialogShown = false;
	}

	public static void showWebView(string url) { Host.report("webview " + url); }
}
