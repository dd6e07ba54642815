/*
 * Converts files named on the command line, or picked in a dialog, one at a time. A .plop file is
 * rewritten as a .drop file beside it, and a .blog file is loaded and saved back through Blog.
 * Switch arguments set SilentMode for the files after them. Blog log messages gathered while a
 * file is processed are shown for that file only in verbose mode.
 */
using System;
using System.Windows.Forms;
using Galvirel.Applications.BlogObjects;
using System.IO;
namespace Galvirel.Applications.PowerBlog.PersonalClient2
{
	public class App
	{
		public const string AppKey = "YOUR-APP-KEY";
		public static bool SilentMode = true;
		private static string OutputLog = "";
		public App()
		{

		}
		
		[STAThread]
		public static void Main(string[] args)
		{
			Galvirel.Applications.BlogObjects.Globals.AutoBackup = false;

			if (args.Length == 0)
			{
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.Multiselect = true;
				ofd.Filter = "All convertable file types|*.blog;*.plop|Blog files (*.blog)|*.blog|Plop files (*.plop)|*.plop";

				if (ofd.ShowDialog() == DialogResult.Cancel)
					return;

				args = ofd.FileNames;
			}

			// Arguments are handled in order, so -v affects only files listed after it. An
			// argument that is neither an existing file nor a switch shows the help text and ends
			// the run, skipping any remaining arguments.
			foreach (string arg in args)
			{
				if (System.IO.File.Exists(arg))
				{
					string ext = MiscUtil.GetFileExtension(arg, false).ToLower();

					switch (ext)
					{
						case ".plop":
							ConvertPlop2Drop(arg);
							break;
						case ".blog":
						
							Blog b = new Blog();
							b.OtherLogEvent+=new LogEventHandler(Blog_OtherLogEvent);
							b.Load(arg);
							b.Save();
							
							break;
					}

					// The log is cleared after each file, so each message box covers one file; in
					// silent mode the messages are discarded.
					if (OutputLog != "")
					{
						if (!SilentMode)
							MessageBox.Show(OutputLog);
						OutputLog = "";
					}
					
				}
				else
				{
					// invalid command line argument or non-existent file
					// display command line help
					switch (arg.ToLower())
					{
						case "-s":
						case "/s":
							SilentMode = true;
							break;
						case "-v":
						case "/v":
							SilentMode = false;
							break;
						default:
							DisplayArgOptions();
							return;
					}
				}
			}
		}
		private static void DisplayArgOptions()
		{
			MessageBox.Show("Optional arguments:\r\n\r\n-s\t- Silent mode (default)\r\n" + 
				"-v\t- Verbose mode; disables silent mode for following file(s)");
		}

		private static void Blog_OtherLogEvent(object sender, Galvirel.Applications.BlogObjects.LogEventArgs e)
		{
			// Each event adds one line: the message, then the function name in parentheses.
			OutputLog +=  e.Message + " (" + e.Function + ")\r\n";
		}
		public static void ConvertPlop2Drop(string file)
		{
			string path = MiscUtil.GetFileDir(file);
			string ext = MiscUtil.GetFileExtension(file, false).ToLower();
			string fname = MiscUtil.GetFileName(file);
			// Cuts the extension's length off the name, e.g. notes.plop minus the five characters
			// of .plop leaves notes.
			fname = fname.Substring(0, fname.Length - ext.Length);
			
			if (ext != ".plop")
			{
				if (!SilentMode)
					MessageBox.Show("Only .plop files can be converted to .drop files.");
				return;
			}
            
			StreamReader sr = File.OpenText(file);
			string plopdata = sr.ReadToEnd();
			sr.Close();

			bool wrapped = true;

			// Removes everything up to the first '>', the XML declaration, so the text can be
			// nested inside the wrappers below.
			if(plopdata.Trim().StartsWith("<?xml"))			
				plopdata = plopdata.Substring(plopdata.IndexOf(">") + 1);

			// Clearing wrapped here makes the output step pick one drop node instead of the whole
			// collection.
			if(plopdata.IndexOf ("<plops") == -1)
			{
				plopdata = "<plops>" + plopdata + "</plops>";
				wrapped = false;
			}

			plopdata = "<blog version=\"1.0\">" + plopdata + "</blog>";
			
			// load the xml into a blog
			Blog b= new Blog();
			b.LoadXml(plopdata);

			// clone the plop nodes
			string strNewPlop;

			// SelectSingleNode returns only the first match, so unwrapped input produces a single
			// drop.
			if(wrapped)
				strNewPlop =  b.BlogNode.SelectSingleNode("drops").OuterXml;
			else
				strNewPlop = b.BlogNode.SelectSingleNode("drops/drop").OuterXml;

			// open a file for output
			string fOut = path + "\\" + fname + ".drop";
			// Writes next to the input, replacing any existing file of that name.
			StreamWriter swOut = new StreamWriter (fOut);

			// write the xml out 

			swOut.Write(strNewPlop);

			swOut.Close();


			if (!SilentMode)
				MessageBox.Show("New .drop file created at " + fOut);
		}
	}
}
