// Stand-in for the phone's share sheet (SocialNetworks): writes what would be shared.
using System;

public class SocialNetworks
{
	public static void ShareURL(string title, string url)
	{
		Console.WriteLine("Share: " + title + " " + url);
	}
}
