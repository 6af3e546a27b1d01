using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DrawBar
{
    /// <summary>
    /// Licence check. Printing is allowed only when the saved registration code decrypts to this
    /// machine's code.
    /// </summary>
    class Diskser
    {
        /// <summary>
        /// File in the working directory where reg saves the registration code.
        /// </summary>
        public const string sn_file = "reg.hao";

        /// <summary>
        /// DES key and IV with which the vendor encrypts a machine code into a registration code.
        /// </summary>
        private static readonly byte[] des_key = { 0x5a, 0x3c, 0x91, 0x0e, 0xd7, 0x62, 0xb4, 0x28 };

        /// <summary>
        /// The machine code: the volume serial numbers of the C: and D: drives.
        /// </summary>
        public string GetHardDiskID()
        {
            return draw_main.GetHD();
        }

        /// <summary>
        /// The machine code that the saved registration code was issued for. It is null when
        /// nothing is saved or the text does not decrypt, so an unregistered machine never matches.
        /// </summary>
        public string GetSnCode()
        {
            try
            {
                byte[] sn = Convert.FromBase64String(File.ReadAllText(sn_file, Encoding.Default));
                ICryptoTransform des = DES.Create().CreateDecryptor(des_key, des_key);
                return Encoding.Default.GetString(des.TransformFinalBlock(sn, 0, sn.Length));
            }
            catch (Exception e) when (e is IOException || e is FormatException || e is CryptographicException || e is ArgumentException)
            {
                return null;
            }
        }
    }
}
