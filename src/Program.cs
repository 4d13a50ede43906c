using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SamFirm
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			WriteLists();
			Application.Run(new MainForm());
		}

		/// <summary>
		/// MainForm reads DLL\models.ini and DLL\region.ini at load and deletes them at close, so
		/// they are written anew from the exe's resources at every start.
		/// </summary>
		internal static void WriteLists()
		{
			string folder = Path.Combine(Application.StartupPath, "DLL");
			Directory.CreateDirectory(folder);
			foreach (string name in new[] { "models.ini", "region.ini" })
			{
				using (Stream resource = Assembly.GetExecutingAssembly().GetManifestResourceStream("SamFirm.DLL." + name))
				using (FileStream file = File.Create(Path.Combine(folder, name)))
				{
					resource.CopyTo(file);
				}
			}
		}
	}
}
