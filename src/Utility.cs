using System;
using System.Diagnostics;
using System.IO;
using System.IO.Hashing;
using System.Net;
using System.Threading;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace SamFirm
{
	internal static class Utility
	{
		/// <summary>
		/// Set by the transfer when the connection drops; cleared by a pause, a new lookup or the
		/// download that resumes.
		/// </summary>
		public static bool ReconnectDownload;

		public static void TaskBarProgressPaused(bool paused)
		{
			TaskbarManager.Instance.SetProgressState(paused ? TaskbarProgressBarState.Paused : TaskbarProgressBarState.Normal);
		}

		/// <summary>
		/// Returns at once. A background thread asks the download server every few seconds while
		/// ReconnectDownload stays set, and once it answers calls the handler as a reconnect.
		/// </summary>
		public static void Reconnect(EventHandler handler)
		{
			new Thread((ThreadStart)delegate
			{
				while (ReconnectDownload)
				{
					if (ServerAnswers())
					{
						handler(null, new MainForm.ReconnectEventArgs { isReconnect = true });
						return;
					}
					Thread.Sleep(3000);
				}
			}) { IsBackground = true }.Start();
		}

		private static bool ServerAnswers()
		{
			try
			{
				WebRequest request = WebRequest.Create(Settings.Get("CloudServer"));
				request.Timeout = 5000;
				request.GetResponse().Close();
				return true;
			}
			catch (WebException ex)
			{
				// Any HTTP answer, an error status too, means the server is reachable again.
				return ex.Response != null;
			}
		}

		/// <summary>
		/// Opens a page in the default browser. Mono's shell execute fails to hand an address to
		/// xdg-open, so on Linux xdg-open is called directly.
		/// </summary>
		public static void OpenPage(string url)
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				Process.Start("xdg-open", url);
			}
			else
			{
				Process.Start(url);
			}
		}

		/// <summary>
		/// crc holds the CRC-32 as FusClient stores BINARY_CRC: BitConverter.GetBytes of the number.
		/// </summary>
		public static bool CRCCheck(string file, byte[] crc)
		{
			Crc32 crc32 = new Crc32();
			using (FileStream stream = File.OpenRead(file))
			{
				crc32.Append(stream);
			}
			return crc32.GetCurrentHashAsUInt32() == BitConverter.ToUInt32(crc, 0);
		}
	}
}
