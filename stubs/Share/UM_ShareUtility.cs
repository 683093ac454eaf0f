// Stand-in for the share plug-in (not the plug-in): prints the text it would share.
using System;

public static class UM_ShareUtility
{
	public static void FacebookShare(string text) { Console.WriteLine("[Share] " + text); }
}
