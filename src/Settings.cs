using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace SamFirm
{
	/// <summary>
	/// Settings, kept as one element each in Settings.xml beside the exe. The file ships with the
	/// build; a missing element reads as empty.
	/// </summary>
	internal static class Settings
	{
		private static string SettingsPath => Path.Combine(Application.StartupPath, "Settings.xml");

		public static string Get(string name)
		{
			XElement element = XDocument.Load(SettingsPath).Root.Element(name);
			return (element == null) ? string.Empty : element.Value;
		}

		public static void Set(string name, string value)
		{
			XDocument document = XDocument.Load(SettingsPath);
			document.Root.SetElementValue(name, value);
			document.Save(SettingsPath);
		}
	}
}
