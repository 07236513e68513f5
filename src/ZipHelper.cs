/*
 * Compresses and decompresses byte arrays in memory with SharpZipLib's BZip2 format. The
 * whole-array overloads delegate to the offset and size overloads. Those read that range through a
 * MemoryStream and return the result as a new array.
 */
using ICSharpCode.SharpZipLib.BZip2;
using System.IO;

public class ZipHelper
{
	public static byte[] Zip(byte[] data)
	{
		// A null array throws here, when Length is read.
		return ZipHelper.Zip(data, 0, data.Length);
	}

	public static byte[] Unzip(byte[] data)
	{
		return ZipHelper.Unzip(data, 0, data.Length);
	}

	public static byte[] Zip(byte[] data, int offset, int size)
	{
		MemoryStream memoryStream = new MemoryStream(data, offset, size);
		MemoryStream memoryStream2 = new MemoryStream();
		// Passing false leaves the output stream open, so ToArray can still read it after
		// compression.
		BZip2.Compress(memoryStream, memoryStream2, false, size);
		byte[] result = memoryStream2.ToArray();
		memoryStream.Close();
		memoryStream2.Close();
		return result;
	}

	public static byte[] Unzip(byte[] data, int offset, int size)
	{
		MemoryStream memoryStream = new MemoryStream(data, offset, size);
		MemoryStream memoryStream2 = new MemoryStream();
		BZip2.Decompress(memoryStream, memoryStream2, false);
		byte[] result = memoryStream2.ToArray();
		memoryStream.Close();
		memoryStream2.Close();
		return result;
	}
}
