using System.IO;
using System.Windows.Forms;

namespace SamFirm
{
	/// <summary>
	/// The log: lines go to the main window's log box from any thread, and the box is saved to
	/// SamFirm.log beside the exe when the window closes.
	/// </summary>
	internal static class Logger
	{
		private static MainForm form;

		public static void SetForm(MainForm mainForm)
		{
			form = mainForm;
		}

		public static void Save()
		{
			File.WriteAllText(Path.Combine(Application.StartupPath, "SamFirm.log"), form.GetLogTextBox().Text);
		}

		public static void WriteLine(string text)
		{
			form.GetLogTextBox().Invoke((MethodInvoker)delegate
			{
				form.AppendBlackText(text + "\n");
			});
		}
	}
}
