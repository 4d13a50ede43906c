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
	internal static class FusSession
	{
		private const string Key1 = "vicopx7dqu06emacgpnpy8j8zwhduwlh";

		private const string Key2 = "9u7qab84rpc16gvk";

		/// <summary>
		/// The NONCE header as received; the download sends it back.
		/// </summary>
		internal static string NonceHeader = string.Empty;

		/// <summary>
		/// The nonce itself, 16 characters, decrypted from NonceHeader.
		/// </summary>
		internal static string Nonce = string.Empty;

		/// <summary>
		/// The signature of the nonce.
		/// </summary>
		internal static string Signature = string.Empty;

		/// <summary>
		/// The JSESSIONID cookie.
		/// </summary>
		internal static string SessionId = string.Empty;

		/// <summary>
		/// Ends the session: the next lookup or download asks for a new nonce.
		/// </summary>
		public static void End()
		{
			NonceHeader = string.Empty;
			Nonce = string.Empty;
			Signature = string.Empty;
			SessionId = string.Empty;
		}

		/// <summary>
		/// Starts a new session with the FUS server.
		/// </summary>
		public static void Start()
		{
			End();
			HttpWebRequest request = CreateRequest(Settings.Get("FusServer") + "/NF_DownloadGenerateNonce.do", false);
			request.Method = "POST";
			request.ContentLength = 0;
			GetResponse(request).Close();
		}

		/// <summary>
		/// A request that carries the session. Only the download sends the nonce in its
		/// Authorization header; the POSTs send it empty.
		/// </summary>
		public static HttpWebRequest CreateRequest(string url, bool sendNonce)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.UserAgent = "Kies2.0_FUS";
			request.Headers["Authorization"] = "FUS nonce=\"" + (sendNonce ? NonceHeader : string.Empty) + "\", signature=\"" + Signature + "\", nc=\"\", type=\"\", realm=\"\", newauth=\"1\"";
			if (SessionId.Length > 0)
			{
				request.Headers["Cookie"] = "JSESSIONID=" + SessionId;
			}
			return request;
		}

		/// <summary>
		/// Sends the request and keeps a new NONCE header and JSESSIONID cookie from its answer.
		/// </summary>
		public static HttpWebResponse GetResponse(HttpWebRequest request)
		{
			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			string nonce = response.Headers["NONCE"];
			if (!string.IsNullOrEmpty(nonce))
			{
				NonceHeader = nonce;
				Nonce = Encoding.ASCII.GetString(Aes256(Convert.FromBase64String(nonce), Key1, false));
				string key = new string(Nonce.Select((char c) => Key1[c % 16]).ToArray()) + Key2;
				Signature = Convert.ToBase64String(Aes256(Encoding.ASCII.GetBytes(Nonce), key, true));
			}
			Match cookie = Regex.Match(response.Headers["Set-Cookie"] ?? string.Empty, "JSESSIONID=([^;,]+)");
			if (cookie.Success)
			{
				SessionId = cookie.Groups[1].Value;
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
