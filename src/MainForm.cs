/*
 * Main window of a firmware download tool: it looks up the newest firmware for a model and region,
 * downloads it to a chosen path, checks its CRC32 and decrypts it. Button handlers run on the UI
 * thread, check the input and start one BackgroundWorker per action. CheckFirmwareWorker fills
 * firmwareInfo, DownloadWorker reads it together with filePath, and DecryptWorker reads both. The
 * stop flag, Utility.ReconnectDownload and the download button caption together decide whether a
 * click pauses, starts, resumes or reconnects. Workers send most control changes through Invoke.
 * Saved settings and the model and region lists are loaded on Load and then saved or removed on
 * closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace SamFirm
{
	/// <summary>
	/// Holds the form's controls and the state shared by its workers: firmwareInfo, filePath,
	/// regionCode and the stop flag. Each worker is started from a click handler and reads these
	/// fields after the handler has set them.
	/// </summary>
	internal sealed class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Marks a call to downloadButton_Click as an automatic reconnect (isReconnect) rather than a
		/// user click.
		/// </summary>
		public sealed class ReconnectEventArgs : EventArgs
		{
			/// <summary>
			/// Defaults to false, so a plain instance behaves like a user click and still goes
			/// through the save dialog.
			/// </summary>
			internal bool isReconnect = false;
		}

		/// <summary>
		/// Filled by the lookup worker and read by the download and decrypt workers. FileName empty
		/// means no file is known yet.
		/// </summary>
		private FusClient.FirmwareInfo firmwareInfo;

		/// <summary>
		/// Set by a pause click and by closing the form, read through IsStopRequested, and cleared
		/// by DownloadWorker once the download call returns. While it is true, downloadButton_Click
		/// refuses to start another download.
		/// </summary>
		private bool stopRequested = false;

		/// <summary>
		/// Region code sent to the lookup, set by SetRegion.
		/// </summary>
		internal string regionCode;

		/// <summary>
		/// Path of the encrypted firmware file. The save dialog sets it for a download and the open
		/// dialog sets it for a manual decrypt. A reconnect reuses it, and DecryptWorker derives
		/// its output path from it.
		/// </summary>
		internal string filePath;

		/// <summary>
		/// Sampled once in the constructor and not refreshed here. checkButton_Click consults this
		/// stored value, so a connection that comes up later is not noticed until the program
		/// restarts.
		/// </summary>
		internal bool networkAvailable;

		private Button decryptButton;

		private GroupBox firmwareGroupBox;

		private GroupBox downloadGroupBox;

		private Label regionLabel;

		private Label fileLabel;

		private Label versionLabel;

		private Label sizeCaptionLabel;

		private Label speedCaptionLabel;

		private Label sizeLabel;

		private Label speedLabel;

		private TextBox fileTextBox;

		private MenuStrip mainMenuStrip;

		private ToolStripMenuItem aboutToolStripMenuItem;

		private Button oldFirmwareButton;

		private Button infoButton;

		private ToolStripMenuItem odinDownloadercomToolStripMenuItem;

		private ToolStripMenuItem samFirmToolcomToolStripMenuItem;

		/// <summary>
		/// Set to null in the constructor. Dispose releases it only when it is non-null.
		/// </summary>
		internal IContainer components;

		internal Button checkButton;

		internal Button downloadButton;

		internal CheckBox binaryNatureCheckBox;

		internal CheckBox autoDecryptCheckBox;

		internal Label modelLabel;

		internal OpenFileDialog openFileDialog;

		internal ProgressBar progressBar;

		internal RichTextBox logTextBox;

		internal SaveFileDialog saveFileDialog;

		internal TextBox versionTextBox;

		internal ComboBox regionComboBox;

		internal ComboBox modelComboBox;

		internal ToolStripMenuItem fileToolStripMenuItem;

		internal ToolStripMenuItem moreToolStripMenuItem;

		internal ToolStripMenuItem exitToolStripMenuItem;

		internal ToolStripMenuItem samsungUsbDrivercomToolStripMenuItem;

		internal ToolStripSeparator toolStripSeparator1;

		internal ToolStripSeparator toolStripSeparator2;

		internal ToolStripSeparator toolStripSeparator3;

		/// <summary>
		/// Network state is read before the controls are built. InitializeComponent creates every
		/// control that the other methods use, so nothing may touch a control before it runs.
		/// </summary>
		public MainForm()
		{
			networkAvailable = NetworkInterface.GetIsNetworkAvailable();
			components = null;
			InitializeComponent();
		}

		/// <summary>
		/// Selecting the empty range at the end makes SelectionColor apply only to the appended
		/// text and leaves earlier log lines unchanged. Any exception is dropped, so a logging call
		/// never throws back to its caller. The blue and black variants work the same way.
		/// </summary>
		public void AppendRedText(string text)
		{
			try
			{
				logTextBox.Select(logTextBox.TextLength, 0);
				logTextBox.SelectionColor = Color.Red;
				logTextBox.AppendText(text);
			}
			catch
			{
			}
		}

		public void AppendBlueText(string text)
		{
			try
			{
				logTextBox.Select(logTextBox.TextLength, 0);
				logTextBox.SelectionColor = Color.Blue;
				logTextBox.AppendText(text);
			}
			catch
			{
			}
		}

		public void AppendBlackText(string text)
		{
			try
			{
				logTextBox.Select(logTextBox.TextLength, 0);
				logTextBox.SelectionColor = Color.Black;
				logTextBox.AppendText(text);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Other code polls this flag while a transfer runs. A true result means the user paused or
		/// the form is closing.
		/// </summary>
		public bool IsStopRequested()
		{
			return stopRequested;
		}

		public void SetStopRequested(bool stop)
		{
			stopRequested = stop;
		}

		/// <summary>
		/// The form is handed to Logger, Transfer and Decryptor before anything is logged. If
		/// either list file cannot be read, the empty catch leaves the lists empty and the form
		/// still opens. bool.Parse throws if a saved flag is not "True" or "False".
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			Logger.SetForm(this);
			Transfer.SetForm(this);
			Decryptor.SetForm(this);
			try
			{
				modelComboBox.Items.Clear();
				modelComboBox.Items.AddRange(File.ReadAllLines(Application.StartupPath + "\\DLL\\models.ini"));
				regionComboBox.Items.Clear();
				regionComboBox.Items.AddRange(File.ReadAllLines(Application.StartupPath + "\\DLL\\region.ini"));
			}
			catch
			{
			}
			modelComboBox.Text = Settings.Get("Model");
			regionComboBox.Text = Settings.Get("Region");
			binaryNatureCheckBox.Checked = bool.Parse(Settings.Get("BinaryNature"));
			autoDecryptCheckBox.Checked = bool.Parse(Settings.Get("AutoDecrypt"));
			// With a saved model and region, the usage notes are shown and the action buttons stay
			// disabled until a model is picked or a lookup runs. Without them, the placeholder
			// captions are shown, and checkButton_Click tests for those exact captions.
			if (!string.IsNullOrEmpty(modelComboBox.Text) && !string.IsNullOrEmpty(regionComboBox.Text))
			{
				FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
				Logger.WriteLine("SamFirm v" + versionInfo.FileVersion + " 汉化 By 100200300");
				Logger.WriteLine("使用说明：");
				Logger.WriteLine("1、选择需要下载的手机型号。");
				Logger.WriteLine("2、选择地区代码，如国行手机就填写CHC。");
				AppendBlueText("提示：");
				AppendBlackText("点击 (!) 按钮可获取更多信息。\n");
				Logger.WriteLine("3、勾选下载五件套可完整下载固件，包括pit分区表。");
				Logger.WriteLine("4、可点击检查更新。");
				Logger.WriteLine("5、点击下载即可。");
				Logger.WriteLine("或者点击下载旧版固件获取早期的版本。");
				AppendBlueText("如果下拉列表没有你的机型，请手动输入信息。");
				// Replaces the process-wide certificate check for WebRequest traffic. A server
				// certificate is accepted only when no SSL policy error was reported.
				ServicePointManager.ServerCertificateValidationCallback = (object certificateSender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
				downloadButton.Enabled = false;
				decryptButton.Enabled = false;
				oldFirmwareButton.Enabled = false;
				infoButton.Enabled = false;
			}
			else
			{
				modelComboBox.Text = "Select Model";
				regionComboBox.Text = "Select Region";
			}
		}

		/// <summary>
		/// Settings are written first, from the current control values. The stop flag is set next,
		/// so a running download sees the close request before the session ends and the log is
		/// saved. After the list files are deleted, a later start finds no files, and Load's catch
		/// leaves the lists empty unless the files are present again.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			Settings.Set("Model", modelComboBox.Text);
			Settings.Set("Region", regionComboBox.Text);
			Settings.Set("BinaryNature", binaryNatureCheckBox.Checked.ToString());
			Settings.Set("AutoDecrypt", autoDecryptCheckBox.Checked.ToString());
			SetStopRequested(true);
			FusSession.End();
			Logger.Save();
			try
			{
				if (File.Exists(Application.StartupPath + "\\DLL\\models.ini"))
				{
					File.Delete(Application.StartupPath + "\\DLL\\models.ini");
				}
				if (File.Exists(Application.StartupPath + "\\DLL\\region.ini"))
				{
					File.Delete(Application.StartupPath + "\\DLL\\region.ini");
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Matches the box text exactly (ordinal, case-sensitive) against "Country (CODE)" entries
		/// and stores only the code. The first match wins, and both "Nordic countries (NEE)" and
		/// "Open Austria (NEE)" give NEE. Text that matches no entry is used unchanged. A typed
		/// bare code such as "XEF" therefore passes straight through as "XEF", while "France (XEF)"
		/// picked from the list also gives "XEF".
		/// </summary>
		public void SetRegion(string region)
		{
			regionComboBox.Text = region;
			if (regionComboBox.Text.Equals("Afghanistan (AFG)"))
			{
				regionCode = "AFG";
			}
			else if (regionComboBox.Text.Equals("Algeria (TMC)"))
			{
				regionCode = "TMC";
			}
			else if (regionComboBox.Text.Equals("Argentina (ARO)"))
			{
				regionCode = "ARO";
			}
			else if (regionComboBox.Text.Equals("Argentina (ANC)"))
			{
				regionCode = "ANC";
			}
			else if (regionComboBox.Text.Equals("Argentina (CTI)"))
			{
				regionCode = "CTI";
			}
			else if (regionComboBox.Text.Equals("Argentina (UFN)"))
			{
				regionCode = "UFN";
			}
			else if (regionComboBox.Text.Equals("Argentina (PSN)"))
			{
				regionCode = "PSN";
			}
			else if (regionComboBox.Text.Equals("Australia (XSA)"))
			{
				regionCode = "XSA";
			}
			else if (regionComboBox.Text.Equals("Australia (OPS)"))
			{
				regionCode = "OPS";
			}
			else if (regionComboBox.Text.Equals("Australia (TEL)"))
			{
				regionCode = "TEL";
			}
			else if (regionComboBox.Text.Equals("Australia (VAU)"))
			{
				regionCode = "VAU";
			}
			else if (regionComboBox.Text.Equals("Austria (TTR)"))
			{
				regionCode = "TTR";
			}
			else if (regionComboBox.Text.Equals("Austria (DRE)"))
			{
				regionCode = "DRE";
			}
			else if (regionComboBox.Text.Equals("Austria (MOB)"))
			{
				regionCode = "MOB";
			}
			else if (regionComboBox.Text.Equals("Austria (MAX)"))
			{
				regionCode = "MAX";
			}
			else if (regionComboBox.Text.Equals("Austria (TRG)"))
			{
				regionCode = "TRG";
			}
			else if (regionComboBox.Text.Equals("Baltic (SEB)"))
			{
				regionCode = "SEB";
			}
			else if (regionComboBox.Text.Equals("Belgium (PRO)"))
			{
				regionCode = "PRO";
			}
			else if (regionComboBox.Text.Equals("Bolivia (BVO)"))
			{
				regionCode = "BVO";
			}
			else if (regionComboBox.Text.Equals("Bosnia and Herzegovina (TEB)"))
			{
				regionCode = "TEB";
			}
			else if (regionComboBox.Text.Equals("Bosnia and Herzegovina (BHT)"))
			{
				regionCode = "BHT";
			}
			else if (regionComboBox.Text.Equals("Brazil (ZTO)"))
			{
				regionCode = "ZTO";
			}
			else if (regionComboBox.Text.Equals("Brazil (ZTA)"))
			{
				regionCode = "ZTA";
			}
			else if (regionComboBox.Text.Equals("Brazil (ZTR)"))
			{
				regionCode = "ZTR";
			}
			else if (regionComboBox.Text.Equals("Brazil (ZTM)"))
			{
				regionCode = "ZTM";
			}
			else if (regionComboBox.Text.Equals("Brazil (ZVV)"))
			{
				regionCode = "ZVV";
			}
			else if (regionComboBox.Text.Equals("Bulgaria (GBL)"))
			{
				regionCode = "GBL";
			}
			else if (regionComboBox.Text.Equals("Bulgaria (BGL)"))
			{
				regionCode = "BGL";
			}
			else if (regionComboBox.Text.Equals("Bulgaria (MTL)"))
			{
				regionCode = "MTL";
			}
			else if (regionComboBox.Text.Equals("Bulgaria (VVT)"))
			{
				regionCode = "VVT";
			}
			else if (regionComboBox.Text.Equals("Chile (CRC)"))
			{
				regionCode = "CRC";
			}
			else if (regionComboBox.Text.Equals("Chile (CHO)"))
			{
				regionCode = "CHO";
			}
			else if (regionComboBox.Text.Equals("Chile (CHL)"))
			{
				regionCode = "CHL";
			}
			else if (regionComboBox.Text.Equals("Chile (CHE)"))
			{
				regionCode = "CHE";
			}
			else if (regionComboBox.Text.Equals("Chile (CHX)"))
			{
				regionCode = "CHX";
			}
			else if (regionComboBox.Text.Equals("Chile (CHT)"))
			{
				regionCode = "CHT";
			}
			else if (regionComboBox.Text.Equals("Chile (CHV)"))
			{
				regionCode = "CHV";
			}
			else if (regionComboBox.Text.Equals("China (CMC)"))
			{
				regionCode = "CMC";
			}
			else if (regionComboBox.Text.Equals("China (CHM)"))
			{
				regionCode = "CHM";
			}
			else if (regionComboBox.Text.Equals("China (INT)"))
			{
				regionCode = "INT";
			}
			else if (regionComboBox.Text.Equals("China (CUH)"))
			{
				regionCode = "CUH";
			}
			else if (regionComboBox.Text.Equals("Colombia (COO)"))
			{
				regionCode = "COO";
			}
			else if (regionComboBox.Text.Equals("Colombia (COM)"))
			{
				regionCode = "COM";
			}
			else if (regionComboBox.Text.Equals("Colombia (COE)"))
			{
				regionCode = "COE";
			}
			else if (regionComboBox.Text.Equals("Colombia (COB)"))
			{
				regionCode = "COB";
			}
			else if (regionComboBox.Text.Equals("Costa Rica (ICE)"))
			{
				regionCode = "ICE";
			}
			else if (regionComboBox.Text.Equals("Croatia (DHR)"))
			{
				regionCode = "DHR";
			}
			else if (regionComboBox.Text.Equals("Croatia (CRO)"))
			{
				regionCode = "CRO";
			}
			else if (regionComboBox.Text.Equals("Croatia (TWO)"))
			{
				regionCode = "TWO";
			}
			else if (regionComboBox.Text.Equals("Croatia (VIP)"))
			{
				regionCode = "VIP";
			}
			else if (regionComboBox.Text.Equals("Cyprus (CYV)"))
			{
				regionCode = "CYV";
			}
			else if (regionComboBox.Text.Equals("Czech Republic (ETL)"))
			{
				regionCode = "ETL";
			}
			else if (regionComboBox.Text.Equals("Czech Republic (O2C)"))
			{
				regionCode = "O2C";
			}
			else if (regionComboBox.Text.Equals("Czech Republic (TMZ)"))
			{
				regionCode = "TMZ";
			}
			else if (regionComboBox.Text.Equals("Czech Republic (VDC)"))
			{
				regionCode = "VDC";
			}
			else if (regionComboBox.Text.Equals("Dominican Republic (CDR)"))
			{
				regionCode = "CDR";
			}
			else if (regionComboBox.Text.Equals("Dominican Republic (DOR)"))
			{
				regionCode = "DOR";
			}
			else if (regionComboBox.Text.Equals("Ecuador (ECO)"))
			{
				regionCode = "ECO";
			}
			else if (regionComboBox.Text.Equals("Ecuador (EBE)"))
			{
				regionCode = "EBE";
			}
			else if (regionComboBox.Text.Equals("Ecuador (ALE)"))
			{
				regionCode = "ALE";
			}
			else if (regionComboBox.Text.Equals("Egypt (EGY)"))
			{
				regionCode = "EGY";
			}
			else if (regionComboBox.Text.Equals("Fiji (VFJ)"))
			{
				regionCode = "VFJ";
			}
			else if (regionComboBox.Text.Equals("France (XEF)"))
			{
				regionCode = "XEF";
			}
			else if (regionComboBox.Text.Equals("France (BOG)"))
			{
				regionCode = "BOG";
			}
			else if (regionComboBox.Text.Equals("France (FTM)"))
			{
				regionCode = "FTM";
			}
			else if (regionComboBox.Text.Equals("France (SFR)"))
			{
				regionCode = "SFR";
			}
			else if (regionComboBox.Text.Equals("Germany (DBT)"))
			{
				regionCode = "DBT";
			}
			else if (regionComboBox.Text.Equals("Germany (XEG)"))
			{
				regionCode = "XEG";
			}
			else if (regionComboBox.Text.Equals("Germany (DDE)"))
			{
				regionCode = "DDE";
			}
			else if (regionComboBox.Text.Equals("Germany (VIA)"))
			{
				regionCode = "VIA";
			}
			else if (regionComboBox.Text.Equals("Germany (DTM)"))
			{
				regionCode = "DTM";
			}
			else if (regionComboBox.Text.Equals("Germany (VD2)"))
			{
				regionCode = "VD2";
			}
			else if (regionComboBox.Text.Equals("Greece (EUR)"))
			{
				regionCode = "EUR";
			}
			else if (regionComboBox.Text.Equals("Greece (COS)"))
			{
				regionCode = "COS";
			}
			else if (regionComboBox.Text.Equals("Greece (VGR)"))
			{
				regionCode = "VGR";
			}
			else if (regionComboBox.Text.Equals("Guatemala (PGU)"))
			{
				regionCode = "PGU";
			}
			else if (regionComboBox.Text.Equals("Guatemala (TGU)"))
			{
				regionCode = "TGU";
			}
			else if (regionComboBox.Text.Equals("Guatemala (CGU)"))
			{
				regionCode = "CGU";
			}
			else if (regionComboBox.Text.Equals("Hungary (XEH)"))
			{
				regionCode = "XEH";
			}
			else if (regionComboBox.Text.Equals("Hungary (TMH)"))
			{
				regionCode = "TMH";
			}
			else if (regionComboBox.Text.Equals("Hungary (PAN)"))
			{
				regionCode = "PAN";
			}
			else if (regionComboBox.Text.Equals("Hungary (VDH)"))
			{
				regionCode = "VDH";
			}
			else if (regionComboBox.Text.Equals("Iran (THR)"))
			{
				regionCode = "THR";
			}
			else if (regionComboBox.Text.Equals("Iraq (MID)"))
			{
				regionCode = "MID";
			}
			else if (regionComboBox.Text.Equals("Ireland (TSI)"))
			{
				regionCode = "TSI";
			}
			else if (regionComboBox.Text.Equals("Ireland (MET)"))
			{
				regionCode = "MET";
			}
			else if (regionComboBox.Text.Equals("Ireland (3IE)"))
			{
				regionCode = "3IE";
			}
			else if (regionComboBox.Text.Equals("Ireland (VDI)"))
			{
				regionCode = "VDI";
			}
			else if (regionComboBox.Text.Equals("Israel (ILO)"))
			{
				regionCode = "ILO";
			}
			else if (regionComboBox.Text.Equals("Israel (CEL)"))
			{
				regionCode = "CEL";
			}
			else if (regionComboBox.Text.Equals("Israel (PTR)"))
			{
				regionCode = "PTR";
			}
			else if (regionComboBox.Text.Equals("Israel (PCL)"))
			{
				regionCode = "PCL";
			}
			else if (regionComboBox.Text.Equals("Italy (ITV)"))
			{
				regionCode = "ITV";
			}
			else if (regionComboBox.Text.Equals("Italy (HUI)"))
			{
				regionCode = "HUI";
			}
			else if (regionComboBox.Text.Equals("Italy (TIM)"))
			{
				regionCode = "TIM";
			}
			else if (regionComboBox.Text.Equals("Italy (OMN)"))
			{
				regionCode = "OMN";
			}
			else if (regionComboBox.Text.Equals("Italy (WIN)"))
			{
				regionCode = "WIN";
			}
			else if (regionComboBox.Text.Equals("India (INS)"))
			{
				regionCode = "INS";
			}
			else if (regionComboBox.Text.Equals("India (IND)"))
			{
				regionCode = "IND";
			}
			else if (regionComboBox.Text.Equals("India (HYA)"))
			{
				regionCode = "HYA";
			}
			else if (regionComboBox.Text.Equals("Jamaica (CWW)"))
			{
				regionCode = "CWW";
			}
			else if (regionComboBox.Text.Equals("Jamaica (JDI)"))
			{
				regionCode = "JDI";
			}
			else if (regionComboBox.Text.Equals("Kenya (AFR)"))
			{
				regionCode = "AFR";
			}
			else if (regionComboBox.Text.Equals("Libya (BTC)"))
			{
				regionCode = "BTC";
			}
			else if (regionComboBox.Text.Equals("Luxembourg (LUX)"))
			{
				regionCode = "LUX";
			}
			else if (regionComboBox.Text.Equals("Macedonia (MBM)"))
			{
				regionCode = "MBM";
			}
			else if (regionComboBox.Text.Equals("Mauritius (MRU)"))
			{
				regionCode = "MRU";
			}
			else if (regionComboBox.Text.Equals("Mexico (IUS)"))
			{
				regionCode = "IUS";
			}
			else if (regionComboBox.Text.Equals("Mexico (TMM)"))
			{
				regionCode = "TMM";
			}
			else if (regionComboBox.Text.Equals("Mexico (TCE)"))
			{
				regionCode = "TCE";
			}
			else if (regionComboBox.Text.Equals("Morocco (MAT)"))
			{
				regionCode = "MAT";
			}
			else if (regionComboBox.Text.Equals("Morocco (MWD)"))
			{
				regionCode = "MWD";
			}
			else if (regionComboBox.Text.Equals("Netherlands (PHN)"))
			{
				regionCode = "PHN";
			}
			else if (regionComboBox.Text.Equals("Netherlands (MMO)"))
			{
				regionCode = "MMO";
			}
			else if (regionComboBox.Text.Equals("Netherlands (DNL)"))
			{
				regionCode = "DNL";
			}
			else if (regionComboBox.Text.Equals("Netherlands (TNL)"))
			{
				regionCode = "TNL";
			}
			else if (regionComboBox.Text.Equals("Netherlands (VDF)"))
			{
				regionCode = "VDF";
			}
			else if (regionComboBox.Text.Equals("New Zealand (NZC)"))
			{
				regionCode = "NZC";
			}
			else if (regionComboBox.Text.Equals("New Zealand (TNZ)"))
			{
				regionCode = "TNZ";
			}
			else if (regionComboBox.Text.Equals("New Zealand (VNZ)"))
			{
				regionCode = "VNZ";
			}
			else if (regionComboBox.Text.Equals("Nordic countries (NEE)"))
			{
				regionCode = "NEE";
			}
			else if (regionComboBox.Text.Equals("Norway (TEN)"))
			{
				regionCode = "TEN";
			}
			else if (regionComboBox.Text.Equals("Open Austria (NEE)"))
			{
				regionCode = "NEE";
			}
			else if (regionComboBox.Text.Equals("Pakistan (PAK)"))
			{
				regionCode = "PAK";
			}
			else if (regionComboBox.Text.Equals("Panama (TPA)"))
			{
				regionCode = "TPA";
			}
			else if (regionComboBox.Text.Equals("Papua New Guinea (PNG)"))
			{
				regionCode = "PNG";
			}
			else if (regionComboBox.Text.Equals("Paraguay (CTP)"))
			{
				regionCode = "CTP";
			}
			else if (regionComboBox.Text.Equals("Paraguay (PSP)"))
			{
				regionCode = "PSP";
			}
			else if (regionComboBox.Text.Equals("Peru (PEO)"))
			{
				regionCode = "PEO";
			}
			else if (regionComboBox.Text.Equals("Peru (PET)"))
			{
				regionCode = "PET";
			}
			else if (regionComboBox.Text.Equals("Peru (PNT)"))
			{
				regionCode = "PNT";
			}
			else if (regionComboBox.Text.Equals("Peru (SAM)"))
			{
				regionCode = "SAM";
			}
			else if (regionComboBox.Text.Equals("Peru (PVT)"))
			{
				regionCode = "PVT";
			}
			else if (regionComboBox.Text.Equals("Peru (XEO)"))
			{
				regionCode = "XEO";
			}
			else if (regionComboBox.Text.Equals("Poland (IDE)"))
			{
				regionCode = "IDE";
			}
			else if (regionComboBox.Text.Equals("Poland (OPV)"))
			{
				regionCode = "OPV";
			}
			else if (regionComboBox.Text.Equals("Poland (DPL)"))
			{
				regionCode = "DPL";
			}
			else if (regionComboBox.Text.Equals("Poland (PLS)"))
			{
				regionCode = "PLS";
			}
			else if (regionComboBox.Text.Equals("Poland (PRT)"))
			{
				regionCode = "PRT";
			}
			else if (regionComboBox.Text.Equals("Poland (TPL)"))
			{
				regionCode = "TPL";
			}
			else if (regionComboBox.Text.Equals("Portugal (MEO)"))
			{
				regionCode = "MEO";
			}
			else if (regionComboBox.Text.Equals("Portugal (OPT)"))
			{
				regionCode = "OPT";
			}
			else if (regionComboBox.Text.Equals("Portugal (TPH)"))
			{
				regionCode = "TPH";
			}
			else if (regionComboBox.Text.Equals("Portugal (TCL)"))
			{
				regionCode = "TCL";
			}
			else if (regionComboBox.Text.Equals("Puerto Rico (PCT)"))
			{
				regionCode = "PCT";
			}
			else if (regionComboBox.Text.Equals("Romania (ROM)"))
			{
				regionCode = "ROM";
			}
			else if (regionComboBox.Text.Equals("Romania (COA)"))
			{
				regionCode = "COA";
			}
			else if (regionComboBox.Text.Equals("Romania (ORO)"))
			{
				regionCode = "ORO";
			}
			else if (regionComboBox.Text.Equals("Romania (CNX)"))
			{
				regionCode = "CNX";
			}
			else if (regionComboBox.Text.Equals("Saudi Arabia (KSA)"))
			{
				regionCode = "KSA";
			}
			else if (regionComboBox.Text.Equals("Saudi Arabia (ACR)"))
			{
				regionCode = "ACR";
			}
			else if (regionComboBox.Text.Equals("Saudi Arabia (WTL)"))
			{
				regionCode = "WTL";
			}
			else if (regionComboBox.Text.Equals("Saudi Arabia (XFU)"))
			{
				regionCode = "XFU";
			}
			else if (regionComboBox.Text.Equals("Serbia (TOP)"))
			{
				regionCode = "TOP";
			}
			else if (regionComboBox.Text.Equals("Slovakia (ORX)"))
			{
				regionCode = "ORX";
			}
			else if (regionComboBox.Text.Equals("Slovakia (SIO)"))
			{
				regionCode = "SIO";
			}
			else if (regionComboBox.Text.Equals("Slovakia (MOT)"))
			{
				regionCode = "MOT";
			}
			else if (regionComboBox.Text.Equals("Slovakia (SIM)"))
			{
				regionCode = "SIM";
			}
			else if (regionComboBox.Text.Equals("South Africa (XFA)"))
			{
				regionCode = "XFA";
			}
			else if (regionComboBox.Text.Equals("South Africa (XFE)"))
			{
				regionCode = "XFE";
			}
			else if (regionComboBox.Text.Equals("South Africa (XFV)"))
			{
				regionCode = "XFV";
			}
			else if (regionComboBox.Text.Equals("South America (NBS)"))
			{
				regionCode = "NBS";
			}
			else if (regionComboBox.Text.Equals("South East Europe (SEE)"))
			{
				regionCode = "SEE";
			}
			else if (regionComboBox.Text.Equals("Spain (PHE)"))
			{
				regionCode = "PHE";
			}
			else if (regionComboBox.Text.Equals("Spain (XEC)"))
			{
				regionCode = "XEC";
			}
			else if (regionComboBox.Text.Equals("Spain (AMO)"))
			{
				regionCode = "AMO";
			}
			else if (regionComboBox.Text.Equals("Spain (ATL)"))
			{
				regionCode = "ATL";
			}
			else if (regionComboBox.Text.Equals("Sweden (VDS)"))
			{
				regionCode = "VDS";
			}
			else if (regionComboBox.Text.Equals("Sweden (HTS)"))
			{
				regionCode = "HTS";
			}
			else if (regionComboBox.Text.Equals("Switzerland (AUT)"))
			{
				regionCode = "AUT";
			}
			else if (regionComboBox.Text.Equals("Switzerland (SWC)"))
			{
				regionCode = "SWC";
			}
			else if (regionComboBox.Text.Equals("Trinidad and Tobago (TTT)"))
			{
				regionCode = "TTT";
			}
			else if (regionComboBox.Text.Equals("Trinidad and Tobago (EON)"))
			{
				regionCode = "EON";
			}
			else if (regionComboBox.Text.Equals("Tunisia (TUN)"))
			{
				regionCode = "TUN";
			}
			else if (regionComboBox.Text.Equals("Turkey (TUR)"))
			{
				regionCode = "TUR";
			}
			else if (regionComboBox.Text.Equals("United Arab Emirates (LYS)"))
			{
				regionCode = "LYS";
			}
			else if (regionComboBox.Text.Equals("United Arab Emirates (XSG)"))
			{
				regionCode = "XSG";
			}
			else if (regionComboBox.Text.Equals("United Kingdom (VIR)"))
			{
				regionCode = "VIR";
			}
			else if (regionComboBox.Text.Equals("United Kingdom (BTU)"))
			{
				regionCode = "BTU";
			}
			else if (regionComboBox.Text.Equals("United Kingdom (EVR)"))
			{
				regionCode = "EVR";
			}
			else if (regionComboBox.Text.Equals("United Kingdom (H3G)"))
			{
				regionCode = "H3G";
			}
			else if (regionComboBox.Text.Equals("United Kingdom (O2U)"))
			{
				regionCode = "O2U";
			}
			else if (regionComboBox.Text.Equals("United Kingdom (VOD)"))
			{
				regionCode = "VOD";
			}
			else if (regionComboBox.Text.Equals("United Kingdom (XEU)"))
			{
				regionCode = "XEU";
			}
			else if (regionComboBox.Text.Equals("USA (AWS)"))
			{
				regionCode = "AWS";
			}
			else if (regionComboBox.Text.Equals("USA (TMB)"))
			{
				regionCode = "TMB";
			}
			else if (regionComboBox.Text.Equals("USA (CLW)"))
			{
				regionCode = "CLW";
			}
			else if (regionComboBox.Text.Equals("USA (DOB)"))
			{
				regionCode = "DOB";
			}
			else if (regionComboBox.Text.Equals("Uruguay (UFU)"))
			{
				regionCode = "UFU";
			}
			else if (regionComboBox.Text.Equals("Uruguay (UPO)"))
			{
				regionCode = "UPO";
			}
			else if (regionComboBox.Text.Equals("Uruguay (CTU)"))
			{
				regionCode = "CTU";
			}
			else if (regionComboBox.Text.Equals("Zambia (MTZ)"))
			{
				regionCode = "MTZ";
			}
			else
			{
				// Fallback for typed input. comboBox_KeyPress has already uppercased the typed
				// letters, so "xef" typed by hand arrives here as "XEF".
				regionCode = regionComboBox.Text;
			}
		}

		/// <summary>
		/// Clears the log and checks the inputs in order: model placeholder, region placeholder,
		/// then the stored network state. Only when all three pass does it resolve the region code
		/// and start CheckFirmwareWorker in the background.
		/// </summary>
		private void checkButton_Click(object sender, EventArgs e)
		{
			logTextBox.Text = "";
			FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			Logger.WriteLine("SamFirm v" + versionInfo.FileVersion + " By Jordan Reed\n");
			if (modelComboBox.Text == "Select Model")
			{
				ActiveControl = modelComboBox;
				AppendRedText("请输入信息……");
			}
			else if (regionComboBox.Text == "Select Region")
			{
				ActiveControl = regionComboBox;
				AppendRedText("Please Select or input Region ...");
			}
			else if (networkAvailable)
			{
				// The region code is resolved before the worker starts, because the worker reads
				// regionCode.
				SetRegion(regionComboBox.Text);
				if (string.IsNullOrEmpty(modelComboBox.Text) || string.IsNullOrEmpty(regionComboBox.Text))
				{
					Logger.WriteLine("错误：请正确填写信息。");
					return;
				}
				BackgroundWorker backgroundWorker = new BackgroundWorker();
				backgroundWorker.DoWork += CheckFirmwareWorker;
				backgroundWorker.RunWorkerAsync();
			}
			else
			{
				AppendRedText("Connection failed\n");
				AppendBlueText("Please restart the program and make sure you are connected to the Internet ");
			}
		}

		/// <summary>
		/// One button serves for pause, start and resume, depending on its caption. The pause
		/// branch fires only while the caption matches the one ShowPauseButton sets. A pause also
		/// clears ReconnectDownload, so DownloadWorker will not reconnect after the transfer
		/// returns.
		/// </summary>
		private void downloadButton_Click(object sender, EventArgs e)
		{
			if (downloadButton.Text == "暂停")
			{
				Utility.TaskBarProgressPaused(true);
				SetStopRequested(true);
				Utility.ReconnectDownload = false;
				downloadButton.Text = "Download Rom";
				return;
			}
			// A reconnect call passes ReconnectEventArgs with isReconnect set. That path skips the
			// save dialog and reuses filePath from the first attempt. If ReconnectDownload was
			// cleared in the meantime, for example by a pause, the reconnect is dropped.
			bool reconnecting = e.GetType() == typeof(ReconnectEventArgs) && ((ReconnectEventArgs)e).isReconnect;
			if (reconnecting && !Utility.ReconnectDownload)
			{
				return;
			}
			// The flag is still set when a pause was clicked and the worker has not yet come back
			// from DownloadFirmware to clear it.
			if (IsStopRequested())
			{
				Logger.WriteLine("Download thread is still running. Please wait.");
				return;
			}
			if (string.IsNullOrEmpty(firmwareInfo.FileName))
			{
				Logger.WriteLine("No file to download. Please check for update first.");
				return;
			}
			// The expected suffix is made of the last two extensions of the server file name. For
			// "X.zip.enc4", GetFileNameWithoutExtension gives "X.zip", whose extension is ".zip",
			// plus ".enc4", which makes ".zip.enc4". A chosen path "C:\fw\X" then becomes
			// "C:\fw\X.zip.enc4".
			if (!reconnecting)
			{
				string text = Path.GetExtension(Path.GetFileNameWithoutExtension(firmwareInfo.FileName)) + Path.GetExtension(firmwareInfo.FileName);
				saveFileDialog.FileName = firmwareInfo.FileName;
				if (saveFileDialog.ShowDialog() != DialogResult.OK)
				{
					Logger.WriteLine("下载取消。");
					return;
				}
				if (!saveFileDialog.FileName.EndsWith(text))
				{
					filePath = saveFileDialog.FileName + text;
				}
				else
				{
					filePath = saveFileDialog.FileName;
				}
				Logger.WriteLine("\n文件名：" + firmwareInfo.FileName);
				// An existing target asks the user what to do. Yes keeps the file as it is, No
				// deletes it so the download starts from nothing, and Cancel stops here.
				if (File.Exists(filePath))
				{
					switch (new AppendDialogBox().ShowDialog())
					{
					case DialogResult.Yes:
						break;
					case DialogResult.No:
						File.Delete(filePath);
						break;
					case DialogResult.Cancel:
						Logger.WriteLine("下载取消。");
						return;
					default:
						Logger.WriteLine("Error: Wrong DialogResult");
						return;
					}
				}
			}
			// Clears the paused state on the taskbar before the new worker runs. Reconnects reach
			// this line too, skipping the dialog block above.
			Utility.TaskBarProgressPaused(false);
			BackgroundWorker backgroundWorker = new BackgroundWorker();
			backgroundWorker.DoWork += DownloadWorker;
			backgroundWorker.RunWorkerAsync();
		}

		private void decryptButton_Click(object sender, EventArgs e)
		{
			// The dialog opens only when filePath does not name an existing file. A null filePath
			// counts as missing.
			if (!File.Exists(filePath) && openFileDialog.ShowDialog() != DialogResult.OK)
			{
				Logger.WriteLine("Decrypt canceled.");
			}
			else
			{
				// An existing filePath wins over the dialog choice.
				if (!File.Exists(filePath))
				{
					filePath = openFileDialog.FileName;
				}
				BackgroundWorker backgroundWorker = new BackgroundWorker();
				backgroundWorker.DoWork += DecryptWorker;
				backgroundWorker.RunWorkerAsync();
			}
		}

		/// <summary>
		/// Each change is marshalled with Invoke, so workers can call this method, and the call
		/// blocks until the UI thread has applied the change. Nine controls are toggled together,
		/// so no other action can start while a worker runs.
		/// </summary>
		private void SetControlsEnabled(bool enabled)
		{
			modelComboBox.Invoke((MethodInvoker)delegate
			{
				modelComboBox.Enabled = enabled;
			});
			regionComboBox.Invoke((MethodInvoker)delegate
			{
				regionComboBox.Enabled = enabled;
			});
			binaryNatureCheckBox.Invoke((MethodInvoker)delegate
			{
				binaryNatureCheckBox.Enabled = enabled;
			});
			checkButton.Invoke((MethodInvoker)delegate
			{
				checkButton.Enabled = enabled;
			});
			downloadButton.Invoke((MethodInvoker)delegate
			{
				downloadButton.Enabled = enabled;
			});
			oldFirmwareButton.Invoke((MethodInvoker)delegate
			{
				oldFirmwareButton.Enabled = enabled;
			});
			infoButton.Invoke((MethodInvoker)delegate
			{
				infoButton.Enabled = enabled;
			});
			decryptButton.Invoke((MethodInvoker)delegate
			{
				decryptButton.Enabled = enabled;
			});
			autoDecryptCheckBox.Invoke((MethodInvoker)delegate
			{
				autoDecryptCheckBox.Enabled = enabled;
			});
		}

		/// <summary>
		/// The bar value is capped, so 105 shows as 100. The taskbar receives the percent uncapped.
		/// </summary>
		public void SetProgress(int percent)
		{
			progressBar.Invoke((MethodInvoker)delegate
			{
				progressBar.Value = Math.Min(percent, 100);
			});
			TaskbarManager.Instance.SetProgressValue(percent, 100);
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			new SamFirm_advanced.SamFirm.About().ShowDialog();
		}

		/// <summary>
		/// Builds a lookup page address from the model text as typed and opens it.
		/// </summary>
		private void infoButton_Click(object sender, EventArgs e)
		{
			string model = modelComboBox.Text;
			Utility.OpenPage("https://updato.com/firmware-archive-select-model/?exact=1&q=" + model);
		}

		/// <summary>
		/// Re-enables the info button, which Load disables when saved settings are present.
		/// </summary>
		private void modelComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			infoButton.Enabled = true;
		}

		/// <summary>
		/// The model is lowercased before it goes into the page address. For example, "SM-G900F"
		/// becomes "sm-g900f".
		/// </summary>
		private void oldFirmwareButton_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(modelComboBox.Text))
			{
				Logger.WriteLine("Please Select Model First");
			}
			else
			{
				string model = modelComboBox.Text.ToLower();
				Utility.OpenPage("https://factory-images.example/samsung-" + model);
			}
		}

		/// <summary>
		/// Attached to both combo boxes, this handler uppercases each typed ASCII lowercase letter
		/// as it is entered, so 'g' becomes 'G'. Digits, symbols, uppercase letters and other
		/// characters pass through unchanged. Items picked from the list do not go through it.
		/// </summary>
		private void comboBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar >= 'a' && e.KeyChar <= 'z')
			{
				e.KeyChar = Convert.ToChar(e.KeyChar.ToString().ToUpper());
			}
		}

		/// <summary>
		/// Deletes the list files and exits. Application.Exit still raises FormClosing, which saves
		/// the settings and runs the same deletes again, guarded by the exists checks.
		/// </summary>
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (File.Exists(Application.StartupPath + "\\DLL\\models.ini"))
				{
					File.Delete(Application.StartupPath + "\\DLL\\models.ini");
				}
				if (File.Exists(Application.StartupPath + "\\DLL\\region.ini"))
				{
					File.Delete(Application.StartupPath + "\\DLL\\region.ini");
				}
			}
			catch
			{
			}
			Application.Exit();
		}

		/// <summary>
		/// Each of these menu handlers opens a fixed page through Utility.OpenPage.
		/// </summary>
		private void samFirmToolcomToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Utility.OpenPage("https://firmware-tools.example/");
		}

		private void odinDownloadercomToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Utility.OpenPage("https://flash-utility.example/");
		}

		private void samsungUsbDrivercomToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Utility.OpenPage("https://device-drivers.example/");
		}

		/// <summary>
		/// Releases the component container only on an explicit dispose and when it exists, then
		/// lets the base form release the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and places every control and wires their events. Enter triggers checkButton
		/// because it is the AcceptButton. The save dialog neither adds an extension nor asks
		/// before overwriting, because downloadButton_Click appends the suffix itself and handles
		/// an existing file with its own dialog. The auto-decrypt box starts checked, but Load
		/// overwrites this from settings.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.firmwareGroupBox = new System.Windows.Forms.GroupBox();
			this.regionComboBox = new System.Windows.Forms.ComboBox();
			this.sizeLabel = new System.Windows.Forms.Label();
			this.modelComboBox = new System.Windows.Forms.ComboBox();
			this.infoButton = new System.Windows.Forms.Button();
			this.checkButton = new System.Windows.Forms.Button();
			this.binaryNatureCheckBox = new System.Windows.Forms.CheckBox();
			this.sizeCaptionLabel = new System.Windows.Forms.Label();
			this.speedLabel = new System.Windows.Forms.Label();
			this.speedCaptionLabel = new System.Windows.Forms.Label();
			this.regionLabel = new System.Windows.Forms.Label();
			this.modelLabel = new System.Windows.Forms.Label();
			this.downloadGroupBox = new System.Windows.Forms.GroupBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.decryptButton = new System.Windows.Forms.Button();
			this.oldFirmwareButton = new System.Windows.Forms.Button();
			this.downloadButton = new System.Windows.Forms.Button();
			this.autoDecryptCheckBox = new System.Windows.Forms.CheckBox();
			this.versionTextBox = new System.Windows.Forms.TextBox();
			this.fileTextBox = new System.Windows.Forms.TextBox();
			this.versionLabel = new System.Windows.Forms.Label();
			this.fileLabel = new System.Windows.Forms.Label();
			this.logTextBox = new System.Windows.Forms.RichTextBox();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.odinDownloadercomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.samsungUsbDrivercomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.samFirmToolcomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.firmwareGroupBox.SuspendLayout();
			this.downloadGroupBox.SuspendLayout();
			this.mainMenuStrip.SuspendLayout();
			this.SuspendLayout();
			this.firmwareGroupBox.Controls.Add(this.regionComboBox);
			this.firmwareGroupBox.Controls.Add(this.sizeLabel);
			this.firmwareGroupBox.Controls.Add(this.modelComboBox);
			this.firmwareGroupBox.Controls.Add(this.infoButton);
			this.firmwareGroupBox.Controls.Add(this.checkButton);
			this.firmwareGroupBox.Controls.Add(this.binaryNatureCheckBox);
			this.firmwareGroupBox.Controls.Add(this.sizeCaptionLabel);
			this.firmwareGroupBox.Controls.Add(this.speedLabel);
			this.firmwareGroupBox.Controls.Add(this.speedCaptionLabel);
			this.firmwareGroupBox.Controls.Add(this.regionLabel);
			this.firmwareGroupBox.Controls.Add(this.modelLabel);
			this.firmwareGroupBox.Location = new System.Drawing.Point(12, 26);
			this.firmwareGroupBox.Margin = new System.Windows.Forms.Padding(2);
			this.firmwareGroupBox.Name = "firmwareGroupBox";
			this.firmwareGroupBox.Padding = new System.Windows.Forms.Padding(2);
			this.firmwareGroupBox.Size = new System.Drawing.Size(246, 129);
			this.firmwareGroupBox.TabIndex = 0;
			this.firmwareGroupBox.TabStop = false;
			this.firmwareGroupBox.Text = "固件信息";
			this.regionComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.regionComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.regionComboBox.FormattingEnabled = true;
			this.regionComboBox.Location = new System.Drawing.Point(52, 47);
			this.regionComboBox.Name = "regionComboBox";
			this.regionComboBox.Size = new System.Drawing.Size(189, 23);
			this.regionComboBox.TabIndex = 4;
			this.regionComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox_KeyPress);
			this.sizeLabel.AutoSize = true;
			this.sizeLabel.Location = new System.Drawing.Point(38, 110);
			this.sizeLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(33, 15);
			this.sizeLabel.TabIndex = 13;
			this.sizeLabel.Text = "0 GB";
			this.modelComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.modelComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.modelComboBox.FormattingEnabled = true;
			this.modelComboBox.Location = new System.Drawing.Point(52, 18);
			this.modelComboBox.Name = "modelComboBox";
			this.modelComboBox.Size = new System.Drawing.Size(189, 23);
			this.modelComboBox.TabIndex = 3;
			this.modelComboBox.SelectedIndexChanged += new System.EventHandler(this.modelComboBox_SelectedIndexChanged);
			this.modelComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox_KeyPress);
			this.infoButton.Enabled = false;
			this.infoButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.infoButton.Location = new System.Drawing.Point(216, 77);
			this.infoButton.Margin = new System.Windows.Forms.Padding(2);
			this.infoButton.Name = "infoButton";
			this.infoButton.Size = new System.Drawing.Size(25, 24);
			this.infoButton.TabIndex = 3;
			this.infoButton.Text = "!";
			this.infoButton.UseVisualStyleBackColor = true;
			this.infoButton.Click += new System.EventHandler(this.infoButton_Click);
			this.checkButton.Location = new System.Drawing.Point(113, 77);
			this.checkButton.Margin = new System.Windows.Forms.Padding(2);
			this.checkButton.Name = "checkButton";
			this.checkButton.Size = new System.Drawing.Size(99, 24);
			this.checkButton.TabIndex = 3;
			this.checkButton.Text = "检查固件";
			this.checkButton.UseVisualStyleBackColor = true;
			this.checkButton.Click += new System.EventHandler(this.checkButton_Click);
			this.binaryNatureCheckBox.AutoSize = true;
			this.binaryNatureCheckBox.Location = new System.Drawing.Point(8, 80);
			this.binaryNatureCheckBox.Margin = new System.Windows.Forms.Padding(2);
			this.binaryNatureCheckBox.Name = "binaryNatureCheckBox";
			this.binaryNatureCheckBox.Size = new System.Drawing.Size(103, 19);
			this.binaryNatureCheckBox.TabIndex = 2;
			this.binaryNatureCheckBox.Text = "下载五件套";
			this.binaryNatureCheckBox.UseVisualStyleBackColor = true;
			this.sizeCaptionLabel.AutoSize = true;
			this.sizeCaptionLabel.Location = new System.Drawing.Point(5, 110);
			this.sizeCaptionLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.sizeCaptionLabel.Name = "sizeCaptionLabel";
			this.sizeCaptionLabel.Size = new System.Drawing.Size(29, 15);
			this.sizeCaptionLabel.TabIndex = 2;
			this.sizeCaptionLabel.Text = "大小";
			this.speedLabel.AutoSize = true;
			this.speedLabel.Location = new System.Drawing.Point(151, 110);
			this.speedLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.speedLabel.Name = "speedLabel";
			this.speedLabel.Size = new System.Drawing.Size(45, 15);
			this.speedLabel.TabIndex = 12;
			this.speedLabel.Text = "0 KB/s";
			this.speedCaptionLabel.AutoSize = true;
			this.speedCaptionLabel.Location = new System.Drawing.Point(107, 110);
			this.speedCaptionLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.speedCaptionLabel.Name = "speedCaptionLabel";
			this.speedCaptionLabel.Size = new System.Drawing.Size(39, 15);
			this.speedCaptionLabel.TabIndex = 11;
			this.speedCaptionLabel.Text = "速度";
			this.regionLabel.AutoSize = true;
			this.regionLabel.Location = new System.Drawing.Point(5, 53);
			this.regionLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.regionLabel.Name = "regionLabel";
			this.regionLabel.Size = new System.Drawing.Size(45, 15);
			this.regionLabel.TabIndex = 1;
			this.regionLabel.Text = "地区";
			this.modelLabel.AutoSize = true;
			this.modelLabel.Location = new System.Drawing.Point(5, 26);
			this.modelLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.modelLabel.Name = "modelLabel";
			this.modelLabel.Size = new System.Drawing.Size(42, 15);
			this.modelLabel.TabIndex = 0;
			this.modelLabel.Text = "机型";
			this.downloadGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.downloadGroupBox.Controls.Add(this.progressBar);
			this.downloadGroupBox.Controls.Add(this.decryptButton);
			this.downloadGroupBox.Controls.Add(this.oldFirmwareButton);
			this.downloadGroupBox.Controls.Add(this.downloadButton);
			this.downloadGroupBox.Controls.Add(this.autoDecryptCheckBox);
			this.downloadGroupBox.Controls.Add(this.versionTextBox);
			this.downloadGroupBox.Controls.Add(this.fileTextBox);
			this.downloadGroupBox.Controls.Add(this.versionLabel);
			this.downloadGroupBox.Controls.Add(this.fileLabel);
			this.downloadGroupBox.Location = new System.Drawing.Point(262, 26);
			this.downloadGroupBox.Margin = new System.Windows.Forms.Padding(2);
			this.downloadGroupBox.Name = "downloadGroupBox";
			this.downloadGroupBox.Padding = new System.Windows.Forms.Padding(2);
			this.downloadGroupBox.Size = new System.Drawing.Size(507, 129);
			this.downloadGroupBox.TabIndex = 1;
			this.downloadGroupBox.TabStop = false;
			this.downloadGroupBox.Text = "下载信息";
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar.Location = new System.Drawing.Point(60, 74);
			this.progressBar.Margin = new System.Windows.Forms.Padding(2);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(438, 22);
			this.progressBar.TabIndex = 10;
			this.decryptButton.Location = new System.Drawing.Point(268, 100);
			this.decryptButton.Margin = new System.Windows.Forms.Padding(2);
			this.decryptButton.Name = "decryptButton";
			this.decryptButton.Size = new System.Drawing.Size(71, 24);
			this.decryptButton.TabIndex = 1;
			this.decryptButton.Text = "手动解密";
			this.decryptButton.UseVisualStyleBackColor = true;
			this.decryptButton.Click += new System.EventHandler(this.decryptButton_Click);
			this.oldFirmwareButton.Location = new System.Drawing.Point(118, 100);
			this.oldFirmwareButton.Margin = new System.Windows.Forms.Padding(2);
			this.oldFirmwareButton.Name = "oldFirmwareButton";
			this.oldFirmwareButton.Size = new System.Drawing.Size(146, 24);
			this.oldFirmwareButton.TabIndex = 0;
			this.oldFirmwareButton.Text = "下载旧版固件";
			this.oldFirmwareButton.UseVisualStyleBackColor = true;
			this.oldFirmwareButton.Click += new System.EventHandler(this.oldFirmwareButton_Click);
			this.downloadButton.Location = new System.Drawing.Point(12, 100);
			this.downloadButton.Margin = new System.Windows.Forms.Padding(2);
			this.downloadButton.Name = "downloadButton";
			this.downloadButton.Size = new System.Drawing.Size(102, 24);
			this.downloadButton.TabIndex = 0;
			this.downloadButton.Text = "立即下载";
			this.downloadButton.UseVisualStyleBackColor = true;
			this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
			this.autoDecryptCheckBox.AutoSize = true;
			this.autoDecryptCheckBox.Checked = true;
			this.autoDecryptCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.autoDecryptCheckBox.Location = new System.Drawing.Point(347, 103);
			this.autoDecryptCheckBox.Margin = new System.Windows.Forms.Padding(2);
			this.autoDecryptCheckBox.Name = "autoDecryptCheckBox";
			this.autoDecryptCheckBox.Size = new System.Drawing.Size(151, 19);
			this.autoDecryptCheckBox.TabIndex = 2;
			this.autoDecryptCheckBox.Text = "下载完后自动解密";
			this.autoDecryptCheckBox.UseVisualStyleBackColor = true;
			this.versionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.versionTextBox.Location = new System.Drawing.Point(60, 47);
			this.versionTextBox.Margin = new System.Windows.Forms.Padding(2);
			this.versionTextBox.Name = "versionTextBox";
			this.versionTextBox.ReadOnly = true;
			this.versionTextBox.Size = new System.Drawing.Size(439, 23);
			this.versionTextBox.TabIndex = 4;
			this.versionTextBox.TabStop = false;
			this.fileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.fileTextBox.Location = new System.Drawing.Point(60, 21);
			this.fileTextBox.Margin = new System.Windows.Forms.Padding(2);
			this.fileTextBox.Name = "fileTextBox";
			this.fileTextBox.ReadOnly = true;
			this.fileTextBox.Size = new System.Drawing.Size(439, 23);
			this.fileTextBox.TabIndex = 3;
			this.fileTextBox.TabStop = false;
			this.versionLabel.AutoSize = true;
			this.versionLabel.Location = new System.Drawing.Point(5, 50);
			this.versionLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(49, 15);
			this.versionLabel.TabIndex = 1;
			this.versionLabel.Text = "版本号";
			this.fileLabel.AutoSize = true;
			this.fileLabel.Location = new System.Drawing.Point(5, 23);
			this.fileLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.fileLabel.Name = "fileLabel";
			this.fileLabel.Size = new System.Drawing.Size(28, 15);
			this.fileLabel.TabIndex = 0;
			this.fileLabel.Text = "文件名";
			this.logTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.logTextBox.BackColor = System.Drawing.Color.White;
			this.logTextBox.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.logTextBox.Location = new System.Drawing.Point(10, 159);
			this.logTextBox.Margin = new System.Windows.Forms.Padding(2);
			this.logTextBox.Name = "logTextBox";
			this.logTextBox.ReadOnly = true;
			this.logTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.logTextBox.Size = new System.Drawing.Size(760, 231);
			this.logTextBox.TabIndex = 2;
			this.logTextBox.TabStop = false;
			this.logTextBox.Text = "";
			this.saveFileDialog.AddExtension = false;
			this.saveFileDialog.Filter = "All files|*.*";
			this.saveFileDialog.OverwritePrompt = false;
			this.saveFileDialog.SupportMultiDottedExtensions = true;
			this.openFileDialog.Filter = "All files|*.*";
			this.openFileDialog.SupportMultiDottedExtensions = true;
			this.mainMenuStrip.BackColor = System.Drawing.Color.Transparent;
			this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.moreToolStripMenuItem});
			this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.mainMenuStrip.Name = "mainMenuStrip";
			this.mainMenuStrip.Size = new System.Drawing.Size(780, 24);
			this.mainMenuStrip.TabIndex = 3;
			this.mainMenuStrip.Text = "menuStrip1";
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "文件";
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
			this.aboutToolStripMenuItem.Text = "关于";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
			this.exitToolStripMenuItem.Text = "退出";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			this.moreToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.odinDownloadercomToolStripMenuItem,
            this.toolStripSeparator1,
            this.samsungUsbDrivercomToolStripMenuItem,
            this.toolStripSeparator2,
            this.samFirmToolcomToolStripMenuItem,
            this.toolStripSeparator3});
			this.moreToolStripMenuItem.Name = "moreToolStripMenuItem";
			this.moreToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
			this.moreToolStripMenuItem.Text = "更多";
			this.odinDownloadercomToolStripMenuItem.Name = "odinDownloadercomToolStripMenuItem";
			this.odinDownloadercomToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.odinDownloadercomToolStripMenuItem.Text = "下载Odin3刷机工具";
			this.odinDownloadercomToolStripMenuItem.Click += new System.EventHandler(this.odinDownloadercomToolStripMenuItem_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(198, 6);
			this.samsungUsbDrivercomToolStripMenuItem.Name = "samsungUsbDrivercomToolStripMenuItem";
			this.samsungUsbDrivercomToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.samsungUsbDrivercomToolStripMenuItem.Text = "下载三星驱动";
			this.samsungUsbDrivercomToolStripMenuItem.Click += new System.EventHandler(this.samsungUsbDrivercomToolStripMenuItem_Click);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(198, 6);
			this.samFirmToolcomToolStripMenuItem.Name = "samFirmToolcomToolStripMenuItem";
			this.samFirmToolcomToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.samFirmToolcomToolStripMenuItem.Text = "检查更新";
			this.samFirmToolcomToolStripMenuItem.Click += new System.EventHandler(this.samFirmToolcomToolStripMenuItem_Click);
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(198, 6);
			base.AcceptButton = this.checkButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(780, 405);
			this.Controls.Add(this.logTextBox);
			this.Controls.Add(this.downloadGroupBox);
			this.Controls.Add(this.firmwareGroupBox);
			this.Controls.Add(this.mainMenuStrip);
			this.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.mainMenuStrip;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(694, 402);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SamFirm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.firmwareGroupBox.ResumeLayout(false);
			this.firmwareGroupBox.PerformLayout();
			this.downloadGroupBox.ResumeLayout(false);
			this.downloadGroupBox.PerformLayout();
			this.mainMenuStrip.ResumeLayout(false);
			this.mainMenuStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Exposes the log box and the speed label to other classes that receive this form.
		/// </summary>
		public RichTextBox GetLogTextBox()
		{
			return logTextBox;
		}

		public Label GetSpeedLabel()
		{
			return speedLabel;
		}

		/// <summary>
		/// Runs on a worker thread. It resets the progress, locks the controls, clears any pending
		/// reconnect, then asks FusClient for the latest firmware and writes the result into
		/// firmwareInfo, which the download and decrypt workers read later. Any exception,
		/// including a size that does not parse, logs a not-found message and unlocks the controls.
		/// </summary>
		private void CheckFirmwareWorker(object sender, DoWorkEventArgs e)
		{
			try
			{
				SetProgress(0);
				SetControlsEnabled(false);
				Utility.ReconnectDownload = false;
				// regionCode must already hold the region code from SetRegion, which
				// checkButton_Click runs before starting this worker.
				firmwareInfo = FusClient.GetLatestFirmware(modelComboBox.Text, regionCode, binaryNatureCheckBox.Checked);
				// An empty file name means nothing was found. The shown fields are cleared, so a
				// file from an earlier lookup is not offered.
				if (string.IsNullOrEmpty(firmwareInfo.FileName))
				{
					fileTextBox.Invoke(new Action(ClearFileName));
					versionTextBox.Invoke(new Action(ClearVersion));
					sizeLabel.Invoke(new Action(ClearSize));
				}
				else
				{
					fileTextBox.Invoke(new Action(ShowFileName));
					versionTextBox.Invoke(new Action(ShowVersion));
					// Size is a byte count in decimal text, and a non-number throws into the
					// catch below. For example, 1610612736 / 1024^3 = 1.5, shown as "1.5 GB".
					// Rounding is to three places, and invariant culture keeps '.' as the
					// separator.
					double size = Math.Round(long.Parse(firmwareInfo.Size) / 1024.0 / 1024.0 / 1024.0, 3);
					sizeLabel.Invoke((MethodInvoker)delegate
					{
						sizeLabel.Text = size.ToString(CultureInfo.InvariantCulture) + " GB";
					});
				}
				SetControlsEnabled(true);
			}
			catch (Exception)
			{
				AppendRedText("Sorry , File is not Found");
				SetControlsEnabled(true);
			}
		}

		/// <summary>
		/// These small helpers run on the UI thread through Invoke from CheckFirmwareWorker. The
		/// show variants read firmwareInfo at the moment they run.
		/// </summary>
		private void ClearFileName()
		{
			fileTextBox.Text = string.Empty;
		}

		private void ClearVersion()
		{
			versionTextBox.Text = string.Empty;
		}

		private void ClearSize()
		{
			sizeLabel.Text = string.Empty;
		}

		private void ShowFileName()
		{
			fileTextBox.Text = firmwareInfo.FileName;
		}

		private void ShowVersion()
		{
			versionTextBox.Text = firmwareInfo.Version;
		}

		/// <summary>
		/// Locks the controls, then turns only the download button back on with the pause caption,
		/// so the user can still pause. Reversing that order would leave the button disabled. When
		/// DownloadFirmware returns, the stop flag tells a paused or interrupted transfer apart
		/// from a finished one.
		/// </summary>
		private void DownloadWorker(object sender, DoWorkEventArgs e)
		{
			try
			{
				SetControlsEnabled(false);
				Utility.ReconnectDownload = false;
				downloadButton.Invoke(new Action(ShowPauseButton));
				Logger.WriteLine("下载路径：" + filePath);
				FusClient.DownloadFirmware(firmwareInfo.ModelPath, firmwareInfo.FileName, firmwareInfo.Version, firmwareInfo.Region, firmwareInfo.ModelType, filePath, firmwareInfo.Size);
				if (IsStopRequested())
				{
					Logger.WriteLine("下载暂停。");
					// Cleared here so the next click can start or resume the download.
					SetStopRequested(false);
					// The flag is cleared when this worker starts and by a pause click. If it is
					// set again by the time the transfer returns, the download is started anew
					// through downloadButton_Click with the stored filePath.
					if (Utility.ReconnectDownload)
					{
						Logger.WriteLine("Reconnecting...");
						Utility.Reconnect(downloadButton_Click);
					}
				}
				else
				{
					Logger.WriteLine("Download finished.");
					bool crcMatched = true;
					// A null CRC skips the check and is treated as a match, so auto-decrypt still
					// runs. A mismatch deletes the file and blocks decryption.
					if (firmwareInfo.Crc == null)
					{
						Logger.WriteLine("Error: Unable to check CRC. Value not set by Samsung");
					}
					else
					{
						Logger.WriteLine("\nChecking CRC32...");
						if (!Utility.CRCCheck(filePath, firmwareInfo.Crc))
						{
							Logger.WriteLine("Error: CRC does not match. Please redownload the file.");
							File.Delete(filePath);
							crcMatched = false;
						}
						else
						{
							Logger.WriteLine("CRC matched.");
						}
					}
					if (crcMatched && autoDecryptCheckBox.Checked)
					{
						decryptButton.Invoke(new Action(EnableDecryptButton));
						// Called directly on the worker thread with null event args. filePath
						// exists at this point, so the open dialog is not shown.
						decryptButton_Click(sender, null);
					}
				}
				// While a reconnect is pending the controls stay locked, so no other action starts
				// between the two attempts. The resume caption differs from the pause caption, so
				// the next click starts a transfer instead of pausing.
				if (!Utility.ReconnectDownload)
				{
					SetControlsEnabled(true);
				}
				downloadButton.Invoke(new Action(ShowResumeButton));
			}
			catch (Exception ex)
			{
				Logger.WriteLine("Error Download_button_Click() -> " + ex);
				// A failed transfer ends the worker as a pause does: the stop flag is cleared and
				// the controls and the resume caption come back.
				SetStopRequested(false);
				SetControlsEnabled(true);
				downloadButton.Invoke(new Action(ShowResumeButton));
			}
		}

		private void ShowPauseButton()
		{
			downloadButton.Enabled = true;
			downloadButton.Text = "暂停";
		}

		private void EnableDecryptButton()
		{
			decryptButton.Enabled = true;
		}

		private void ShowResumeButton()
		{
			downloadButton.Text = "继续下载";
		}

		/// <summary>
		/// Runs on a worker thread with filePath set by the caller. The output path drops the last
		/// extension: "C:\fw\X.zip.enc4" decrypts to "C:\fw\X.zip". The key setup reads
		/// firmwareInfo, so a manual decrypt uses whatever the last lookup stored.
		/// </summary>
		private void DecryptWorker(object sender, DoWorkEventArgs e)
		{
			SetControlsEnabled(false);
			Logger.WriteLine("\n正在解密固件……");
			try
			{
				// The file suffix decides which key setup runs before DecryptFile. Any other suffix goes
				// straight to DecryptFile without key setup.
				if (filePath.EndsWith(".enc2"))
				{
					Decryptor.SetEnc2Key(firmwareInfo.Region, firmwareInfo.Model, firmwareInfo.Version);
				}
				else if (filePath.EndsWith(".enc4"))
				{
					// For ".enc4", BinaryNature equal to 1 selects LogicValueFactory; every other value
					// selects LogicValueHome.
					if (firmwareInfo.BinaryNature == 1)
					{
						Decryptor.SetEnc4Key(firmwareInfo.Version, firmwareInfo.LogicValueFactory);
					}
					else
					{
						Decryptor.SetEnc4Key(firmwareInfo.Version, firmwareInfo.LogicValueHome);
					}
				}
				Decryptor.DecryptFile(filePath, Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath)));
			}
			catch (Exception ex)
			{
				// A failed decrypt keeps the encrypted file and gives the controls back.
				Logger.WriteLine("Error DecryptWorker() -> " + ex);
				SetControlsEnabled(true);
				return;
			}
			// The encrypted file is deleted only after a successful decrypt. A failure to delete
			// it is logged and not rethrown.
			Logger.WriteLine("解密完成");
			SetControlsEnabled(true);
			try
			{
				if (File.Exists(filePath))
				{
					File.Delete(filePath);
					AppendBlueText("所有任务已经完成");
				}
				else
				{
					Logger.WriteLine("");
				}
			}
			catch (IOException ex)
			{
				Logger.WriteLine(ex.Message);
			}
		}
	}
}
