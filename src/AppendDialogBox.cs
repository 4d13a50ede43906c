using System.Drawing;
using System.Windows.Forms;

namespace SamFirm
{
	/// <summary>
	/// Asked when the chosen download file exists: Yes appends to it, No overwrites it, Cancel
	/// stops the download.
	/// </summary>
	internal sealed class AppendDialogBox : Form
	{
		public AppendDialogBox()
		{
			Button cancelButton = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(250, 70) };
			Controls.Add(new Label { Text = "文件已存在。\n是：继续下载（追加到文件末尾）\n否：重新下载（覆盖文件）", Location = new Point(12, 12), Size = new Size(316, 52) });
			Controls.Add(new Button { Text = "是", DialogResult = DialogResult.Yes, Location = new Point(90, 70) });
			Controls.Add(new Button { Text = "否", DialogResult = DialogResult.No, Location = new Point(170, 70) });
			Controls.Add(cancelButton);
			CancelButton = cancelButton;
			Text = "文件已存在";
			ClientSize = new Size(340, 106);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
		}
	}
}
