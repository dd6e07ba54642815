namespace Galvirel.Applications.BlogObjects
{
	public class Globals
	{
		// Blog.Save copies the old file to FILE.bak first while this is true.
		public static bool AutoBackup = true;
	}
}
