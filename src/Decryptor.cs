using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SamFirm
{
	/// <summary>
	/// Decrypts .enc2 and .enc4 files: AES-128-ECB with the MD5 digest of a string as the key
	/// (shared/fus-protocol.md §8).
	/// </summary>
	internal static class Decryptor
	{
		private static MainForm form;

		private static byte[] key;

		public static void SetForm(MainForm mainForm)
		{
			form = mainForm;
		}

		/// <summary>
		/// Decrypts input into output and strips the padding at the end; progress goes to the
		/// main window's bar.
		/// </summary>
		public static void DecryptFile(string input, string output)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				aes.Mode = CipherMode.ECB;
				aes.Padding = PaddingMode.PKCS7;
				using (FileStream source = File.OpenRead(input))
				using (FileStream file = File.Create(output))
				using (CryptoStream target = new CryptoStream(file, aes.CreateDecryptor(), CryptoStreamMode.Write))
				{
					byte[] buffer = new byte[1048576];
					int read;
					while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
					{
						target.Write(buffer, 0, read);
						form.SetProgress((int)(source.Position * 100 / source.Length));
					}
				}
			}
		}

		/// <summary>
		/// The .enc4 key: the logic check of the version with the logic value.
		/// </summary>
		public static void SetEnc4Key(string version, string logicValue)
		{
			SetKey(FusClient.LogicCheck(version, logicValue));
		}

		/// <summary>
		/// The .enc2 key.
		/// </summary>
		public static void SetEnc2Key(string region, string model, string version)
		{
			SetKey(region + ":" + model + ":" + version);
		}

		private static void SetKey(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				key = md5.ComputeHash(Encoding.ASCII.GetBytes(text));
			}
		}
	}
}
