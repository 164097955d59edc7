// Stand-in for Unity Ads: no ad network. It says an ad is ready and prints the placement it shows.
namespace UnityEngine.Advertisements;

public static class Advertisement
{
	public static bool IsReady(string placementId) => true;
	public static void Show(string placementId) => System.Console.WriteLine("ad: " + placementId);
}
