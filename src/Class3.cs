using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace SamFirm
{
	/// <summary>
	/// The firmware server session that every FUS request and the download send: the nonce, its
	/// signature and the JSESSIONID cookie (shared/fus-protocol.md §2 and §3).
	/// </summary>
	internal static class Class3
	{
		private const string Key1 = "vicopx7dqu06emacgpnpy8j8zwhduwlh";

		private const string Key2 = "9u7qab84rpc16gvk";

		/// <summary>
		/// The NONCE header as received; the download sends it back.
		/// </summary>
		internal static string string_0 = string.Empty;

		/// <summary>
		/// The nonce itself, 16 characters, decrypted from string_0.
		/// </summary>
		internal static string string_1 = string.Empty;

		/// <summary>
		/// The signature of the nonce.
		/// </summary>
		internal static string string_2 = string.Empty;

		/// <summary>
		/// The JSESSIONID cookie.
		/// </summary>
		internal static string string_3 = string.Empty;

		/// <summary>
		/// Ends the session: the next lookup or download asks for a new nonce.
		/// </summary>
		public static void smethod_0()
		{
			string_0 = string.Empty;
			string_1 = string.Empty;
			string_2 = string.Empty;
			string_3 = string.Empty;
		}

		/// <summary>
		/// Starts a new session with the FUS server.
		/// </summary>
		public static void smethod_1()
		{
			smethod_0();
			HttpWebRequest request = smethod_2(Class11.smethod_1("FusServer") + "/NF_DownloadGenerateNonce.do", false);
			request.Method = "POST";
			request.ContentLength = 0;
			smethod_3(request).Close();
		}

		/// <summary>
		/// A request that carries the session. Only the download sends the nonce in its
		/// Authorization header; the POSTs send it empty.
		/// </summary>
		public static HttpWebRequest smethod_2(string url, bool sendNonce)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.UserAgent = "Kies2.0_FUS";
			request.Headers["Authorization"] = "FUS nonce=\"" + (sendNonce ? string_0 : string.Empty) + "\", signature=\"" + string_2 + "\", nc=\"\", type=\"\", realm=\"\", newauth=\"1\"";
			if (string_3.Length > 0)
			{
				request.Headers["Cookie"] = "JSESSIONID=" + string_3;
			}
			return request;
		}

		/// <summary>
		/// Sends the request and keeps a new NONCE header and JSESSIONID cookie from its answer.
		/// </summary>
		public static HttpWebResponse smethod_3(HttpWebRequest request)
		{
			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			string nonce = response.Headers["NONCE"];
			if (!string.IsNullOrEmpty(nonce))
			{
				string_0 = nonce;
				string_1 = Encoding.ASCII.GetString(Aes256(Convert.FromBase64String(nonce), Key1, false));
				string key = new string(string_1.Select((char c) => Key1[c % 16]).ToArray()) + Key2;
				string_2 = Convert.ToBase64String(Aes256(Encoding.ASCII.GetBytes(string_1), key, true));
			}
			Match cookie = Regex.Match(response.Headers["Set-Cookie"] ?? string.Empty, "JSESSIONID=([^;,]+)");
			if (cookie.Success)
			{
				string_3 = cookie.Groups[1].Value;
			}
			return response;
		}

		/// <summary>
		/// AES-256-CBC with the IV taken from the key's first 16 bytes.
		/// </summary>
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
	}
}
