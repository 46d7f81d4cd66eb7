// Stand-in for the AdColony ad plug-in. No ad network here: a rewarded video is always ready
// and counts as watched as soon as it is shown.
public class AdColony
{
	public delegate void V4VCResultDelegate(bool success, string name, int amount);

	public static V4VCResultDelegate OnV4VCResult;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
	}

	public static bool IsV4VCAvailable()
	{
		return true;
	}

	public static void ShowV4VC(bool popupResult)
	{
		if (OnV4VCResult != null)
			OnV4VCResult(true, "", 10);
	}
}
