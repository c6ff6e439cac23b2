// Stand-in of the Chartboost ad SDK's binding: not the SDK. It shows no ad; it writes what was asked
// to the console, shows an "ad" only once init has run, and counts the ads it showed.
using System;

namespace Chartboost
{
	public class CBBinding
	{
		public static bool initialized;
		public static int adsShown;

		public static void init()
		{
			initialized = true;
			Console.WriteLine("Chartboost: init");
		}

		public static void showInterstitial(string location)
		{
			if (!initialized)
			{
				Console.WriteLine("Chartboost: showInterstitial before init, no ad");
				return;
			}
			adsShown++;
			Console.WriteLine("Chartboost: showInterstitial " + (location ?? "(default location)"));
		}
	}
}
