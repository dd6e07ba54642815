/*
 * Thin wrappers over System.IO.Path for a file's extension, with or without its dot, its absolute
 * directory and its bare name.
 */
using System.IO;
namespace Galvirel.Applications.BlogObjects
{
	public class MiscUtil
	{
		public static string GetFileExtension(string file, bool withoutDot)
		{
			string ext = Path.GetExtension(file);
			return withoutDot ? ext.TrimStart('.') : ext;
		}

		public static string GetFileDir(string file)
		{
			return Path.GetDirectoryName(Path.GetFullPath(file));
		}

		public static string GetFileName(string file)
		{
			return Path.GetFileName(file);
		}
	}
}
