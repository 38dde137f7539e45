/*
 * Encrypts and decrypts strings with AES-256 in CBC mode with PKCS7 padding, using a key held
 * statically by Init. enc turns UTF-8 text into Base64 ciphertext and dec reverses it; each call
 * builds and clears its own cipher object. Init must run before either call.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace SolteZo {
	public class CAES256 {
		static string _key;

		static RijndaelManaged		aes;
		static ICryptoTransform		encryptor;
		static ICryptoTransform		decryptor;

		public CAES256 () { }

		// key 최초설정
		public static void Init(string key) {
			// A null, empty or wrong-length key is replaced by the built-in 32-character key; 32
			// single-byte characters give the 32 bytes a 256-bit key needs.
			if (string.IsNullOrEmpty (key) || key.Length != 32) {
				_key = "abcdefghijklmnopqrstuvwxyz123456";
			} else {
				_key = key;
			}
		}

		/// <summary>
		/// Clears all static state, so enc or dec called before the next Init passes a null key to
		/// Encoding.UTF8.GetBytes, which throws.
		/// </summary>
		public static void Deinit () {
			if (aes != null) {
				aes.Clear ();
			}

			_key = null;
			encryptor = null;
			decryptor = null;
			aes = null;
		}

		public static string enc(string src) {
			string result = null;
			byte[] enc_src = null;

			aes = new RijndaelManaged();;
			aes.KeySize = 256;
			aes.BlockSize = 128;
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = Encoding.UTF8.GetBytes(_key);
			// dec sets the same 16 zero bytes, so it reverses what enc produces.
			aes.IV = new byte[16];
			encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

			using (MemoryStream ms = new MemoryStream()) {
				using (CryptoStream cs = new CryptoStream(ms,
					encryptor, CryptoStreamMode.Write)) {
					byte[] xXml = Encoding.UTF8.GetBytes(src);
					cs.Write(xXml, 0, xXml.Length);
					// Closing the CryptoStream writes the final padded block into ms, so ToArray
					// must come after it.
					cs.Close();
				}
				enc_src = ms.ToArray();
				result = System.Convert.ToBase64String(enc_src);
				ms.Close();
			}
			encryptor = null;
			aes.Clear();
			aes = null;

			return result;
		}

		public static string dec(string src) {
			byte[] enc_src = null;
			string result = null;

			aes = new RijndaelManaged();;
			aes.KeySize = 256;
			aes.BlockSize = 128;
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = Encoding.UTF8.GetBytes(_key);
			aes.IV = new byte[16];
			decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

			using (MemoryStream ms = new MemoryStream()) {
				using (CryptoStream cs = new CryptoStream(ms,
					decryptor, CryptoStreamMode.Write)) {
					// Input that is not valid Base64 throws here, and a different key usually
					// fails the padding check when cs closes.
					byte[] xXml = System.Convert.FromBase64String(src);
					cs.Write(xXml, 0, xXml.Length);
					cs.Close();
				}
				enc_src = ms.ToArray();
				result = Encoding.UTF8.GetString(enc_src);
				ms.Close ();
			}
			decryptor = null;
			aes.Clear();
			aes = null;

			return result;
		}
	}
}
