// Stand-in for the Prime31 Google Play billing plug-in: billing is supported, and a purchase is never paid.
// Only a test's own call to completePurchaseForTest tells the listeners that a purchase succeeded.
using UnityEngine;

public class IABAndroidEventListener : MonoBehaviour {
	public virtual void billingSupportedEvent(bool isSupported) {
	}

	public virtual void purchaseSucceededEvent(string productId, string developerPayload) {
	}
}

public static class IABAndroid {
	public static void init(string publicKey) {
		Host.report("billing init");
		Host.post(() => {
			foreach (IABAndroidEventListener l in Host.findComponents<IABAndroidEventListener>()) {
				l.billingSupportedEvent(true);
			}
		});
	}

	public static void purchaseProduct(string productId) { Host.report("billing purchase " + productId + ": not paid"); }
	public static void stopBillingService() { Host.report("billing stopped"); }

	public static void completePurchaseForTest(string productId) {
		foreach (IABAndroidEventListener l in Host.findComponents<IABAndroidEventListener>()) {
			l.purchaseSucceededEvent(productId, string.Empty);
		}
	}
}
