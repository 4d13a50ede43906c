// Stand-in for Samsung's firmware servers (FOTA, FUS and Cloud on one port), for this machine only:
// the real ones can't be reached here. Run: mono FusServer.exe PORT FOLDER [BYTES_A_SECOND]
// It serves the plain files in FOLDER/MODEL/REGION/VERSION/file (the version's '/' written as '_';
// the newest version is the greatest folder name), encrypted as the real servers send them
// (shared/fus-protocol.md). MODEL_PATH is /MODEL/REGION/VERSION/NATURE/, so that the download knows
// its file and key without the session, and a restarted server serves the same bytes.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Hashing;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace FusServer
{
	public sealed class Server
	{
		private const string Key1 = "vicopx7dqu06emacgpnpy8j8zwhduwlh";

		private const string Key2 = "9u7qab84rpc16gvk";

		private readonly HttpListener listener = new HttpListener();

		private readonly string folder;

		private readonly long bytesASecond;

		/// <summary>
		/// JSESSIONID to the session's nonce.
		/// </summary>
		private readonly ConcurrentDictionary<string, string> sessions = new ConcurrentDictionary<string, string>();

		private volatile bool stopped;

		public Server(int port, string folder, long bytesASecond)
		{
			this.folder = folder;
			this.bytesASecond = bytesASecond;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public static void Main(string[] args)
		{
			new Server(int.Parse(args[0]), args[1], (args.Length > 2) ? long.Parse(args[2]) : 0).Start();
			Console.WriteLine("Listening on http://127.0.0.1:" + args[0] + "/");
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			listener.Start();
			new Thread((ThreadStart)delegate
			{
				while (!stopped)
				{
					try
					{
						HttpListenerContext context = listener.GetContext();
						ThreadPool.QueueUserWorkItem((object state) => Handle(context));
					}
					catch (Exception) when (stopped)
					{
					}
				}
			}) { IsBackground = true }.Start();
		}

		/// <summary>
		/// Stops listening and cuts the downloads that are under way.
		/// </summary>
		public void Stop()
		{
			stopped = true;
			listener.Close();
		}

		/// <summary>
		/// The file as served: AES-128-ECB with PKCS#7 padding, the key the MD5 of the logic check of
		/// the version with the logic value of the binary nature.
		/// </summary>
		public static byte[] Encrypt(string file, string version, int nature)
		{
			byte[] plain = File.ReadAllBytes(file);
			string[] logicValues = LogicValues(plain);
			using (MD5 md5 = MD5.Create())
			using (Aes aes = Aes.Create())
			{
				aes.Key = md5.ComputeHash(Encoding.ASCII.GetBytes(LogicCheck(version, logicValues[(nature == 1) ? 0 : 1])));
				aes.Mode = CipherMode.ECB;
				return aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
			}
		}

		/// <summary>
		/// LOGIC_VALUE_FACTORY and LOGIC_VALUE_HOME, taken from the file's MD5 digest.
		/// </summary>
		private static string[] LogicValues(byte[] plain)
		{
			using (MD5 md5 = MD5.Create())
			{
				string digest = string.Concat(md5.ComputeHash(plain).Select((byte b) => b.ToString("x2")));
				return new[] { digest.Substring(0, 16), digest.Substring(16) };
			}
		}

		private static string LogicCheck(string input, string value)
		{
			StringBuilder result = new StringBuilder();
			foreach (char c in value)
			{
				result.Append(input[c & 0xF]);
			}
			return result.ToString();
		}

		private static byte[] Aes256(byte[] data, string key, bool encrypt)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Encoding.ASCII.GetBytes(key);
				aes.IV = aes.Key.Take(16).ToArray();
				ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
				return transform.TransformFinalBlock(data, 0, data.Length);
			}
		}

		private static string Signature(string nonce)
		{
			string key = string.Concat(nonce.Select((char c) => Key1[c % 16])) + Key2;
			return Convert.ToBase64String(Aes256(Encoding.ASCII.GetBytes(nonce), key, true));
		}

		private void Handle(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			try
			{
				string path = context.Request.Url.AbsolutePath;
				if (path.StartsWith("/firmware/") && path.EndsWith("/version.xml"))
				{
					Latest(context, path.Split('/'));
				}
				else if (path == "/NF_DownloadGenerateNonce.do")
				{
					Nonce(response);
				}
				else if (path == "/NF_DownloadBinaryInform.do" || path == "/NF_DownloadBinaryInitForMass.do")
				{
					Fus(context, path == "/NF_DownloadBinaryInform.do");
				}
				else if (path == "/NF_DownloadBinaryForMass.do")
				{
					Download(context);
				}
				else
				{
					response.StatusCode = 404;
				}
				response.Close();
			}
			catch (Exception)
			{
				response.Abort();
			}
		}

		/// <summary>
		/// /firmware/REGION/MODEL/version.xml
		/// </summary>
		private void Latest(HttpListenerContext context, string[] parts)
		{
			string modelFolder = Path.Combine(folder, parts[3], parts[2]);
			string[] versions = Directory.Exists(modelFolder) ? Directory.GetDirectories(modelFolder).Select(Path.GetFileName).OrderBy((string name) => name, StringComparer.Ordinal).ToArray() : new string[0];
			if (versions.Length == 0)
			{
				context.Response.StatusCode = 403;
				return;
			}
			XElement answer = new XElement("versioninfo", new XElement("firmware", new XElement("model", parts[3]), new XElement("cc", parts[2]), new XElement("version", new XElement("latest", new XAttribute("o", ""), versions.Last().Replace('_', '/')))));
			Write(context.Response, answer);
		}

		private void Nonce(HttpListenerResponse response)
		{
			Random random = new Random();
			string nonce = new string(Enumerable.Range(0, 16).Select((int i) => "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789"[random.Next(62)]).ToArray());
			string session = Guid.NewGuid().ToString("N");
			sessions[session] = nonce;
			response.AddHeader("NONCE", Convert.ToBase64String(Aes256(Encoding.ASCII.GetBytes(nonce), Key1, true)));
			response.AddHeader("Set-Cookie", "JSESSIONID=" + session + "; Path=/");
		}

		/// <summary>
		/// BinaryInform and BinaryInit: both refuse (401) a wrong signature or LOGIC_CHECK.
		/// </summary>
		private void Fus(HttpListenerContext context, bool inform)
		{
			Match cookie = Regex.Match(context.Request.Headers["Cookie"] ?? "", "JSESSIONID=([^;]+)");
			XElement put = XDocument.Load(context.Request.InputStream).Root.Element("FUSBody").Element("Put");
			Func<string, string> field = (string name) => (string)put.Element(name)?.Element("Data") ?? "";
			string fileName = field("BINARY_FILE_NAME").Split('.')[0];
			string logicInput = inform ? field("DEVICE_FW_VERSION") : fileName.Substring(Math.Max(0, fileName.Length - 16));
			if (!cookie.Success || !sessions.TryGetValue(cookie.Groups[1].Value, out string nonce) || AuthorizationPart(context.Request, "signature") != Signature(nonce) || field("LOGIC_CHECK") != LogicCheck(logicInput, nonce))
			{
				context.Response.StatusCode = 401;
				return;
			}
			XElement results = new XElement("Results", new XElement("Status", "200"));
			XElement answerPut = new XElement("Put");
			if (inform)
			{
				string model = field("DEVICE_MODEL_NAME");
				string region = field("DEVICE_LOCAL_CODE");
				string version = field("DEVICE_FW_VERSION");
				string versionFolder = Path.Combine(folder, model, region, version.Replace('/', '_'));
				string file = Directory.Exists(versionFolder) ? Directory.GetFiles(versionFolder).FirstOrDefault() : null;
				if (file == null)
				{
					results.Element("Status").Value = "404";
				}
				else
				{
					int nature = int.Parse(field("BINARY_NATURE"));
					byte[] encrypted = Encrypt(file, version, nature);
					string[] logicValues = LogicValues(File.ReadAllBytes(file));
					results.Add(new XElement("LATEST_FW_VERSION", new XElement("Data", version)));
					string[] fields = { "BINARY_NAME", Path.GetFileName(file) + ".enc4", "BINARY_BYTE_SIZE", encrypted.Length.ToString(), "BINARY_CRC", Crc32.HashToUInt32(encrypted).ToString(), "MODEL_PATH", "/" + model + "/" + region + "/" + version.Replace('/', '_') + "/" + nature + "/", "LOGIC_VALUE_FACTORY", logicValues[0], "LOGIC_VALUE_HOME", logicValues[1], "BINARY_NATURE", nature.ToString(), "DEVICE_MODEL_NAME", model, "DEVICE_MODEL_TYPE", "9", "DEVICE_LOCAL_CODE", region, "CURRENT_DISPLAY_VERSION", version.Split('/')[0] };
					for (int i = 0; i < fields.Length; i += 2)
					{
						answerPut.Add(new XElement(fields[i], new XElement("Data", fields[i + 1])));
					}
				}
			}
			Write(context.Response, new XElement("FUSMsg", new XElement("FUSHdr", new XElement("ProtoVer", "1.0")), new XElement("FUSBody", results, answerPut)));
		}

		/// <summary>
		/// The file ?file=/MODEL/REGION/VERSION/NATURE/NAME.enc4, from the offset of a Range header.
		/// </summary>
		private void Download(HttpListenerContext context)
		{
			string encryptedNonce = AuthorizationPart(context.Request, "nonce");
			string signature = AuthorizationPart(context.Request, "signature");
			if (string.IsNullOrEmpty(encryptedNonce) || signature != Signature(Encoding.ASCII.GetString(Aes256(Convert.FromBase64String(encryptedNonce), Key1, false))))
			{
				context.Response.StatusCode = 401;
				return;
			}
			string[] parts = context.Request.QueryString["file"].Split('/');
			string file = Path.Combine(folder, parts[1], parts[2], parts[3], Path.GetFileNameWithoutExtension(parts[5]));
			if (!File.Exists(file))
			{
				context.Response.StatusCode = 404;
				return;
			}
			byte[] encrypted = Encrypt(file, parts[3].Replace('_', '/'), int.Parse(parts[4]));
			Match range = Regex.Match(context.Request.Headers["Range"] ?? "", "bytes=(\\d+)-");
			long offset = range.Success ? long.Parse(range.Groups[1].Value) : 0;
			if (offset >= encrypted.Length)
			{
				context.Response.StatusCode = 416;
				return;
			}
			if (range.Success)
			{
				context.Response.StatusCode = 206;
				context.Response.AddHeader("Content-Range", "bytes " + offset + "-" + (encrypted.Length - 1) + "/" + encrypted.Length);
			}
			context.Response.ContentLength64 = encrypted.Length - offset;
			int chunk = (int)((bytesASecond > 0) ? Math.Max(1024, Math.Min(65536, bytesASecond / 10)) : 65536);
			for (long sent = offset; sent < encrypted.Length; sent += chunk)
			{
				if (stopped)
				{
					throw new OperationCanceledException();
				}
				int count = (int)Math.Min(chunk, encrypted.Length - sent);
				context.Response.OutputStream.Write(encrypted, (int)sent, count);
				if (bytesASecond > 0)
				{
					Thread.Sleep((int)(count * 1000 / bytesASecond));
				}
			}
		}

		private static string AuthorizationPart(HttpListenerRequest request, string name)
		{
			return Regex.Match(request.Headers["Authorization"] ?? "", name + "=\"([^\"]*)\"").Groups[1].Value;
		}

		private static void Write(HttpListenerResponse response, XElement answer)
		{
			byte[] body = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
			response.ContentType = "text/xml";
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
		}
	}
}
