/*
 * Builds a fixed-size, centred dialog that shows the program's name and the file version of the
 * running assembly, with one button that closes it.
 */
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SamFirm_advanced.SamFirm
{
	/// <summary>
	/// 文件 → 关于: the program's name and version, and a button that closes the dialog.
	/// </summary>
	internal sealed class About : Form
	{
		public About()
		{
			FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			Button closeButton = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(190, 64) };
			Controls.Add(new Label { Text = "SamFirm v" + versionInfo.FileVersion + "\n三星固件下载工具", Location = new Point(12, 12), Size = new Size(260, 44) });
			Controls.Add(closeButton);
			// Enter presses this button, and its DialogResult closes the form when it is shown
			// with ShowDialog.
			AcceptButton = closeButton;
			Text = "关于";
			ClientSize = new Size(280, 100);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
		}
	}
}
