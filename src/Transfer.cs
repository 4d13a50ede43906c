using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace SamFirm
{
	/// <summary>
	/// The file transfer: progress bar, speed label and the stop flag of the main window.
	/// </summary>
	internal static class Transfer
	{
		private static MainForm form;

		public static void SetForm(MainForm mainForm)
		{
			form = mainForm;
		}

		/// <summary>
		/// Appends the file at url to saveTo from saveTo's current length, until the end or until
		/// the stop flag is set. A connection that drops before the end sets ReconnectDownload and
		/// the stop flag, so that DownloadWorker reconnects.
		/// </summary>
		public static void Download(string url, string saveTo, long size)
		{
			long done = File.Exists(saveTo) ? new FileInfo(saveTo).Length : 0;
			HttpWebRequest request = FusSession.CreateRequest(url, true);
			if (done > 0)
			{
				request.AddRange(done);
			}
			using (HttpWebResponse response = FusSession.GetResponse(request))
			{
				// 200 instead of 206: the server sends the whole file.
				if (response.StatusCode != HttpStatusCode.PartialContent)
				{
					done = 0;
				}
				using (FileStream file = new FileStream(saveTo, (done > 0) ? FileMode.Append : FileMode.Create))
				{
					try
					{
						Copy(response.GetResponseStream(), file, done, size);
					}
					catch (IOException)
					{
					}
					catch (WebException)
					{
					}
				}
			}
			if (!form.IsStopRequested() && new FileInfo(saveTo).Length < size)
			{
				Utility.ReconnectDownload = true;
				form.SetStopRequested(true);
			}
		}

		private static void Copy(Stream source, FileStream file, long done, long size)
		{
			byte[] buffer = new byte[65536];
			int percent = -1;
			long speedStart = done;
			Stopwatch watch = Stopwatch.StartNew();
			int read;
			while (!form.IsStopRequested() && (read = source.Read(buffer, 0, buffer.Length)) > 0)
			{
				file.Write(buffer, 0, read);
				done += read;
				if (done * 100 / size != percent)
				{
					percent = (int)(done * 100 / size);
					form.SetProgress(percent);
				}
				if (watch.ElapsedMilliseconds >= 1000)
				{
					long speed = (done - speedStart) * 1000 / watch.ElapsedMilliseconds / 1024;
					form.GetSpeedLabel().Invoke((MethodInvoker)delegate
					{
						form.GetSpeedLabel().Text = speed + " KB/s";
					});
					speedStart = done;
					watch.Restart();
				}
			}
		}
	}
}
