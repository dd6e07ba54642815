/*
 * xUnit tests that run App.Main on temporary files and drive Blog directly.
 */
using System.IO;
using Galvirel.Applications.BlogObjects;
using Galvirel.Applications.PowerBlog.PersonalClient2;
using Xunit;
public class AppTests
{
	private static string NewFile(string name, string text)
	{
		// Each file gets its own random temp directory, so output files written beside it cannot
		// clash across tests.
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		string file = Path.Combine(dir, name);
		File.WriteAllText(file, text);
		return file;
	}

	[Fact]
	public void PlopFilesBecomeDropFiles()
	{
		string wrapped = NewFile("wrapped.plop", "<?xml version=\"1.0\"?><plops><plop id=\"1\">a<b>c</b></plop></plops>");
		string bare = NewFile("bare.plop", "<plop id=\"1\">a</plop><plop id=\"2\">b</plop>");

		App.Main(new string[] { wrapped, bare });

		Assert.Equal("<drops><drop id=\"1\">a<b>c</b></drop></drops>", File.ReadAllText(Path.ChangeExtension(wrapped, ".drop")));
		// With two root elements in the input, only the first drop is expected in the output.
		Assert.Equal("<drop id=\"1\">a</drop>", File.ReadAllText(Path.ChangeExtension(bare, ".drop")));
	}

	[Fact]
	public void OldBlogFileIsUpgradedInPlace()
	{
		string file = NewFile("old.blog", "<blog version=\"1.0\"><plops><plop id=\"1\">a</plop><plop id=\"2\"><p>b</p></plop></plops></blog>");

		App.Main(new string[] { file });

		string text = File.ReadAllText(file);
		Assert.Contains("<blog version=\"2.0\"><drops><drop id=\"1\">a</drop><drop id=\"2\"><p>b</p></drop></drops></blog>", text);
		Assert.DoesNotContain("plop", text);
		// No backup file is expected even though Globals.AutoBackup defaults to true.
		Assert.False(File.Exists(file + ".bak"));
	}

	[Fact]
	public void OnlyAnOldBlogIsConvertedAndLogged()
	{
		int events = 0;
		Blog blog = new Blog();
		blog.OtherLogEvent += delegate { events++; };

		// An old version with one empty plop raises exactly one log event.
		blog.LoadXml("<blog version=\"1.0\"><plops><plop /></plops></blog>");
		Assert.Equal(1, events);

		string current = "<blog version=\"2.0\"><plops><plop>a</plop></plops></blog>";
		blog.LoadXml(current);
		Assert.Equal(1, events);
		// At the current version no event fires and the XML, plops included, stays exactly as
		// loaded.
		Assert.Equal(current, blog.BlogNode.OuterXml);
	}
}
