/*
 * Decides whether a file belongs in a file dialog listing. Its extension must be in Extentions,
 * and when Encoding is set, the decrypted file must carry a mask containing every bit of Encoding.
 * The mask is the first "!###!"-separated item of the file's decrypted UTF-16 text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;

namespace Melrevio.Common
{
    /// <summary>
    /// The FileSystemFilter class filters the files displayed in the
    /// FileSystemDialog by the values assigned to the <c>Extentions</c> and
    /// <c>Encoding</c> properites.
    /// </summary>
    public class FileSystemFilter
    {
        /// <summary>
        /// Entries are compared against Path.GetExtension, which includes the leading dot, so
        /// entries need the dot too, for example ".txt"; case is ignored.
        /// </summary>
        public List<string> Extentions= null;

        /// <summary>
        /// A string containing a numeric mask. Only encrypted files whose
        /// stored mask includes it will be displayed.
        /// </summary>
        public string Encoding = null;

        /// <summary>
        /// Determines if the supplied file name/path matches the Extentions and Encoding
        /// properties.
        /// </summary>
        /// <param name="path">The name of the file to evalutate.</param>
        /// <returns>
        /// True if the filter's current criteria match the file name/path supplied. False otherwise.
        /// </returns>
        public bool MatchFile(string path, bool ignoreEncrypted = false)
        {

			if (!Extentions.Any(x => Path.GetExtension(path).ToLower() == x.ToLower()))
				return false;

			// Without an Encoding mask, the extension check alone decides.
			if (Encoding == null)
				return true;

			using (Cryptography cryptography = new Cryptography())
			{
				try
				{
					byte[] enryptedData = cryptography.DecryptData(path);
					string data = System.Text.Encoding.Unicode.GetString(enryptedData);

					var extensions = data.Split(new string[] { "!###!" }, System.StringSplitOptions.RemoveEmptyEntries);
					if(extensions.Length==0) return false;
					var currentEncoding = System.Convert.ToInt32(extensions[0]);

					// All bits must match: a file mask of 6 passes Encoding "2" but fails Encoding
					// "1". Encoding is parsed inside the try, so a non-numeric Encoding also ends
					// in the catch.
					return ((currentEncoding & System.Convert.ToInt32(Encoding)) == System.Convert.ToInt32(Encoding));
				}
				catch
				{
					//#5535 исключение при расшифровке не всегда значит что файл не шифрованный, 
					//для обработки таких случаев добавлен флаг ignoreEncrypted
					if (ignoreEncrypted)
						{ return true; }

					// Without the flag, any decryption or parse failure keeps the file out of the
					// listing.
					return false;
				}
			}
        }
    }
}
