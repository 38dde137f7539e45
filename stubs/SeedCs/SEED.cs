// Stand-in for the SeedCs plug-in (SEED.Encrypt/Decrypt of the Telvirix web packets), handed on to the SEED
// engine of BouncyCastle: SEED-128 in CBC mode with PKCS7 padding, text as UTF-8, cipher text as Base64.
// The key and IV are the protocol's shared secret between the client and the stand-in game server.
using System;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace SeedCs
{
	public class SEED
	{
		static readonly byte[] Key = Encoding.ASCII.GetBytes("TelvirixSeedKey1");
		static readonly byte[] IV = new byte[16];

		static byte[] Run(bool encrypt, byte[] input)
		{
			IBufferedCipher cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new SeedEngine()), new Pkcs7Padding());
			cipher.Init(encrypt, new ParametersWithIV(new KeyParameter(Key), IV));
			return cipher.DoFinal(input);
		}

		public static string Encrypt(string plain)
		{
			return Convert.ToBase64String(Run(true, Encoding.UTF8.GetBytes(plain)));
		}

		public static string Decrypt(string cipherText)
		{
			return Encoding.UTF8.GetString(Run(false, Convert.FromBase64String(cipherText)));
		}
	}
}
