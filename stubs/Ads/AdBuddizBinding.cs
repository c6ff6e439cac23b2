// Stand-in of the AdBuddiz ad SDK's binding: not the SDK. It shows no ad; it writes what was asked
// to the console, shows an "ad" only once init has run, and counts the ads it showed.
using System;

public class AdBuddizBinding
{
	public static bool initialized;
	public static int adsShown;

	public static void init()
	{
		initialized = true;
		Console.WriteLine("AdBuddiz: init");
	}

	public static void showAd()
	{
		if (!initialized)
		{
			Console.WriteLine("AdBuddiz: showAd before init, no ad");
			return;
		}
		adsShown++;
		Console.WriteLine("AdBuddiz: showAd");
	}
}
