/*
 * Keeps five settings as strings in an XML file beside the executable. load reads the file and
 * copies each element under the config root into the public fields. When the file is missing, load
 * first has save write default values, then loads again. save rewrites the whole file from its
 * arguments and leaves the fields unchanged, so load must follow to refresh them.
 */
namespace bloglines
{
	using System;
	using System.Xml;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// Config
	/// </summary>
	public class Config {
		private XmlDocument doc = new XmlDocument();
		public string fileName = "config.xml";
		public string email;
		public string interval;
		public string notify;
		public string startWin;
		public string browser;
		/// <summary>
		/// Joins the program's folder with the file name, so the config sits beside the program.
		/// </summary>
		private string getConfigPath()
		{
			return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), fileName);
		}
		public bool load() {
			// Stops Load from fetching external resources, such as DTDs, that the file refers to.
			doc.XmlResolver = null;
			try
			{
				doc.Load(getConfigPath());
			}
			catch (System.IO.FileNotFoundException)
			{
				// Defaults are an empty email and browser, interval 60, notify balloon and
				// startWin true.
				save("", "60", "balloon", "true", "");
				doc.Load(getConfigPath());
			}
			// If an element is missing, SelectSingleNode returns null and the InnerText read
			// throws.
			System.Xml.XmlNode oEmail=doc.SelectSingleNode("config/email");
			email  = oEmail.InnerText;
			System.Xml.XmlNode oInterval=doc.SelectSingleNode("config/interval");
			interval  = oInterval.InnerText;
			System.Xml.XmlNode oNotify=doc.SelectSingleNode("config/notify");
			notify  = oNotify.InnerText;
			System.Xml.XmlNode oStartWin=doc.SelectSingleNode("config/startWin");
			startWin  = oStartWin.InnerText;
			System.Xml.XmlNode oBrowser=doc.SelectSingleNode("config/browser");
			browser  = oBrowser.InnerText;
			return true;
		}
		public bool save(string email, string interval, string notify, string startWin, string browser) {
				// Writing config.xml
				XmlTextWriter textWritter=new XmlTextWriter(getConfigPath(),null);
				textWritter.Formatting = System.Xml.Formatting.Indented;
				textWritter.WriteStartDocument();
				textWritter.WriteStartElement("config");
				textWritter.WriteElementString("email",email);
				textWritter.WriteElementString("interval",interval);
				textWritter.WriteElementString("notify",notify);
				textWritter.WriteElementString("startWin",startWin);
				textWritter.WriteElementString("browser",browser);
				textWritter.WriteEndElement();
				textWritter.WriteEndDocument();
				textWritter.Flush();
				textWritter.Close();
				return true;
		}
	}
}
