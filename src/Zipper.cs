using UnityEngine;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// Unpacks the activation server's replies, which come gzip-compressed (RFC 1952, as PHP's gzencode
/// writes them), into UTF-8 text.
/// </summary>
public static class Zipper
{
	public static string UnzipString(byte[] byCompressed)
	{
		if (null == byCompressed || byCompressed.Length == 0)
		{
			return string.Empty;
		}
		using (MemoryStream pInput = new MemoryStream(byCompressed))
		using (GZipStream pZip = new GZipStream(pInput, CompressionMode.Decompress))
		using (MemoryStream pOutput = new MemoryStream())
		{
			pZip.CopyTo(pOutput);
			return Encoding.UTF8.GetString(pOutput.ToArray());
		}
	}
}
