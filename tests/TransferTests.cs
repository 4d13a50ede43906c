/*
 * Drives the main window's download, pause, resume, reconnect and decrypt paths against the local
 * StandIn server and checks the bytes left on disk. Each test creates its StandIn first, because
 * its constructor points the host settings at its port. It then gets a window through
 * CheckedWindow that has already finished a lookup, whose firmware info the later download and
 * decrypt use. Progress is detected from log text or button labels with WaitFor, which pumps
 * messages so the workers' Invoke calls can run.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace SamFirm.Tests
{
	public class TransferTests
	{
		/// <summary>
		/// The settings are written before the Window is constructed so the form reads them at
		/// start; the booleans are stored as the text bool.ToString gives. Check then waits for the
		/// lookup to disable and re-enable the check button.
		/// </summary>
		private static Window CheckedWindow(bool binaryNature, bool autoDecrypt)
		{
			Settings.Set("Model", StandIn.Model);
			Settings.Set("Region", StandIn.Region);
			Settings.Set("BinaryNature", binaryNature.ToString());
			Settings.Set("AutoDecrypt", autoDecrypt.ToString());
			Window window = new Window();
			window.Check(StandIn.Model, StandIn.Region);
			return window;
		}

		[Fact]
		public void DownloadEndsWithTheEncryptedFileAndAMatchingCrc()
		{
			using (StandIn standIn = new StandIn())
			using (Window window = CheckedWindow(false, false))
			{
				// The save path lies in the StandIn folder, which its Dispose deletes along with
				// every file written here.
				string file = standIn.SavePath(".enc4");
				window.Download(file);
				window.WaitFor(() => window.Log.Contains("CRC matched."));
				// Encrypted(0) recomputes the server's encrypted bytes, so equality shows the
				// whole file arrived intact.
				Assert.Equal(standIn.Encrypted(0), File.ReadAllBytes(file));
			}
		}

		[Fact]
		public void PauseStopsTheDownloadAndTheNextStartResumesThePartialFile()
		{
			// The server is throttled to 100000 bytes a second, so the 300000-byte file takes
			// seconds and the test can catch it mid-transfer.
			using (StandIn standIn = new StandIn(100000))
			using (Window window = CheckedWindow(false, false))
			{
				string file = standIn.SavePath(".enc4");
				window.Download(file);
				// Requiring a non-empty file as well as the pause label makes sure there is a
				// partial file to resume.
				window.WaitFor(() => window.Form.downloadButton.Text == "暂停" && File.Exists(file) && new FileInfo(file).Length > 0);
				window.Form.downloadButton.PerformClick();
				window.WaitFor(() => window.Form.downloadButton.Text == "继续下载");
				Assert.Contains("下载暂停。", window.Log);
				// The length must lie strictly between zero and the full size, which shows the
				// pause came mid-file.
				Assert.InRange(new FileInfo(file).Length, 1, standIn.Encrypted(0).Length - 1);
				// Starting again on the same path must resume the partial file; the final byte
				// comparison fails if the resumed data is misplaced.
				window.Download(file);
				window.WaitFor(() => window.Log.Contains("CRC matched."));
				Assert.Equal(standIn.Encrypted(0), File.ReadAllBytes(file));
			}
		}

		[Fact]
		public void WrongCrcDeletesTheFile()
		{
			using (StandIn standIn = new StandIn())
			using (Window window = CheckedWindow(false, false))
			{
				FusClient.FirmwareInfo firmwareInfo = window.Get<FusClient.FirmwareInfo>("firmwareInfo");
				// The four CRC bytes are read as a UInt32 and replaced by that value plus one, so
				// the expected CRC no longer fits the file; for example 16 becomes 17.
				firmwareInfo.Crc = BitConverter.GetBytes(BitConverter.ToUInt32(firmwareInfo.Crc, 0) + 1);
				// Writing the value back through Set applies the change whether FirmwareInfo is a
				// class or a struct.
				window.Set("firmwareInfo", firmwareInfo);
				string file = standIn.SavePath(".enc4");
				window.Download(file);
				window.WaitFor(() => window.Log.Contains("Error: CRC does not match."));
				Assert.False(File.Exists(file));
			}
		}

		[Fact]
		public void ServerStoppedDuringTheTransferIsReconnectedToAndAServerDownAtTheStartGivesTheControlsBack()
		{
			using (StandIn standIn = new StandIn(100000))
			using (Window window = CheckedWindow(false, false))
			{
				string file = standIn.SavePath(".enc4");
				window.Download(file);
				window.WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 0);
				// Stopping the server mid-transfer must make the window log a reconnect attempt.
				standIn.Stop();
				window.WaitFor(() => window.Log.Contains("Reconnecting..."));
				// Start builds a new Server on the same port and folder, so the pending reconnect
				// reaches it.
				standIn.Start();
				window.WaitFor(() => window.Log.Contains("CRC matched."));
				Assert.Equal(standIn.Encrypted(0), File.ReadAllBytes(file));
				window.WaitFor(() => window.Form.downloadButton.Text == "继续下载");
				standIn.Stop();
				// Only text logged after this point is searched, so an earlier message cannot
				// satisfy the wait.
				int logged = window.Log.Length;
				window.Download(file);
				// With the server down at the start, the click handler must log its error and give
				// back the check button and the continue label.
				window.WaitFor(() => window.Log.Substring(logged).Contains("Error Download_button_Click()") && window.Form.checkButton.Enabled && window.Form.downloadButton.Text == "继续下载");
			}
		}

		/// <summary>
		/// Both binary nature settings are run with auto-decrypt on.
		/// </summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void DownloadedEnc4FileIsDecryptedToThePlainFile(bool binaryNature)
		{
			using (StandIn standIn = new StandIn())
			using (Window window = CheckedWindow(binaryNature, true))
			{
				string file = standIn.SavePath(".enc4");
				window.Download(file);
				window.WaitFor(() => window.Log.Contains("所有任务已经完成"));
				// After decryption the .enc4 file is gone and the plain file sits at the save path
				// without an extension, matching the server's source bytes.
				Assert.False(File.Exists(file));
				Assert.Equal(File.ReadAllBytes(standIn.PlainFile), File.ReadAllBytes(standIn.SavePath("")));
			}
		}

		[Fact]
		public void Enc2FileIsDecryptedWithTheKeyOfTheLastLookupAndAFailedDecryptKeepsIt()
		{
			using (StandIn standIn = new StandIn())
			using (Window window = CheckedWindow(false, false))
			{
				// These 22 bytes are written unencrypted, so the first decrypt is expected to fail
				// and keep the file.
				byte[] plain = Encoding.ASCII.GetBytes("an .enc2 firmware file");
				string file = standIn.SavePath(".enc2");
				File.WriteAllBytes(file, plain);
				window.Form.filePath = file;
				window.Call("decryptButton_Click", EventArgs.Empty);
				window.WaitFor(() => window.Log.Contains("Error DecryptWorker()") && window.Form.checkButton.Enabled);
				Assert.True(File.Exists(file));
				using (MD5 md5 = MD5.Create())
				using (Aes aes = Aes.Create())
				{
					// The key is the MD5 of region, model and version joined by colons, the values
					// of the last lookup; MD5's 16 bytes make an AES-128 key, and the default
					// PKCS7 padding pads 22 bytes to 32.
					aes.Key = md5.ComputeHash(Encoding.ASCII.GetBytes(StandIn.Region + ":" + StandIn.Model + ":" + StandIn.Version));
					aes.Mode = CipherMode.ECB;
					File.WriteAllBytes(file, aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
				}
				window.Form.filePath = file;
				window.Call("decryptButton_Click", EventArgs.Empty);
				window.WaitFor(() => window.Log.Contains("所有任务已经完成"));
				// The decrypted output is written to the save path without an extension and must
				// equal the original 22 bytes.
				Assert.Equal(plain, File.ReadAllBytes(standIn.SavePath("")));
			}
		}
	}
}
