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
using SamFirm;

namespace ns0
{
	/// <summary>
	/// Main window. It resolves model and region, runs lookup, download and decrypt on
	/// BackgroundWorker threads, and marshals UI changes through Invoke.
	/// </summary>
	internal sealed class Form0 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Marks a call to downloadButton_Click as an automatic reconnect (bool_0) rather than a
		/// user click.
		/// </summary>
		public sealed class EventArgs0 : EventArgs
		{
			internal bool bool_0 = false;
		}

		/// <summary>
		/// Filled by the lookup worker and read by the download and decrypt workers. string_5 empty
		/// means no file is known yet.
		/// </summary>
		private Class0.Struct0 firmwareInfo;

		/// <summary>
		/// Pause request and "worker still busy" guard in one. Set by the pause click or close;
		/// cleared only by DownloadWorker.
		/// </summary>
		private bool stopRequested = false;

		/// <summary>
		/// Region code sent to the lookup, set by method_5.
		/// </summary>
		internal string string_0;

		/// <summary>
		/// Full path of the downloaded or chosen file; shared by download and decrypt.
		/// </summary>
		internal string string_1;

		/// <summary>
		/// Network availability captured at construction.
		/// </summary>
		internal bool bool_1;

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

		internal IContainer icontainer_0;

		internal Button button_3;

		internal Button button_4;

		internal CheckBox checkBox_0;

		internal CheckBox checkBox_1;

		internal Label label_7;

		internal OpenFileDialog openFileDialog_0;

		internal ProgressBar progressBar_0;

		internal RichTextBox richTextBox_0;

		internal SaveFileDialog saveFileDialog_0;

		internal TextBox textBox_1;

		internal ComboBox comboBox_0;

		internal ComboBox comboBox_1;

		internal ToolStripMenuItem fileToolStripMenuItem;

		internal ToolStripMenuItem aboutToolStripMenuItem1;

		internal ToolStripMenuItem exitToolStripMenuItem1;

		internal ToolStripMenuItem samsungUsbDrivercomToolStripMenuItem;

		internal ToolStripSeparator toolStripSeparator1;

		internal ToolStripSeparator toolStripSeparator2;

		internal ToolStripSeparator toolStripSeparator3;

		public Form0()
		{
			// Network availability is sampled once here and never refreshed.
			bool networkAvailable = NetworkInterface.GetIsNetworkAvailable();
			bool_1 = networkAvailable;
			IContainer iContainer = null;
			icontainer_0 = iContainer;
			InitializeComponent();
		}

		/// <summary>
		/// Appends without a newline. Selecting an empty range at the end limits the colour to the
		/// new text. Failures such as a disposed control are swallowed so logging never throws.
		/// </summary>
		public void method_0(string string_2)
		{
			try
			{
				richTextBox_0.Select(richTextBox_0.TextLength, 0);
				richTextBox_0.SelectionColor = Color.Red;
				richTextBox_0.AppendText(string_2);
			}
			catch
			{
			}
		}

		public void method_1(string string_2)
		{
			try
			{
				richTextBox_0.Select(richTextBox_0.TextLength, 0);
				richTextBox_0.SelectionColor = Color.Blue;
				richTextBox_0.AppendText(string_2);
			}
			catch
			{
			}
		}

		public void method_2(string string_2)
		{
			try
			{
				richTextBox_0.Select(richTextBox_0.TextLength, 0);
				richTextBox_0.SelectionColor = Color.Black;
				richTextBox_0.AppendText(string_2);
			}
			catch
			{
			}
		}

		public bool method_3()
		{
			return stopRequested;
		}

		public void method_4(bool bool_2)
		{
			stopRequested = bool_2;
		}

		private void Form0_Load(object sender, EventArgs e)
		{
			Class5.smethod_1(this);
			Class13.smethod_1(this);
			Class1.smethod_1(this);
			// A missing or unreadable list file leaves both combo boxes empty, and typed entries
			// still work. Both files are deleted on close and on Exit.
			try
			{
				comboBox_1.Items.Clear();
				comboBox_1.Items.AddRange(File.ReadAllLines(Application.StartupPath + "\\DLL\\models.ini"));
				comboBox_0.Items.Clear();
				comboBox_0.Items.AddRange(File.ReadAllLines(Application.StartupPath + "\\DLL\\region.ini"));
			}
			catch
			{
			}
			comboBox_1.Text = Class11.smethod_1("Model");
			comboBox_0.Text = Class11.smethod_1("Region");
			// bool.Parse accepts only "True"/"False" (any case) and throws on anything else,
			// including an empty setting. FormClosing writes these values with bool.ToString.
			checkBox_0.Checked = bool.Parse(Class11.smethod_1("BinaryNature"));
			checkBox_1.Checked = bool.Parse(Class11.smethod_1("AutoDecrypt"));
			// The help text, the certificate callback and the disabled buttons apply only when
			// both saved values are non-empty. Otherwise the placeholder texts are set, and
			// checkButton_Click compares against them literally.
			if (!string.IsNullOrEmpty(comboBox_1.Text) && !string.IsNullOrEmpty(comboBox_0.Text))
			{
				FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
				Class5.smethod_4("SamFirm v" + versionInfo.FileVersion + " 汉化 By 100200300");
				Class5.smethod_4("使用说明：");
				Class5.smethod_4("1、选择需要下载的手机型号。");
				Class5.smethod_4("2、选择地区代码，如国行手机就填写CHC。");
				method_1("提示：");
				method_2("点击 (!) 按钮可获取更多信息。\n");
				Class5.smethod_4("3、勾选下载五件套可完整下载固件，包括pit分区表。");
				Class5.smethod_4("4、可点击检查更新。");
				Class5.smethod_4("5、点击下载即可。");
				Class5.smethod_4("或者点击下载旧版固件获取早期的版本。");
				method_1("如果下拉列表没有你的机型，请手动输入信息。");
				// Process-wide: an HTTPS certificate is accepted only when the chain and name
				// checks report no error. It is set only in this branch.
				ServicePointManager.ServerCertificateValidationCallback = (object certificateSender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
				button_4.Enabled = false;
				decryptButton.Enabled = false;
				oldFirmwareButton.Enabled = false;
				infoButton.Enabled = false;
			}
			else
			{
				// These exact strings are the "nothing chosen" markers tested in
				// checkButton_Click.
				comboBox_1.Text = "Select Model";
				comboBox_0.Text = "Select Region";
			}
		}

		private void Form0_FormClosing(object sender, FormClosingEventArgs e)
		{
			Class11.smethod_2("Model", comboBox_1.Text);
			Class11.smethod_2("Region", comboBox_0.Text);
			Class11.smethod_2("BinaryNature", checkBox_0.Checked.ToString());
			Class11.smethod_2("AutoDecrypt", checkBox_1.Checked.ToString());
			// Sets the stop flag so a running download takes the pause path once its transfer call
			// returns.
			method_4(true);
			Class3.smethod_0();
			Class5.smethod_3();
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

		public void method_5(string string_2)
		{
			comboBox_0.Text = string_2;
			// Maps a list entry to its three-letter region code. Text that matches no entry is
			// passed through unchanged, so a typed code works as is. Both "Nordic countries (NEE)"
			// and "Open Austria (NEE)" give NEE. Equals is case-sensitive, so entries must match
			// exactly.
			if (comboBox_0.Text.Equals("Afghanistan (AFG)"))
			{
				string_0 = "AFG";
			}
			else if (comboBox_0.Text.Equals("Algeria (TMC)"))
			{
				string_0 = "TMC";
			}
			else if (comboBox_0.Text.Equals("Argentina (ARO)"))
			{
				string_0 = "ARO";
			}
			else if (comboBox_0.Text.Equals("Argentina (ANC)"))
			{
				string_0 = "ANC";
			}
			else if (comboBox_0.Text.Equals("Argentina (CTI)"))
			{
				string_0 = "CTI";
			}
			else if (comboBox_0.Text.Equals("Argentina (UFN)"))
			{
				string_0 = "UFN";
			}
			else if (comboBox_0.Text.Equals("Argentina (PSN)"))
			{
				string_0 = "PSN";
			}
			else if (comboBox_0.Text.Equals("Australia (XSA)"))
			{
				string_0 = "XSA";
			}
			else if (comboBox_0.Text.Equals("Australia (OPS)"))
			{
				string_0 = "OPS";
			}
			else if (comboBox_0.Text.Equals("Australia (TEL)"))
			{
				string_0 = "TEL";
			}
			else if (comboBox_0.Text.Equals("Australia (VAU)"))
			{
				string_0 = "VAU";
			}
			else if (comboBox_0.Text.Equals("Austria (TTR)"))
			{
				string_0 = "TTR";
			}
			else if (comboBox_0.Text.Equals("Austria (DRE)"))
			{
				string_0 = "DRE";
			}
			else if (comboBox_0.Text.Equals("Austria (MOB)"))
			{
				string_0 = "MOB";
			}
			else if (comboBox_0.Text.Equals("Austria (MAX)"))
			{
				string_0 = "MAX";
			}
			else if (comboBox_0.Text.Equals("Austria (TRG)"))
			{
				string_0 = "TRG";
			}
			else if (comboBox_0.Text.Equals("Baltic (SEB)"))
			{
				string_0 = "SEB";
			}
			else if (comboBox_0.Text.Equals("Belgium (PRO)"))
			{
				string_0 = "PRO";
			}
			else if (comboBox_0.Text.Equals("Bolivia (BVO)"))
			{
				string_0 = "BVO";
			}
			else if (comboBox_0.Text.Equals("Bosnia and Herzegovina (TEB)"))
			{
				string_0 = "TEB";
			}
			else if (comboBox_0.Text.Equals("Bosnia and Herzegovina (BHT)"))
			{
				string_0 = "BHT";
			}
			else if (comboBox_0.Text.Equals("Brazil (ZTO)"))
			{
				string_0 = "ZTO";
			}
			else if (comboBox_0.Text.Equals("Brazil (ZTA)"))
			{
				string_0 = "ZTA";
			}
			else if (comboBox_0.Text.Equals("Brazil (ZTR)"))
			{
				string_0 = "ZTR";
			}
			else if (comboBox_0.Text.Equals("Brazil (ZTM)"))
			{
				string_0 = "ZTM";
			}
			else if (comboBox_0.Text.Equals("Brazil (ZVV)"))
			{
				string_0 = "ZVV";
			}
			else if (comboBox_0.Text.Equals("Bulgaria (GBL)"))
			{
				string_0 = "GBL";
			}
			else if (comboBox_0.Text.Equals("Bulgaria (BGL)"))
			{
				string_0 = "BGL";
			}
			else if (comboBox_0.Text.Equals("Bulgaria (MTL)"))
			{
				string_0 = "MTL";
			}
			else if (comboBox_0.Text.Equals("Bulgaria (VVT)"))
			{
				string_0 = "VVT";
			}
			else if (comboBox_0.Text.Equals("Chile (CRC)"))
			{
				string_0 = "CRC";
			}
			else if (comboBox_0.Text.Equals("Chile (CHO)"))
			{
				string_0 = "CHO";
			}
			else if (comboBox_0.Text.Equals("Chile (CHL)"))
			{
				string_0 = "CHL";
			}
			else if (comboBox_0.Text.Equals("Chile (CHE)"))
			{
				string_0 = "CHE";
			}
			else if (comboBox_0.Text.Equals("Chile (CHX)"))
			{
				string_0 = "CHX";
			}
			else if (comboBox_0.Text.Equals("Chile (CHT)"))
			{
				string_0 = "CHT";
			}
			else if (comboBox_0.Text.Equals("Chile (CHV)"))
			{
				string_0 = "CHV";
			}
			else if (comboBox_0.Text.Equals("China (CMC)"))
			{
				string_0 = "CMC";
			}
			else if (comboBox_0.Text.Equals("China (CHM)"))
			{
				string_0 = "CHM";
			}
			else if (comboBox_0.Text.Equals("China (INT)"))
			{
				string_0 = "INT";
			}
			else if (comboBox_0.Text.Equals("China (CUH)"))
			{
				string_0 = "CUH";
			}
			else if (comboBox_0.Text.Equals("Colombia (COO)"))
			{
				string_0 = "COO";
			}
			else if (comboBox_0.Text.Equals("Colombia (COM)"))
			{
				string_0 = "COM";
			}
			else if (comboBox_0.Text.Equals("Colombia (COE)"))
			{
				string_0 = "COE";
			}
			else if (comboBox_0.Text.Equals("Colombia (COB)"))
			{
				string_0 = "COB";
			}
			else if (comboBox_0.Text.Equals("Costa Rica (ICE)"))
			{
				string_0 = "ICE";
			}
			else if (comboBox_0.Text.Equals("Croatia (DHR)"))
			{
				string_0 = "DHR";
			}
			else if (comboBox_0.Text.Equals("Croatia (CRO)"))
			{
				string_0 = "CRO";
			}
			else if (comboBox_0.Text.Equals("Croatia (TWO)"))
			{
				string_0 = "TWO";
			}
			else if (comboBox_0.Text.Equals("Croatia (VIP)"))
			{
				string_0 = "VIP";
			}
			else if (comboBox_0.Text.Equals("Cyprus (CYV)"))
			{
				string_0 = "CYV";
			}
			else if (comboBox_0.Text.Equals("Czech Republic (ETL)"))
			{
				string_0 = "ETL";
			}
			else if (comboBox_0.Text.Equals("Czech Republic (O2C)"))
			{
				string_0 = "O2C";
			}
			else if (comboBox_0.Text.Equals("Czech Republic (TMZ)"))
			{
				string_0 = "TMZ";
			}
			else if (comboBox_0.Text.Equals("Czech Republic (VDC)"))
			{
				string_0 = "VDC";
			}
			else if (comboBox_0.Text.Equals("Dominican Republic (CDR)"))
			{
				string_0 = "CDR";
			}
			else if (comboBox_0.Text.Equals("Dominican Republic (DOR)"))
			{
				string_0 = "DOR";
			}
			else if (comboBox_0.Text.Equals("Ecuador (ECO)"))
			{
				string_0 = "ECO";
			}
			else if (comboBox_0.Text.Equals("Ecuador (EBE)"))
			{
				string_0 = "EBE";
			}
			else if (comboBox_0.Text.Equals("Ecuador (ALE)"))
			{
				string_0 = "ALE";
			}
			else if (comboBox_0.Text.Equals("Egypt (EGY)"))
			{
				string_0 = "EGY";
			}
			else if (comboBox_0.Text.Equals("Fiji (VFJ)"))
			{
				string_0 = "VFJ";
			}
			else if (comboBox_0.Text.Equals("France (XEF)"))
			{
				string_0 = "XEF";
			}
			else if (comboBox_0.Text.Equals("France (BOG)"))
			{
				string_0 = "BOG";
			}
			else if (comboBox_0.Text.Equals("France (FTM)"))
			{
				string_0 = "FTM";
			}
			else if (comboBox_0.Text.Equals("France (SFR)"))
			{
				string_0 = "SFR";
			}
			else if (comboBox_0.Text.Equals("Germany (DBT)"))
			{
				string_0 = "DBT";
			}
			else if (comboBox_0.Text.Equals("Germany (XEG)"))
			{
				string_0 = "XEG";
			}
			else if (comboBox_0.Text.Equals("Germany (DDE)"))
			{
				string_0 = "DDE";
			}
			else if (comboBox_0.Text.Equals("Germany (VIA)"))
			{
				string_0 = "VIA";
			}
			else if (comboBox_0.Text.Equals("Germany (DTM)"))
			{
				string_0 = "DTM";
			}
			else if (comboBox_0.Text.Equals("Germany (VD2)"))
			{
				string_0 = "VD2";
			}
			else if (comboBox_0.Text.Equals("Greece (EUR)"))
			{
				string_0 = "EUR";
			}
			else if (comboBox_0.Text.Equals("Greece (COS)"))
			{
				string_0 = "COS";
			}
			else if (comboBox_0.Text.Equals("Greece (VGR)"))
			{
				string_0 = "VGR";
			}
			else if (comboBox_0.Text.Equals("Guatemala (PGU)"))
			{
				string_0 = "PGU";
			}
			else if (comboBox_0.Text.Equals("Guatemala (TGU)"))
			{
				string_0 = "TGU";
			}
			else if (comboBox_0.Text.Equals("Guatemala (CGU)"))
			{
				string_0 = "CGU";
			}
			else if (comboBox_0.Text.Equals("Hungary (XEH)"))
			{
				string_0 = "XEH";
			}
			else if (comboBox_0.Text.Equals("Hungary (TMH)"))
			{
				string_0 = "TMH";
			}
			else if (comboBox_0.Text.Equals("Hungary (PAN)"))
			{
				string_0 = "PAN";
			}
			else if (comboBox_0.Text.Equals("Hungary (VDH)"))
			{
				string_0 = "VDH";
			}
			else if (comboBox_0.Text.Equals("Iran (THR)"))
			{
				string_0 = "THR";
			}
			else if (comboBox_0.Text.Equals("Iraq (MID)"))
			{
				string_0 = "MID";
			}
			else if (comboBox_0.Text.Equals("Ireland (TSI)"))
			{
				string_0 = "TSI";
			}
			else if (comboBox_0.Text.Equals("Ireland (MET)"))
			{
				string_0 = "MET";
			}
			else if (comboBox_0.Text.Equals("Ireland (3IE)"))
			{
				string_0 = "3IE";
			}
			else if (comboBox_0.Text.Equals("Ireland (VDI)"))
			{
				string_0 = "VDI";
			}
			else if (comboBox_0.Text.Equals("Israel (ILO)"))
			{
				string_0 = "ILO";
			}
			else if (comboBox_0.Text.Equals("Israel (CEL)"))
			{
				string_0 = "CEL";
			}
			else if (comboBox_0.Text.Equals("Israel (PTR)"))
			{
				string_0 = "PTR";
			}
			else if (comboBox_0.Text.Equals("Israel (PCL)"))
			{
				string_0 = "PCL";
			}
			else if (comboBox_0.Text.Equals("Italy (ITV)"))
			{
				string_0 = "ITV";
			}
			else if (comboBox_0.Text.Equals("Italy (HUI)"))
			{
				string_0 = "HUI";
			}
			else if (comboBox_0.Text.Equals("Italy (TIM)"))
			{
				string_0 = "TIM";
			}
			else if (comboBox_0.Text.Equals("Italy (OMN)"))
			{
				string_0 = "OMN";
			}
			else if (comboBox_0.Text.Equals("Italy (WIN)"))
			{
				string_0 = "WIN";
			}
			else if (comboBox_0.Text.Equals("India (INS)"))
			{
				string_0 = "INS";
			}
			else if (comboBox_0.Text.Equals("India (IND)"))
			{
				string_0 = "IND";
			}
			else if (comboBox_0.Text.Equals("India (HYA)"))
			{
				string_0 = "HYA";
			}
			else if (comboBox_0.Text.Equals("Jamaica (CWW)"))
			{
				string_0 = "CWW";
			}
			else if (comboBox_0.Text.Equals("Jamaica (JDI)"))
			{
				string_0 = "JDI";
			}
			else if (comboBox_0.Text.Equals("Kenya (AFR)"))
			{
				string_0 = "AFR";
			}
			else if (comboBox_0.Text.Equals("Libya (BTC)"))
			{
				string_0 = "BTC";
			}
			else if (comboBox_0.Text.Equals("Luxembourg (LUX)"))
			{
				string_0 = "LUX";
			}
			else if (comboBox_0.Text.Equals("Macedonia (MBM)"))
			{
				string_0 = "MBM";
			}
			else if (comboBox_0.Text.Equals("Mauritius (MRU)"))
			{
				string_0 = "MRU";
			}
			else if (comboBox_0.Text.Equals("Mexico (IUS)"))
			{
				string_0 = "IUS";
			}
			else if (comboBox_0.Text.Equals("Mexico (TMM)"))
			{
				string_0 = "TMM";
			}
			else if (comboBox_0.Text.Equals("Mexico (TCE)"))
			{
				string_0 = "TCE";
			}
			else if (comboBox_0.Text.Equals("Morocco (MAT)"))
			{
				string_0 = "MAT";
			}
			else if (comboBox_0.Text.Equals("Morocco (MWD)"))
			{
				string_0 = "MWD";
			}
			else if (comboBox_0.Text.Equals("Netherlands (PHN)"))
			{
				string_0 = "PHN";
			}
			else if (comboBox_0.Text.Equals("Netherlands (MMO)"))
			{
				string_0 = "MMO";
			}
			else if (comboBox_0.Text.Equals("Netherlands (DNL)"))
			{
				string_0 = "DNL";
			}
			else if (comboBox_0.Text.Equals("Netherlands (TNL)"))
			{
				string_0 = "TNL";
			}
			else if (comboBox_0.Text.Equals("Netherlands (VDF)"))
			{
				string_0 = "VDF";
			}
			else if (comboBox_0.Text.Equals("New Zealand (NZC)"))
			{
				string_0 = "NZC";
			}
			else if (comboBox_0.Text.Equals("New Zealand (TNZ)"))
			{
				string_0 = "TNZ";
			}
			else if (comboBox_0.Text.Equals("New Zealand (VNZ)"))
			{
				string_0 = "VNZ";
			}
			else if (comboBox_0.Text.Equals("Nordic countries (NEE)"))
			{
				string_0 = "NEE";
			}
			else if (comboBox_0.Text.Equals("Norway (TEN)"))
			{
				string_0 = "TEN";
			}
			else if (comboBox_0.Text.Equals("Open Austria (NEE)"))
			{
				string_0 = "NEE";
			}
			else if (comboBox_0.Text.Equals("Pakistan (PAK)"))
			{
				string_0 = "PAK";
			}
			else if (comboBox_0.Text.Equals("Panama (TPA)"))
			{
				string_0 = "TPA";
			}
			else if (comboBox_0.Text.Equals("Papua New Guinea (PNG)"))
			{
				string_0 = "PNG";
			}
			else if (comboBox_0.Text.Equals("Paraguay (CTP)"))
			{
				string_0 = "CTP";
			}
			else if (comboBox_0.Text.Equals("Paraguay (PSP)"))
			{
				string_0 = "PSP";
			}
			else if (comboBox_0.Text.Equals("Peru (PEO)"))
			{
				string_0 = "PEO";
			}
			else if (comboBox_0.Text.Equals("Peru (PET)"))
			{
				string_0 = "PET";
			}
			else if (comboBox_0.Text.Equals("Peru (PNT)"))
			{
				string_0 = "PNT";
			}
			else if (comboBox_0.Text.Equals("Peru (SAM)"))
			{
				string_0 = "SAM";
			}
			else if (comboBox_0.Text.Equals("Peru (PVT)"))
			{
				string_0 = "PVT";
			}
			else if (comboBox_0.Text.Equals("Peru (XEO)"))
			{
				string_0 = "XEO";
			}
			else if (comboBox_0.Text.Equals("Poland (IDE)"))
			{
				string_0 = "IDE";
			}
			else if (comboBox_0.Text.Equals("Poland (OPV)"))
			{
				string_0 = "OPV";
			}
			else if (comboBox_0.Text.Equals("Poland (DPL)"))
			{
				string_0 = "DPL";
			}
			else if (comboBox_0.Text.Equals("Poland (PLS)"))
			{
				string_0 = "PLS";
			}
			else if (comboBox_0.Text.Equals("Poland (PRT)"))
			{
				string_0 = "PRT";
			}
			else if (comboBox_0.Text.Equals("Poland (TPL)"))
			{
				string_0 = "TPL";
			}
			else if (comboBox_0.Text.Equals("Portugal (MEO)"))
			{
				string_0 = "MEO";
			}
			else if (comboBox_0.Text.Equals("Portugal (OPT)"))
			{
				string_0 = "OPT";
			}
			else if (comboBox_0.Text.Equals("Portugal (TPH)"))
			{
				string_0 = "TPH";
			}
			else if (comboBox_0.Text.Equals("Portugal (TCL)"))
			{
				string_0 = "TCL";
			}
			else if (comboBox_0.Text.Equals("Puerto Rico (PCT)"))
			{
				string_0 = "PCT";
			}
			else if (comboBox_0.Text.Equals("Romania (ROM)"))
			{
				string_0 = "ROM";
			}
			else if (comboBox_0.Text.Equals("Romania (COA)"))
			{
				string_0 = "COA";
			}
			else if (comboBox_0.Text.Equals("Romania (ORO)"))
			{
				string_0 = "ORO";
			}
			else if (comboBox_0.Text.Equals("Romania (CNX)"))
			{
				string_0 = "CNX";
			}
			else if (comboBox_0.Text.Equals("Saudi Arabia (KSA)"))
			{
				string_0 = "KSA";
			}
			else if (comboBox_0.Text.Equals("Saudi Arabia (ACR)"))
			{
				string_0 = "ACR";
			}
			else if (comboBox_0.Text.Equals("Saudi Arabia (WTL)"))
			{
				string_0 = "WTL";
			}
			else if (comboBox_0.Text.Equals("Saudi Arabia (XFU)"))
			{
				string_0 = "XFU";
			}
			else if (comboBox_0.Text.Equals("Serbia (TOP)"))
			{
				string_0 = "TOP";
			}
			else if (comboBox_0.Text.Equals("Slovakia (ORX)"))
			{
				string_0 = "ORX";
			}
			else if (comboBox_0.Text.Equals("Slovakia (SIO)"))
			{
				string_0 = "SIO";
			}
			else if (comboBox_0.Text.Equals("Slovakia (MOT)"))
			{
				string_0 = "MOT";
			}
			else if (comboBox_0.Text.Equals("Slovakia (SIM)"))
			{
				string_0 = "SIM";
			}
			else if (comboBox_0.Text.Equals("South Africa (XFA)"))
			{
				string_0 = "XFA";
			}
			else if (comboBox_0.Text.Equals("South Africa (XFE)"))
			{
				string_0 = "XFE";
			}
			else if (comboBox_0.Text.Equals("South Africa (XFV)"))
			{
				string_0 = "XFV";
			}
			else if (comboBox_0.Text.Equals("South America (NBS)"))
			{
				string_0 = "NBS";
			}
			else if (comboBox_0.Text.Equals("South East Europe (SEE)"))
			{
				string_0 = "SEE";
			}
			else if (comboBox_0.Text.Equals("Spain (PHE)"))
			{
				string_0 = "PHE";
			}
			else if (comboBox_0.Text.Equals("Spain (XEC)"))
			{
				string_0 = "XEC";
			}
			else if (comboBox_0.Text.Equals("Spain (AMO)"))
			{
				string_0 = "AMO";
			}
			else if (comboBox_0.Text.Equals("Spain (ATL)"))
			{
				string_0 = "ATL";
			}
			else if (comboBox_0.Text.Equals("Sweden (VDS)"))
			{
				string_0 = "VDS";
			}
			else if (comboBox_0.Text.Equals("Sweden (HTS)"))
			{
				string_0 = "HTS";
			}
			else if (comboBox_0.Text.Equals("Switzerland (AUT)"))
			{
				string_0 = "AUT";
			}
			else if (comboBox_0.Text.Equals("Switzerland (SWC)"))
			{
				string_0 = "SWC";
			}
			else if (comboBox_0.Text.Equals("Trinidad and Tobago (TTT)"))
			{
				string_0 = "TTT";
			}
			else if (comboBox_0.Text.Equals("Trinidad and Tobago (EON)"))
			{
				string_0 = "EON";
			}
			else if (comboBox_0.Text.Equals("Tunisia (TUN)"))
			{
				string_0 = "TUN";
			}
			else if (comboBox_0.Text.Equals("Turkey (TUR)"))
			{
				string_0 = "TUR";
			}
			else if (comboBox_0.Text.Equals("United Arab Emirates (LYS)"))
			{
				string_0 = "LYS";
			}
			else if (comboBox_0.Text.Equals("United Arab Emirates (XSG)"))
			{
				string_0 = "XSG";
			}
			else if (comboBox_0.Text.Equals("United Kingdom (VIR)"))
			{
				string_0 = "VIR";
			}
			else if (comboBox_0.Text.Equals("United Kingdom (BTU)"))
			{
				string_0 = "BTU";
			}
			else if (comboBox_0.Text.Equals("United Kingdom (EVR)"))
			{
				string_0 = "EVR";
			}
			else if (comboBox_0.Text.Equals("United Kingdom (H3G)"))
			{
				string_0 = "H3G";
			}
			else if (comboBox_0.Text.Equals("United Kingdom (O2U)"))
			{
				string_0 = "O2U";
			}
			else if (comboBox_0.Text.Equals("United Kingdom (VOD)"))
			{
				string_0 = "VOD";
			}
			else if (comboBox_0.Text.Equals("United Kingdom (XEU)"))
			{
				string_0 = "XEU";
			}
			else if (comboBox_0.Text.Equals("USA (AWS)"))
			{
				string_0 = "AWS";
			}
			else if (comboBox_0.Text.Equals("USA (TMB)"))
			{
				string_0 = "TMB";
			}
			else if (comboBox_0.Text.Equals("USA (CLW)"))
			{
				string_0 = "CLW";
			}
			else if (comboBox_0.Text.Equals("USA (DOB)"))
			{
				string_0 = "DOB";
			}
			else if (comboBox_0.Text.Equals("Uruguay (UFU)"))
			{
				string_0 = "UFU";
			}
			else if (comboBox_0.Text.Equals("Uruguay (UPO)"))
			{
				string_0 = "UPO";
			}
			else if (comboBox_0.Text.Equals("Uruguay (CTU)"))
			{
				string_0 = "CTU";
			}
			else if (comboBox_0.Text.Equals("Zambia (MTZ)"))
			{
				string_0 = "MTZ";
			}
			else
			{
				// Fallback for typed codes and for entries not in this table.
				string_0 = comboBox_0.Text;
			}
		}

		private void checkButton_Click(object sender, EventArgs e)
		{
			richTextBox_0.Text = "";
			FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			Class5.smethod_4("SamFirm v" + versionInfo.FileVersion + " By Jordan Reed\n");
			if (comboBox_1.Text == "Select Model")
			{
				ActiveControl = comboBox_1;
				method_0("请输入信息……");
			}
			else if (comboBox_0.Text == "Select Region")
			{
				ActiveControl = comboBox_0;
				method_0("Please Select or input Region ...");
			}
			else if (bool_1)
			{
				// The region code is resolved before the worker starts, because the worker reads
				// string_0.
				method_5(comboBox_0.Text);
				if (string.IsNullOrEmpty(comboBox_1.Text) || string.IsNullOrEmpty(comboBox_0.Text))
				{
					Class5.smethod_4("错误：请正确填写信息。");
					return;
				}
				BackgroundWorker backgroundWorker = new BackgroundWorker();
				backgroundWorker.DoWork += CheckFirmwareWorker;
				backgroundWorker.RunWorkerAsync();
			}
			else
			{
				method_0("Connection failed\n");
				method_1("Please restart the program and make sure you are connected to the Internet ");
			}
		}

		private void downloadButton_Click(object sender, EventArgs e)
		{
			// The button caption is the state. "暂停" means a download is running, so this click
			// pauses instead of starting.
			if (button_4.Text == "暂停")
			{
				Utility.TaskBarProgressPaused(true);
				method_4(true);
				Utility.ReconnectDownload = false;
				button_4.Text = "Download Rom";
				return;
			}
			// A reconnect call passes EventArgs0 with bool_0 set. That path skips the save dialog
			// and reuses string_1 from the first attempt. If ReconnectDownload was cleared in the
			// meantime, for example by a pause, the reconnect is dropped.
			bool reconnecting = e.GetType() == typeof(EventArgs0) && ((EventArgs0)e).bool_0;
			if (reconnecting && !Utility.ReconnectDownload)
			{
				return;
			}
			// The stop flag stays true from a pause click until DownloadWorker sees it and clears
			// it. A new start in that window is refused.
			if (method_3())
			{
				Class5.smethod_4("Download thread is still running. Please wait.");
				return;
			}
			if (string.IsNullOrEmpty(firmwareInfo.string_5))
			{
				Class5.smethod_4("No file to download. Please check for update first.");
				return;
			}
			if (!reconnecting)
			{
				// Builds the last two extensions of the server file name so the saved file keeps
				// them. For "a.tar.md5.enc4", GetFileNameWithoutExtension gives "a.tar.md5", its
				// extension is ".md5", and the result is ".md5.enc4".
				string text = Path.GetExtension(Path.GetFileNameWithoutExtension(firmwareInfo.string_5)) + Path.GetExtension(firmwareInfo.string_5);
				saveFileDialog_0.FileName = firmwareInfo.string_5;
				if (saveFileDialog_0.ShowDialog() != DialogResult.OK)
				{
					Class5.smethod_4("下载取消。");
					return;
				}
				// The save dialog has AddExtension off, so the double extension is appended here
				// when the chosen name lacks it. DecryptWorker later picks its path from the
				// ".enc2" or ".enc4" suffix.
				if (!saveFileDialog_0.FileName.EndsWith(text))
				{
					string_1 = saveFileDialog_0.FileName + text;
				}
				else
				{
					string_1 = saveFileDialog_0.FileName;
				}
				Class5.smethod_4("\n文件名：" + firmwareInfo.string_5);
				// OverwritePrompt is off, so this is the only check for an existing file. Yes
				// keeps the file, No deletes it first, and Cancel or any other result aborts.
				if (File.Exists(string_1))
				{
					switch (new AppendDialogBox().ShowDialog())
					{
					case DialogResult.Yes:
						break;
					case DialogResult.No:
						File.Delete(string_1);
						break;
					case DialogResult.Cancel:
						Class5.smethod_4("下载取消。");
						return;
					default:
						Class5.smethod_4("Error: Wrong DialogResult");
						return;
					}
				}
			}
			Utility.TaskBarProgressPaused(false);
			BackgroundWorker backgroundWorker = new BackgroundWorker();
			backgroundWorker.DoWork += DownloadWorker;
			backgroundWorker.RunWorkerAsync();
		}

		private void decryptButton_Click(object sender, EventArgs e)
		{
			// The dialog opens only when string_1 does not name an existing file. A null string_1
			// counts as missing.
			if (!File.Exists(string_1) && openFileDialog_0.ShowDialog() != DialogResult.OK)
			{
				Class5.smethod_4("Decrypt canceled.");
			}
			else
			{
				// An existing string_1 wins over the dialog choice.
				if (!File.Exists(string_1))
				{
					string_1 = openFileDialog_0.FileName;
				}
				BackgroundWorker backgroundWorker = new BackgroundWorker();
				backgroundWorker.DoWork += DecryptWorker;
				backgroundWorker.RunWorkerAsync();
			}
		}

		/// <summary>
		/// Runs from worker threads, so each change goes through Invoke and blocks until the UI
		/// thread applies it.
		/// </summary>
		private void SetControlsEnabled(bool enabled)
		{
			comboBox_1.Invoke((MethodInvoker)delegate
			{
				comboBox_1.Enabled = enabled;
			});
			comboBox_0.Invoke((MethodInvoker)delegate
			{
				comboBox_0.Enabled = enabled;
			});
			checkBox_0.Invoke((MethodInvoker)delegate
			{
				checkBox_0.Enabled = enabled;
			});
			button_3.Invoke((MethodInvoker)delegate
			{
				button_3.Enabled = enabled;
			});
			button_4.Invoke((MethodInvoker)delegate
			{
				button_4.Enabled = enabled;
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
			checkBox_1.Invoke((MethodInvoker)delegate
			{
				checkBox_1.Enabled = enabled;
			});
		}

		/// <summary>
		/// ProgressBar throws for values above its Maximum of 100, so the bar value is capped. The
		/// taskbar gets the raw value.
		/// </summary>
		public void method_7(int int_0)
		{
			progressBar_0.Invoke((MethodInvoker)delegate
			{
				progressBar_0.Value = Math.Min(int_0, 100);
			});
			TaskbarManager.Instance.SetProgressValue(int_0, 100);
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			new SamFirm_advanced.SamFirm.About().ShowDialog();
		}

		private void infoButton_Click(object sender, EventArgs e)
		{
			string model = comboBox_1.Text;
			Utility.OpenPage("https://updato.com/firmware-archive-select-model/?exact=1&q=" + model);
		}

		private void modelComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The info button stays disabled until a list entry is picked.
			infoButton.Enabled = true;
		}

		private void oldFirmwareButton_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(comboBox_1.Text))
			{
				Class5.smethod_4("Please Select Model First");
			}
			else
			{
				// The model is lower-cased for the URL; typed text is upper-cased by
				// comboBox_KeyPress.
				string model = comboBox_1.Text.ToLower();
				Utility.OpenPage("https://factory-images.example/samsung-" + model);
			}
		}

		private void comboBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only ASCII a–z is upper-cased, so model and region text stays upper case. Other
			// characters pass through.
			if (e.KeyChar >= 'a' && e.KeyChar <= 'z')
			{
				e.KeyChar = Convert.ToChar(e.KeyChar.ToString().ToUpper());
			}
		}

		private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			// The same cleanup as FormClosing. Errors are ignored so exit still happens.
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

		protected override void Dispose(bool disposing)
		{
			if (disposing && icontainer_0 != null)
			{
				icontainer_0.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form0));
			this.firmwareGroupBox = new System.Windows.Forms.GroupBox();
			this.comboBox_0 = new System.Windows.Forms.ComboBox();
			this.sizeLabel = new System.Windows.Forms.Label();
			this.comboBox_1 = new System.Windows.Forms.ComboBox();
			this.infoButton = new System.Windows.Forms.Button();
			this.button_3 = new System.Windows.Forms.Button();
			this.checkBox_0 = new System.Windows.Forms.CheckBox();
			this.sizeCaptionLabel = new System.Windows.Forms.Label();
			this.speedLabel = new System.Windows.Forms.Label();
			this.speedCaptionLabel = new System.Windows.Forms.Label();
			this.regionLabel = new System.Windows.Forms.Label();
			this.label_7 = new System.Windows.Forms.Label();
			this.downloadGroupBox = new System.Windows.Forms.GroupBox();
			this.progressBar_0 = new System.Windows.Forms.ProgressBar();
			this.decryptButton = new System.Windows.Forms.Button();
			this.oldFirmwareButton = new System.Windows.Forms.Button();
			this.button_4 = new System.Windows.Forms.Button();
			this.checkBox_1 = new System.Windows.Forms.CheckBox();
			this.textBox_1 = new System.Windows.Forms.TextBox();
			this.fileTextBox = new System.Windows.Forms.TextBox();
			this.versionLabel = new System.Windows.Forms.Label();
			this.fileLabel = new System.Windows.Forms.Label();
			this.richTextBox_0 = new System.Windows.Forms.RichTextBox();
			this.saveFileDialog_0 = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog_0 = new System.Windows.Forms.OpenFileDialog();
			this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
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
			this.firmwareGroupBox.Controls.Add(this.comboBox_0);
			this.firmwareGroupBox.Controls.Add(this.sizeLabel);
			this.firmwareGroupBox.Controls.Add(this.comboBox_1);
			this.firmwareGroupBox.Controls.Add(this.infoButton);
			this.firmwareGroupBox.Controls.Add(this.button_3);
			this.firmwareGroupBox.Controls.Add(this.checkBox_0);
			this.firmwareGroupBox.Controls.Add(this.sizeCaptionLabel);
			this.firmwareGroupBox.Controls.Add(this.speedLabel);
			this.firmwareGroupBox.Controls.Add(this.speedCaptionLabel);
			this.firmwareGroupBox.Controls.Add(this.regionLabel);
			this.firmwareGroupBox.Controls.Add(this.label_7);
			this.firmwareGroupBox.Location = new System.Drawing.Point(12, 26);
			this.firmwareGroupBox.Margin = new System.Windows.Forms.Padding(2);
			this.firmwareGroupBox.Name = "firmwareGroupBox";
			this.firmwareGroupBox.Padding = new System.Windows.Forms.Padding(2);
			this.firmwareGroupBox.Size = new System.Drawing.Size(246, 129);
			this.firmwareGroupBox.TabIndex = 0;
			this.firmwareGroupBox.TabStop = false;
			this.firmwareGroupBox.Text = "固件信息";
			this.comboBox_0.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.comboBox_0.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboBox_0.FormattingEnabled = true;
			this.comboBox_0.Location = new System.Drawing.Point(52, 47);
			this.comboBox_0.Name = "comboBox_0";
			this.comboBox_0.Size = new System.Drawing.Size(189, 23);
			this.comboBox_0.TabIndex = 4;
			this.comboBox_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox_KeyPress);
			this.sizeLabel.AutoSize = true;
			this.sizeLabel.Location = new System.Drawing.Point(38, 110);
			this.sizeLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(33, 15);
			this.sizeLabel.TabIndex = 13;
			this.sizeLabel.Text = "0 GB";
			this.comboBox_1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.comboBox_1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboBox_1.FormattingEnabled = true;
			this.comboBox_1.Location = new System.Drawing.Point(52, 18);
			this.comboBox_1.Name = "comboBox_1";
			this.comboBox_1.Size = new System.Drawing.Size(189, 23);
			this.comboBox_1.TabIndex = 3;
			this.comboBox_1.SelectedIndexChanged += new System.EventHandler(this.modelComboBox_SelectedIndexChanged);
			this.comboBox_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox_KeyPress);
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
			this.button_3.Location = new System.Drawing.Point(113, 77);
			this.button_3.Margin = new System.Windows.Forms.Padding(2);
			this.button_3.Name = "button_3";
			this.button_3.Size = new System.Drawing.Size(99, 24);
			this.button_3.TabIndex = 3;
			this.button_3.Text = "检查固件";
			this.button_3.UseVisualStyleBackColor = true;
			this.button_3.Click += new System.EventHandler(this.checkButton_Click);
			this.checkBox_0.AutoSize = true;
			this.checkBox_0.Location = new System.Drawing.Point(8, 80);
			this.checkBox_0.Margin = new System.Windows.Forms.Padding(2);
			this.checkBox_0.Name = "checkBox_0";
			this.checkBox_0.Size = new System.Drawing.Size(103, 19);
			this.checkBox_0.TabIndex = 2;
			this.checkBox_0.Text = "下载五件套";
			this.checkBox_0.UseVisualStyleBackColor = true;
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
			this.label_7.AutoSize = true;
			this.label_7.Location = new System.Drawing.Point(5, 26);
			this.label_7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label_7.Name = "label_7";
			this.label_7.Size = new System.Drawing.Size(42, 15);
			this.label_7.TabIndex = 0;
			this.label_7.Text = "机型";
			this.downloadGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.downloadGroupBox.Controls.Add(this.progressBar_0);
			this.downloadGroupBox.Controls.Add(this.decryptButton);
			this.downloadGroupBox.Controls.Add(this.oldFirmwareButton);
			this.downloadGroupBox.Controls.Add(this.button_4);
			this.downloadGroupBox.Controls.Add(this.checkBox_1);
			this.downloadGroupBox.Controls.Add(this.textBox_1);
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
			this.progressBar_0.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar_0.Location = new System.Drawing.Point(60, 74);
			this.progressBar_0.Margin = new System.Windows.Forms.Padding(2);
			this.progressBar_0.Name = "progressBar_0";
			this.progressBar_0.Size = new System.Drawing.Size(438, 22);
			this.progressBar_0.TabIndex = 10;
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
			this.button_4.Location = new System.Drawing.Point(12, 100);
			this.button_4.Margin = new System.Windows.Forms.Padding(2);
			this.button_4.Name = "button_4";
			this.button_4.Size = new System.Drawing.Size(102, 24);
			this.button_4.TabIndex = 0;
			this.button_4.Text = "立即下载";
			this.button_4.UseVisualStyleBackColor = true;
			this.button_4.Click += new System.EventHandler(this.downloadButton_Click);
			this.checkBox_1.AutoSize = true;
			this.checkBox_1.Checked = true;
			this.checkBox_1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_1.Location = new System.Drawing.Point(347, 103);
			this.checkBox_1.Margin = new System.Windows.Forms.Padding(2);
			this.checkBox_1.Name = "checkBox_1";
			this.checkBox_1.Size = new System.Drawing.Size(151, 19);
			this.checkBox_1.TabIndex = 2;
			this.checkBox_1.Text = "下载完后自动解密";
			this.checkBox_1.UseVisualStyleBackColor = true;
			this.textBox_1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_1.Location = new System.Drawing.Point(60, 47);
			this.textBox_1.Margin = new System.Windows.Forms.Padding(2);
			this.textBox_1.Name = "textBox_1";
			this.textBox_1.ReadOnly = true;
			this.textBox_1.Size = new System.Drawing.Size(439, 23);
			this.textBox_1.TabIndex = 4;
			this.textBox_1.TabStop = false;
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
			this.richTextBox_0.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBox_0.BackColor = System.Drawing.Color.White;
			this.richTextBox_0.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.richTextBox_0.Location = new System.Drawing.Point(10, 159);
			this.richTextBox_0.Margin = new System.Windows.Forms.Padding(2);
			this.richTextBox_0.Name = "richTextBox_0";
			this.richTextBox_0.ReadOnly = true;
			this.richTextBox_0.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.richTextBox_0.Size = new System.Drawing.Size(760, 231);
			this.richTextBox_0.TabIndex = 2;
			this.richTextBox_0.TabStop = false;
			this.richTextBox_0.Text = "";
			this.saveFileDialog_0.AddExtension = false;
			this.saveFileDialog_0.Filter = "All files|*.*";
			this.saveFileDialog_0.OverwritePrompt = false;
			this.saveFileDialog_0.SupportMultiDottedExtensions = true;
			this.openFileDialog_0.Filter = "All files|*.*";
			this.openFileDialog_0.SupportMultiDottedExtensions = true;
			this.mainMenuStrip.BackColor = System.Drawing.Color.Transparent;
			this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.aboutToolStripMenuItem1});
			this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.mainMenuStrip.Name = "mainMenuStrip";
			this.mainMenuStrip.Size = new System.Drawing.Size(780, 24);
			this.mainMenuStrip.TabIndex = 3;
			this.mainMenuStrip.Text = "menuStrip1";
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.exitToolStripMenuItem1});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "文件";
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
			this.aboutToolStripMenuItem.Text = "关于";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
			this.exitToolStripMenuItem1.Size = new System.Drawing.Size(107, 22);
			this.exitToolStripMenuItem1.Text = "退出";
			this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
			this.aboutToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.odinDownloadercomToolStripMenuItem,
            this.toolStripSeparator1,
            this.samsungUsbDrivercomToolStripMenuItem,
            this.toolStripSeparator2,
            this.samFirmToolcomToolStripMenuItem,
            this.toolStripSeparator3});
			this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
			this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(47, 20);
			this.aboutToolStripMenuItem1.Text = "更多";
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
			base.AcceptButton = this.button_3;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(780, 405);
			this.Controls.Add(this.richTextBox_0);
			this.Controls.Add(this.downloadGroupBox);
			this.Controls.Add(this.firmwareGroupBox);
			this.Controls.Add(this.mainMenuStrip);
			this.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.mainMenuStrip;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(694, 402);
			this.Name = "Form0";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SamFirm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form0_FormClosing);
			this.Load += new System.EventHandler(this.Form0_Load);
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
		/// Exposes the log box and speed label to helpers outside the form.
		/// </summary>
		public RichTextBox method_8()
		{
			return richTextBox_0;
		}

		public Label method_9()
		{
			return speedLabel;
		}

		/// <summary>
		/// The lookup runs off the UI thread. Controls are disabled for its duration and re-enabled
		/// on both success and failure.
		/// </summary>
		private void CheckFirmwareWorker(object sender, DoWorkEventArgs e)
		{
			try
			{
				method_7(0);
				SetControlsEnabled(false);
				// A new lookup cancels any pending reconnect of an earlier download.
				Utility.ReconnectDownload = false;
				// string_0 must already hold the region code from method_5, which
				// checkButton_Click runs before starting this worker.
				firmwareInfo = Class0.smethod_3(comboBox_1.Text, string_0, checkBox_0.Checked);
				// No file name means the lookup found nothing, so the previous result fields are
				// cleared.
				if (string.IsNullOrEmpty(firmwareInfo.string_5))
				{
					fileTextBox.Invoke(new Action(ClearFileName));
					textBox_1.Invoke(new Action(ClearVersion));
					sizeLabel.Invoke(new Action(ClearSize));
				}
				else
				{
					fileTextBox.Invoke(new Action(ShowFileName));
					textBox_1.Invoke(new Action(ShowVersion));
					// string_7 is a byte count in decimal text, and a non-number throws into the
					// catch below. For example, 1610612736 / 1024^3 = 1.5, shown as "1.5 GB".
					// Rounding is to three places, and invariant culture keeps '.' as the
					// separator.
					double size = Math.Round((double)long.Parse(firmwareInfo.string_7) / 1024.0 / 1024.0 / 1024.0, 3);
					sizeLabel.Invoke((MethodInvoker)delegate
					{
						sizeLabel.Text = size.ToString(CultureInfo.InvariantCulture) + " GB";
					});
				}
				SetControlsEnabled(true);
			}
			catch (Exception)
			{
				method_0("Sorry , File is not Found");
				SetControlsEnabled(true);
			}
		}

		private void ClearFileName()
		{
			fileTextBox.Text = string.Empty;
		}

		private void ClearVersion()
		{
			textBox_1.Text = string.Empty;
		}

		private void ClearSize()
		{
			sizeLabel.Text = string.Empty;
		}

		private void ShowFileName()
		{
			fileTextBox.Text = firmwareInfo.string_5;
		}

		private void ShowVersion()
		{
			textBox_1.Text = firmwareInfo.string_2;
		}

		/// <summary>
		/// Download worker. The pause button is enabled while everything else is disabled.
		/// </summary>
		private void DownloadWorker(object sender, DoWorkEventArgs e)
		{
			try
			{
				SetControlsEnabled(false);
				Utility.ReconnectDownload = false;
				MethodInvoker method = ShowPauseButton;
				button_4.Invoke(method);
				Class5.smethod_4("下载路径：" + string_1);
				Class0.smethod_0(firmwareInfo.string_6, firmwareInfo.string_5, firmwareInfo.string_2, firmwareInfo.string_9, firmwareInfo.string_8, string_1, firmwareInfo.string_7);
				// Once the transfer call returns, the stop flag tells a pause apart from a
				// finished download. It is cleared here so the next click can start again.
				if (method_3())
				{
					Class5.smethod_4("下载暂停。");
					method_4(false);
					if (Utility.ReconnectDownload)
					{
						Class5.smethod_4("Reconnecting...");
						Utility.Reconnect(downloadButton_Click);
					}
				}
				else
				{
					Class5.smethod_4("Download finished.");
					// Stays true when no CRC value is present, so auto-decrypt still runs on an
					// unchecked file.
					bool crcMatched = true;
					if (firmwareInfo.byte_0 == null)
					{
						Class5.smethod_4("Error: Unable to check CRC. Value not set by Samsung");
					}
					else
					{
						Class5.smethod_4("\nChecking CRC32...");
						if (!Utility.CRCCheck(string_1, firmwareInfo.byte_0))
						{
							Class5.smethod_4("Error: CRC does not match. Please redownload the file.");
							// A file that fails the CRC check is deleted, so a later resume starts
							// from an empty file.
							File.Delete(string_1);
							crcMatched = false;
						}
						else
						{
							Class5.smethod_4("CRC matched.");
						}
					}
					if (crcMatched && checkBox_1.Checked)
					{
						decryptButton.Invoke(new Action(EnableDecryptButton));
						// Called directly on the worker thread with null event args. string_1
						// exists at this point, so the open dialog is not shown.
						decryptButton_Click(sender, null);
					}
				}
				// While a reconnect is pending, the controls stay disabled and the reconnect path
				// is left to enable them.
				if (!Utility.ReconnectDownload)
				{
					SetControlsEnabled(true);
				}
				// The resume caption is set after both pause and finish, so the next click starts
				// or resumes through downloadButton_Click.
				button_4.Invoke(new Action(ShowResumeButton));
			}
			catch (Exception ex)
			{
				Class5.smethod_4("Error Download_button_Click() -> " + ex);
				// A failed transfer ends the worker as a pause does: the stop flag is cleared and
				// the controls and the resume caption come back.
				method_4(false);
				SetControlsEnabled(true);
				button_4.Invoke(new Action(ShowResumeButton));
			}
		}

		private void ShowPauseButton()
		{
			button_4.Enabled = true;
			button_4.Text = "暂停";
		}

		private void EnableDecryptButton()
		{
			decryptButton.Enabled = true;
		}

		private void ShowResumeButton()
		{
			button_4.Text = "继续下载";
		}

		/// <summary>
		/// Decrypt worker. The key-setup choice depends on firmwareInfo from the last lookup, not
		/// on the chosen file.
		/// </summary>
		private void DecryptWorker(object sender, DoWorkEventArgs e)
		{
			SetControlsEnabled(false);
			Class5.smethod_4("\n正在解密固件……");
			try
			{
				// The file suffix decides which key setup runs before smethod_2. Any other suffix goes
				// straight to smethod_2 without key setup.
				if (string_1.EndsWith(".enc2"))
				{
					Class1.smethod_4(firmwareInfo.string_9, firmwareInfo.string_0, firmwareInfo.string_2);
				}
				else if (string_1.EndsWith(".enc4"))
				{
					// For ".enc4", int_0 equal to 1 selects string_10; every other value selects
					// string_11.
					if (firmwareInfo.int_0 == 1)
					{
						Class1.smethod_3(firmwareInfo.string_2, firmwareInfo.string_10);
					}
					else
					{
						Class1.smethod_3(firmwareInfo.string_2, firmwareInfo.string_11);
					}
				}
				// The output goes in the same folder, minus the last extension. For example,
				// "C:\fw\a.tar.md5.enc4" becomes "C:\fw\a.tar.md5".
				Class1.smethod_2(string_1, Path.Combine(Path.GetDirectoryName(string_1), Path.GetFileNameWithoutExtension(string_1)));
			}
			catch (Exception ex)
			{
				// A failed decrypt keeps the encrypted file and gives the controls back.
				Class5.smethod_4("Error DecryptWorker() -> " + ex);
				SetControlsEnabled(true);
				return;
			}
			Class5.smethod_4("解密完成");
			SetControlsEnabled(true);
			// The encrypted source is deleted after decrypting. Only IOException is caught here.
			try
			{
				if (File.Exists(string_1))
				{
					File.Delete(string_1);
					method_1("所有任务已经完成");
				}
				else
				{
					Class5.smethod_4("");
				}
			}
			catch (IOException ex)
			{
				Class5.smethod_4(ex.Message);
			}
		}
	}
}
