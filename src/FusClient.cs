using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace SamFirm
{
	/// <summary>
	/// The firmware lookup and download against Samsung's servers (shared/fus-protocol.md). The
	/// three hosts are the settings FotaServer, FusServer and CloudServer.
	/// </summary>
	internal static class FusClient
	{
		/// <summary>
		/// A lookup's answer. FileName empty means nothing was found.
		/// </summary>
		public struct FirmwareInfo
		{
			public string Model;

			public string Version;

			public string FileName;

			public string ModelPath;

			/// <summary>
			/// The size in bytes, as decimal text.
			/// </summary>
			public string Size;

			public string ModelType;

			public string Region;

			public string LogicValueFactory;

			public string LogicValueHome;

			/// <summary>
			/// 1 factory, 0 home: selects LogicValueFactory or LogicValueHome for the .enc4 key.
			/// </summary>
			public int BinaryNature;

			/// <summary>
			/// BINARY_CRC as BitConverter.GetBytes of the number; null when the answer has none.
			/// </summary>
			public byte[] Crc;
		}

		/// <summary>
		/// Looks up the newest firmware. An unknown model and region, or an answer whose status is
		/// not 200, gives an empty struct; a failed request throws.
		/// </summary>
		public static FirmwareInfo GetLatestFirmware(string model, string region, bool binaryNature)
		{
			FirmwareInfo result = default(FirmwareInfo);
			string version = LatestVersion(model, region);
			if (version == null)
			{
				return result;
			}
			FusSession.Start();
			XElement answer = Post("NF_DownloadBinaryInform.do", "ACCESS_MODE", "2", "BINARY_NATURE", binaryNature ? "1" : "0", "CLIENT_PRODUCT", "Smart Switch", "DEVICE_FW_VERSION", version, "DEVICE_LOCAL_CODE", region, "DEVICE_MODEL_NAME", model, "LOGIC_CHECK", LogicCheck(version, FusSession.Nonce));
			XElement results = answer.Element("FUSBody").Element("Results");
			if ((string)results.Element("Status") != "200")
			{
				return result;
			}
			XElement put = answer.Element("FUSBody").Element("Put");
			Func<string, string> field = (string name) => (string)put.Element(name)?.Element("Data");
			result.Model = field("DEVICE_MODEL_NAME");
			result.Version = (string)results.Element("LATEST_FW_VERSION").Element("Data");
			result.FileName = field("BINARY_NAME");
			result.ModelPath = field("MODEL_PATH");
			result.Size = field("BINARY_BYTE_SIZE");
			result.ModelType = field("DEVICE_MODEL_TYPE");
			result.Region = field("DEVICE_LOCAL_CODE");
			result.LogicValueFactory = field("LOGIC_VALUE_FACTORY");
			result.LogicValueHome = field("LOGIC_VALUE_HOME");
			result.BinaryNature = int.Parse(field("BINARY_NATURE"));
			if (!string.IsNullOrEmpty(field("BINARY_CRC")))
			{
				result.Crc = BitConverter.GetBytes(uint.Parse(field("BINARY_CRC")));
			}
			return result;
		}

		/// <summary>
		/// Downloads the file that a lookup found, appended to saveTo from its current length, so
		/// that a partial file is resumed. It starts a new session, since the server may have
		/// forgotten the lookup's.
		/// </summary>
		public static void DownloadFirmware(string path, string file, string version, string region, string modelType, string saveTo, string size)
		{
			FusSession.Start();
			string name = file.Split('.')[0];
			XElement answer = Post("NF_DownloadBinaryInitForMass.do", "BINARY_FILE_NAME", file, "DEVICE_FW_VERSION", version, "DEVICE_LOCAL_CODE", region, "DEVICE_MODEL_TYPE", modelType, "LOGIC_CHECK", LogicCheck(name.Substring(name.Length - 16), FusSession.Nonce));
			string status = (string)answer.Element("FUSBody").Element("Results").Element("Status");
			if (status != "200")
			{
				throw new WebException("BinaryInit refused, status " + status);
			}
			Transfer.Download(Settings.Get("CloudServer") + "/NF_DownloadBinaryForMass.do?file=" + path + file, saveTo, long.Parse(size));
		}

		/// <summary>
		/// For each character c of value, input[c &amp; 0xF]. Used for LOGIC_CHECK and the .enc4 key.
		/// </summary>
		internal static string LogicCheck(string input, string value)
		{
			return new string(value.Select((char c) => input[c & 0xF]).ToArray());
		}

		/// <summary>
		/// The newest version as PDA/CSC/PHONE/DATA, or null when the server does not know the
		/// model and region (403).
		/// </summary>
		private static string LatestVersion(string model, string region)
		{
			string latest;
			try
			{
				using (WebResponse response = WebRequest.Create(Settings.Get("FotaServer") + "/firmware/" + region + "/" + model + "/version.xml").GetResponse())
				{
					latest = XDocument.Load(response.GetResponseStream()).Root.Element("firmware").Element("version").Element("latest").Value;
				}
			}
			catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Forbidden)
			{
				return null;
			}
			string[] parts = latest.Split('/');
			if (parts.Length == 3)
			{
				parts = parts.Concat(new[] { parts[0] }).ToArray();
			}
			if (parts[2].Length == 0)
			{
				parts[2] = parts[0];
			}
			return string.Join("/", parts);
		}

		/// <summary>
		/// POSTs a FUSMsg whose Put holds the given name and value pairs, and returns the answer.
		/// </summary>
		private static XElement Post(string page, params string[] fields)
		{
			XElement put = new XElement("Put");
			for (int i = 0; i < fields.Length; i += 2)
			{
				put.Add(new XElement(fields[i], new XElement("Data", fields[i + 1])));
			}
			XElement message = new XElement("FUSMsg", new XElement("FUSHdr", new XElement("ProtoVer", "1.0")), new XElement("FUSBody", put));
			byte[] body = Encoding.UTF8.GetBytes(message.ToString(SaveOptions.DisableFormatting));
			HttpWebRequest request = FusSession.CreateRequest(Settings.Get("FusServer") + "/" + page, false);
			request.Method = "POST";
			request.ContentType = "application/xml";
			using (Stream stream = request.GetRequestStream())
			{
				stream.Write(body, 0, body.Length);
			}
			using (HttpWebResponse response = FusSession.GetResponse(request))
			{
				return XDocument.Load(response.GetResponseStream()).Root;
			}
		}
	}
}
