// Stand-in for the Chartboost ad SDK (not rebuilt): asking for an interstitial prints the request, no ad is shown.
namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("HomeScreen");
		readonly string name;

		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public class Chartboost
	{
		public static void showInterstitial(CBLocation location)
		{
			System.Console.WriteLine("[Chartboost] interstitial asked for at " + location);
		}
	}
}
