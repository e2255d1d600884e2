using UnityEngine;

/// <summary>
/// Ad kinds passed to SDK.ShowAd.
/// </summary>
public class ADType {
	public const int Interstitial = 1;
}
