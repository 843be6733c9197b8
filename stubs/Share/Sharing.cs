// Stand-in for the phone's share SDK: it prints the shared link and reports the share done.
using System;

namespace Share
{
	public static class Sharing
	{
		public static void ShareLink (string link, Action onDone)
		{
			Console.WriteLine("Share: shared " + link);
			onDone();
		}
	}
}
