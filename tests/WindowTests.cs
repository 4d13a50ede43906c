/*
 * Checks the main window's start-up state, the saving and restoring of its settings, region
 * parsing, lookups, and its link and menu actions. Each test first writes the four settings
 * through SaveSettings, since the window reads them when it is created. An empty model and region
 * make the window show its placeholder texts. Tests that need the firmware server create a StandIn
 * before the window so that the host settings already point at it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SamFirm.Tests
{
	public class WindowTests
	{
		/// <summary>
		/// The booleans are stored as "True" and "False", the same text bool.ToString gives.
		/// </summary>
		private static void SaveSettings(string model, string region)
		{
			Settings.Set("Model", model);
			Settings.Set("Region", region);
			Settings.Set("BinaryNature", "False");
			Settings.Set("AutoDecrypt", "True");
		}

		[Fact]
		public void StartWithoutSavedModelFillsListsAndShowsPlaceholders()
		{
			SaveSettings("", "");
			using (Window window = new Window())
			{
				// The Window constructor runs Program.WriteLists, which fills the model list with
				// five entries and puts the first region entry at the top.
				Assert.Equal(5, window.Form.modelComboBox.Items.Count);
				Assert.Equal("Afghanistan (AFG)", window.Form.regionComboBox.Items[0]);
				Assert.Equal("Select Model", window.Form.modelComboBox.Text);
				Assert.Equal("Select Region", window.Form.regionComboBox.Text);
				Assert.True(window.Form.downloadButton.Enabled);
			}
		}

		[Fact]
		public void CloseSavesSettingsAndRemovesListsAndTheNextStartRestoresThem()
		{
			SaveSettings("", "");
			using (Window window = new Window())
			{
				// These changes are saved only when Dispose closes the form at the end of this
				// block.
				window.Form.modelComboBox.Text = "SM-G960F";
				window.Form.regionComboBox.Text = "Germany (DBT)";
				window.Form.binaryNatureCheckBox.Checked = true;
				window.Form.autoDecryptCheckBox.Checked = false;
			}
			// Closing deletes the list files written at start, while the settings keep the values
			// set above.
			Assert.False(File.Exists(Path.Combine(Application.StartupPath, "DLL", "models.ini")));
			Assert.False(File.Exists(Path.Combine(Application.StartupPath, "DLL", "region.ini")));
			Assert.Equal("True", Settings.Get("BinaryNature"));
			using (Window window = new Window())
			{
				Assert.Equal(5, window.Form.modelComboBox.Items.Count);
				Assert.Equal("SM-G960F", window.Form.modelComboBox.Text);
				Assert.Equal("Germany (DBT)", window.Form.regionComboBox.Text);
				Assert.True(window.Form.binaryNatureCheckBox.Checked);
				Assert.False(window.Form.autoDecryptCheckBox.Checked);
				// Unlike the empty start, a restored model leaves the download button disabled.
				Assert.False(window.Form.downloadButton.Enabled);
				Assert.Contains("使用说明", window.Log);
			}
		}

		[Fact]
		public void RegionListEntryGivesItsCodeAndTypedTextPassesThrough()
		{
			SaveSettings("", "");
			using (Window window = new Window())
			{
				// A list entry yields the code inside its parentheses, while plain typed text such
				// as "XEF" is kept unchanged as the code.
				window.Form.SetRegion("Germany (DBT)");
				Assert.Equal("DBT", window.Form.regionCode);
				window.Form.SetRegion("XEF");
				Assert.Equal("XEF", window.Form.regionCode);
			}
		}

		[Fact]
		public void CheckFillsFileVersionAndSizeAndAnUnknownModelClearsThem()
		{
			SaveSettings("", "");
			using (StandIn standIn = new StandIn())
			using (Window window = new Window())
			{
				// The region is given as a list entry, so the lookup also exercises code
				// extraction.
				window.Check(StandIn.Model, "Germany (DBT)");
				Assert.Equal(StandIn.FileName + ".enc4", window.Get<TextBox>("fileTextBox").Text);
				Assert.Equal(StandIn.Version, window.Form.versionTextBox.Text);
				// Size holds the encrypted length as text, while the label shows about 300000
				// bytes as "0 GB".
				Assert.Equal(standIn.Encrypted(0).Length.ToString(), window.Get<FusClient.FirmwareInfo>("firmwareInfo").Size);
				Assert.Equal("0 GB", window.Get<Label>("sizeLabel").Text);
				// The StandIn folder has no entry for this model, so the lookup must clear the
				// file, version and size fields.
				window.Check("SM-A515F", "DBT");
				Assert.Equal("", window.Get<TextBox>("fileTextBox").Text);
				Assert.Equal("", window.Form.versionTextBox.Text);
				Assert.Equal("", window.Get<Label>("sizeLabel").Text);
			}
		}

		[Fact]
		public void PlaceholdersGiveTheirMessagesAndAFailedRequestIsLogged()
		{
			SaveSettings("", "");
			using (StandIn standIn = new StandIn())
			using (Window window = new Window())
			{
				// With the placeholder texts these clicks only log a prompt, so the asserts follow
				// directly without WaitFor.
				window.Form.checkButton.PerformClick();
				Assert.Contains("请输入信息……", window.Log);
				window.Form.modelComboBox.Text = StandIn.Model;
				window.Form.checkButton.PerformClick();
				Assert.Contains("Please Select or input Region ...", window.Log);
				Assert.Equal("", window.Get<TextBox>("fileTextBox").Text);
				// With the server stopped, the lookup still finishes and logs the not-found
				// message.
				standIn.Stop();
				window.Check(StandIn.Model, StandIn.Region);
				Assert.Contains("Sorry , File is not Found", window.Log);
			}
		}

		[Fact]
		public void LinksHandTheirAddressToXdgOpenAndOldFirmwareNeedsAModel()
		{
			SaveSettings("", "");
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			string opened = Path.Combine(folder, "opened");
			Directory.CreateDirectory(folder);
			// A script placed first on PATH stands in for xdg-open and appends each address it
			// receives to a file, one line per call; chmod makes it executable.
			File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
			Process.Start("chmod", "+x " + Path.Combine(folder, "xdg-open")).WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
			try
			{
				using (Window window = new Window())
				{
					window.Form.modelComboBox.SelectedIndex = 0;
					window.Get<Button>("infoButton").PerformClick();
					// The script runs outside the test's thread of control, so each line must be
					// waited for before the next click.
					window.WaitFor(() => File.Exists(opened) && File.ReadAllLines(opened).Length == 1);
					window.Form.samsungUsbDrivercomToolStripMenuItem.PerformClick();
					window.WaitFor(() => File.ReadAllLines(opened).Length == 2);
					Assert.Equal(new[] { "https://updato.com/firmware-archive-select-model/?exact=1&q=SM-G950F", "https://device-drivers.example/" }, File.ReadAllLines(opened));
					// Once the model is emptied, the old firmware button must log a prompt instead
					// of opening anything.
					window.Form.modelComboBox.Text = "";
					window.Get<Button>("oldFirmwareButton").PerformClick();
					Assert.Contains("Please Select Model First", window.Log);
				}
			}
			finally
			{
				// PATH is restored and the folder deleted in finally, so they are cleaned up even
				// if an assert fails.
				Environment.SetEnvironmentVariable("PATH", path);
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void AboutOpensItsDialogAndExitRemovesListsAndCloses()
		{
			SaveSettings("", "");
			using (Window window = new Window())
			using (Timer timer = new Timer { Interval = 200 })
			{
				Form about = null;
				// The timer ticks while the About click is in progress, records the open About
				// form and closes it so the click can return; the ?? keeps the form after it
				// leaves OpenForms.
				timer.Tick += delegate
				{
					about = Application.OpenForms.OfType<SamFirm_advanced.SamFirm.About>().FirstOrDefault() ?? about;
					about?.Close();
				};
				timer.Start();
				window.Get<ToolStripMenuItem>("aboutToolStripMenuItem").PerformClick();
				Assert.IsType<SamFirm_advanced.SamFirm.About>(about);
				// Exit must hide the window and delete the list file, as closing does.
				window.Form.exitToolStripMenuItem.PerformClick();
				window.WaitFor(() => !window.Form.Visible);
				Assert.False(File.Exists(Path.Combine(Application.StartupPath, "DLL", "models.ini")));
			}
		}
	}
}
