// Stand-in for the analytics client: prints events, sends nothing.
using System;

public static class GoogleAnalyticsHelper
{
	public static void Settings(string account, string domain)
	{
		Console.WriteLine("[analytics] settings " + account + " " + domain);
	}

	public static void LogPage(string page)
	{
		Console.WriteLine("[analytics] page " + page);
	}

	public static void LogEvent(string category, string action, string label, string label2, int value)
	{
		Console.WriteLine("[analytics] " + category + " " + action + " " + label + " " + label2 + " " + value);
	}
}
