/*
 * Blog wraps one XmlDocument whose root is the blog element. Load and LoadXml parse it and then
 * run Upgrade, which renames an old-format entry list to the current one, stamps CurrentVersion
 * and reports the count through OtherLogEvent. Save writes back to the path given to Load.
 */
using System.IO;
using System.Xml;
namespace Galvirel.Applications.BlogObjects
{
	public class Blog
	{
		public const string CurrentVersion = "2.0";
		public event LogEventHandler OtherLogEvent;
		private XmlDocument Document = new XmlDocument();
		private string FileName;

		public Blog()
		{
			Document.PreserveWhitespace = true;
		}

		public XmlElement BlogNode
		{
			get { return Document.DocumentElement; }
		}

		public void Load(string file)
		{
			FileName = file;
			Document.Load(file);
			Upgrade();
		}

		public void LoadXml(string xml)
		{
			Document.LoadXml(xml);
			Upgrade();
		}

		public void Save()
		{
			if (Globals.AutoBackup)
				File.Copy(FileName, FileName + ".bak", true);
			Document.Save(FileName);
		}

		// The old format keeps its entries as plop elements inside plops; the current one as
		// drop elements inside drops.
		private void Upgrade()
		{
			// A root already at CurrentVersion is left untouched, even if it still holds plops.
			if (BlogNode.GetAttribute("version") == CurrentVersion)
				return;

			int count = 0;
			XmlElement plops = (XmlElement)BlogNode.SelectSingleNode("plops");
			if (plops != null)
			{
				XmlElement drops = Rename(plops, "drops");
				for (XmlNode node = drops.FirstChild; node != null; node = node.NextSibling)
				{
					if (node.Name == "plop")
					{
						// Rename swaps in a new node at the same position, so the loop has to move
						// on from it; the detached old node has no NextSibling and would end the
						// loop early.
						node = Rename((XmlElement)node, "drop");
						count++;
					}
				}
			}
			BlogNode.SetAttribute("version", CurrentVersion);

			if (OtherLogEvent != null)
				OtherLogEvent(this, new LogEventArgs(count + " plop(s) converted to drop(s), version set to " + CurrentVersion, "Blog.Upgrade"));
		}

		private XmlElement Rename(XmlElement old, string name)
		{
			XmlElement element = Document.CreateElement(name);
			foreach (XmlAttribute attribute in old.Attributes)
				element.SetAttributeNode((XmlAttribute)attribute.Clone());
			// AppendChild moves each first child out of old, so this drains old while keeping
			// child order.
			while (old.HasChildNodes)
				element.AppendChild(old.FirstChild);
			old.ParentNode.ReplaceChild(element, old);
			return element;
		}
	}
}
