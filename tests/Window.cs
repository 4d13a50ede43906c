using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FusServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SamFirm.Tests
{
	/// <summary>
	/// The main window started as Program.Main starts it, pumped on the test's thread.
	/// </summary>
	internal sealed class Window : IDisposable
	{
		public readonly MainForm Form;

		public Window()
		{
			Program.WriteLists();
			Form = new MainForm();
			Form.Show();
		}

		public string Log => Form.GetLogTextBox().Text;

		public T Get<T>(string field)
		{
			return (T)typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
		}

		public void Set(string field, object value)
		{
			typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, value);
		}

		public void Call(string handler, EventArgs e)
		{
			typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { null, e });
		}

		/// <summary>
		/// Pumps the window's messages until the condition holds, so that the workers' Invoke
		/// calls run.
		/// </summary>
		public void WaitFor(Func<bool> condition, int seconds = 60)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				Assert.True(watch.Elapsed.TotalSeconds < seconds, "Timed out; log:\n" + Log);
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Clicks the check button and waits for the lookup, which disables the controls and
		/// enables them again at its end.
		/// </summary>
		public void Check(string model, string region)
		{
			int changes = 0;
			EventHandler counter = (object sender, EventArgs e) => changes++;
			Form.modelComboBox.Text = model;
			Form.regionComboBox.Text = region;
			Form.checkButton.EnabledChanged += counter;
			Form.checkButton.PerformClick();
			WaitFor(() => changes == 2);
			Form.checkButton.EnabledChanged -= counter;
		}

		/// <summary>
		/// Starts the download into file the way a reconnect does, which skips the save dialog.
		/// </summary>
		public void Download(string file)
		{
			Form.filePath = file;
			Utility.ReconnectDownload = true;
			Call("downloadButton_Click", new MainForm.ReconnectEventArgs { isReconnect = true });
		}

		public void Dispose()
		{
			Utility.ReconnectDownload = false;
			Form.Close();
			Form.Dispose();
		}
	}

	/// <summary>
	/// The firmware server stand-in on a free loopback port, serving one random file, with the
	/// three host settings pointed at it.
	/// </summary>
	internal sealed class StandIn : IDisposable
	{
		public const string Model = "SM-G950F";

		public const string Region = "DBT";

		public const string Version = "G950FXXU9DTJ1/G950FOXM9DTJ1/G950FXXU9DTJ1/G950FXXU9DTJ1";

		public const string FileName = "SM-G950F_1_20201021151526_rrv5a3ugz7_fac.zip";

		public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public readonly string PlainFile;

		private readonly int port;

		private readonly long bytesASecond;

		private Server server;

		public StandIn(long bytesASecond = 0)
		{
			this.bytesASecond = bytesASecond;
			string versionFolder = Path.Combine(Folder, Model, Region, Version.Replace('/', '_'));
			Directory.CreateDirectory(versionFolder);
			PlainFile = Path.Combine(versionFolder, FileName);
			byte[] plain = new byte[300000];
			new Random().NextBytes(plain);
			File.WriteAllBytes(PlainFile, plain);
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			foreach (string host in new[] { "FotaServer", "FusServer", "CloudServer" })
			{
				Settings.Set(host, "http://127.0.0.1:" + port);
			}
			Start();
		}

		public string SavePath(string extension) => Path.Combine(Folder, FileName + extension);

		public byte[] Encrypted(int nature) => Server.Encrypt(PlainFile, Version, nature);

		public void Start()
		{
			server = new Server(port, Folder, bytesASecond);
			server.Start();
		}

		public void Stop()
		{
			server.Stop();
		}

		public void Dispose()
		{
			server.Stop();
			Directory.Delete(Folder, true);
		}
	}
}
