/*
 * StringTable loads a TextAsset from Resources, passes its bytes through ResourceDecoder once in
 * its static constructor, and then serves strings from the decoded buffer by byte offset.
 * ResourceDecoder skips a header, reads a flag byte, and may DES-decrypt and then zlib-inflate the
 * rest. Both stages write into static MemoryStreams that are reused across calls.
 * DecodeSynchronized holds a lock for the whole decode so that two callers cannot write those
 * shared streams at once.
 */
using UnityEngine;
using System;
using System.IO;
using System.Globalization;
using System.Security;
using System.Security.Cryptography;
using System.Threading;
using Ionic.Zlib;
using System.Text;
using System.Reflection;

internal class StringTable
{
    /// <summary>
    /// Decoded buffer, assigned only by the static constructor; Get indexes straight into it.
    /// </summary>
    internal static readonly byte[] data;

    static StringTable()
    {
        if (data == null)
        {
            string ret = "U2VjdXJlRGF0YU1hbmFnZXIk";
            byte[] bytes = Convert.FromBase64String(ret);
            // convert bytes to string
            ret = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            TextAsset textAsset = Resources.Load("DefineResources/Assembly") as TextAsset;
            Stream S = new MemoryStream(textAsset.bytes);
            data = ResourceDecoder.Decode(97L, S);
        }
    }

    /// <summary>
    /// Reads a length prefix at offset, then that many bytes as UTF-16. The first byte's top bits
    /// choose the prefix size: 0x → one byte (0–127), 10 → two bytes with 14 length bits, 11 → four
    /// bytes with 30 length bits, all big-endian. For example, 0x06 gives 6 bytes (3 chars), and
    /// 0x81 0x00 gives (1&lt;&lt;8)|0 = 256 bytes (128 chars).
    /// </summary>
    internal static string Get(int offset)
    {
        int num;
        if ((data[offset] & 128) == 0)
        {
            num = data[offset++];
        }
        else if ((data[offset] & 64) == 0)
        {
            num = (data[offset] & 127) << 8;
            num |= data[offset + 1];
            offset += 2;
        }
        else
        {
            num = (data[offset] & 63) << 24;
            num |= data[offset + 1] << 16;
            num |= data[offset + 2] << 8;
            num |= data[offset + 3];
            offset += 4;
        }
        // A zero length returns the empty string without touching the text bytes.
        if (num < 1)
        {
            return string.Empty;
        }
        string text = Encoding.Unicode.GetString(data, offset, num);
        // Interning makes repeated lookups of the same text return one shared string instance.
        return string.Intern(text);
    }
}

internal class ResourceDecoder
{
    // Defines
    private static readonly int decryptCapacity;
    /// <summary>
    /// Like decryptCapacity, this holds a sentinel that the sizing code compares against.
    /// </summary>
    private static readonly int inflateCapacity;
    /// <summary>
    /// Shared output buffers, reused by every decode; callers must go through the lock.
    /// </summary>
    private static readonly MemoryStream decryptStream;
    private static readonly MemoryStream inflateStream;
    private static readonly System.Object syncRoot;
    private static readonly byte defaultMode;

    static ResourceDecoder()
    {
        decryptStream = null;
        inflateStream = null;
        decryptCapacity = int.MaxValue;
        inflateCapacity = int.MinValue;
        decryptStream = new MemoryStream(0);
        inflateStream = new MemoryStream(0);
        syncRoot = new object();
    }

    /// <summary>
    /// Returns the text before the first comma of FullName ("Foo, Version=…" → "Foo"), or the whole
    /// name if there is no comma.
    /// </summary>
    private static string GetAssemblyName(Assembly assembly)
	{
		string text = assembly.FullName;
		int num = text.IndexOf(',');
		if (num >= 0)
		{
			text = text.Substring(0, num);
		}
		return text;
	}

	/// <summary>
	/// Skips the 15 characters of "PublicKeyToken=" and, unless the value starts with n/N ("null"),
	/// parses 16 hex digits into a long. On a little-endian machine, the reverse puts the bytes
	/// back in the order they were written in the hex text. Any parse or index error yields null.
	/// </summary>
	private static byte[] GetPublicKeyToken(Assembly assembly)
	{
		try
		{
			string text = assembly.FullName;
			int num = text.IndexOf("PublicKeyToken=");
			if (num < 0)
			{
				num = text.IndexOf("publickeytoken=");
			}
			if (num >= 0)
			{
				num += 15;
				if (text[num] != 'n' && text[num] != 'N')
				{
					string s = text.Substring(num, 16);
					long value = long.Parse(s, NumberStyles.HexNumber);
					byte[] bytes = BitConverter.GetBytes(value);
					Array.Reverse(bytes);
					return bytes;
				}
			}
			return null;
		}
		catch
		{
		}
		return null;
	}

    /// <summary>
    /// The lock covers the whole decode because DecodeCore writes the static streams.
    /// </summary>
    internal static byte[] DecodeSynchronized(Stream stream)
    {
        Monitor.Enter(syncRoot);
        byte[] result;
        try
        {
            result = DecodeCore(97L, stream);
        }
        finally
        {
            Monitor.Exit(syncRoot);
        }
        return result;
    }

	/// <summary>
	/// If taking the lock raises HostProtectionException, the decode runs again without it.
	/// </summary>
	internal static byte[] Decode(long mode, Stream stream)
	{
		byte[] result;
		try
		{
			result = DecodeSynchronized(stream);
		}
		catch (HostProtectionException)
		{
			result = DecodeCore(97L, stream);
		}
		return result;
	}

	/// <summary>
	/// The flag byte is complemented before testing: bit 2 enables DES, and bit 8 enables
	/// inflation. A stored 0xF5 becomes 0xFF0A, so both stages run. At end of stream ReadByte gives
	/// -1, which complements to 0, so no stage runs.
	/// </summary>
	internal static byte[] DecodeCore(long mode, Stream stream)
	{
		Stream s2 = stream;
		MemoryStream memoryStream = null;
		// Skips three header bytes that are never read.
		for (int i = 1; i < 4; i++)
		{
			stream.ReadByte();
		}
		ushort num = (ushort)stream.ReadByte();
		num = (ushort)(~(int)num);
		if ((num & 2) != 0)
		{
			DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
			byte[] iV = new byte[8];
			// The IV and then the key follow the flag byte, eight bytes each.
			stream.Read(iV, 0, 8);
			dESCryptoServiceProvider.IV = iV;
			byte[] key = new byte[8];
			stream.Read(key, 0, 8);
			bool flag = true;
			byte[] array = key;
			foreach (byte b in array)
			{
				if (b != 0)
				{
					flag = false;
					break;
				}
			}
			// When all eight key bytes are zero, the key comes from the executing assembly's
			// public key token instead.
			if (flag)
			{
				key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
			}
			dESCryptoServiceProvider.Key = key;
			if (decryptStream == null)
			{
				if (decryptCapacity == int.MaxValue)
				{
					decryptStream.Capacity = (int)stream.Length;
				}
				else
				{
					decryptStream.Capacity = decryptCapacity;
				}
			}
			decryptStream.Position = 0L;
			ICryptoTransform cryptoTransform = dESCryptoServiceProvider.CreateDecryptor();
			int inputBlockSize = cryptoTransform.InputBlockSize;
			int outputBlockSize = cryptoTransform.OutputBlockSize;
			byte[] array2 = new byte[cryptoTransform.OutputBlockSize];
			byte[] array3 = new byte[cryptoTransform.InputBlockSize];
			int j;
			// Full blocks are transformed only while more than one block remains, so the last
			// block goes through TransformFinalBlock. For example, with 8-byte blocks, position 20
			// and length 44, blocks run at 20 and 28, and the final call takes bytes 36–43.
			for (j = (int)stream.Position; j + inputBlockSize < stream.Length; j += inputBlockSize)
			{
				stream.Read(array3, 0, inputBlockSize);
				int numBytes = cryptoTransform.TransformBlock(array3, 0, inputBlockSize, array2, 0);
				decryptStream.Write(array2, 0, numBytes);
			}
			stream.Read(array3, 0, (int)(stream.Length - j));
			byte[] array4 = cryptoTransform.TransformFinalBlock(array3, 0, (int)(stream.Length - j));
			decryptStream.Write(array4, 0, array4.Length);
			// Inflation reads the decrypted bytes when decryption ran, and the raw input
			// otherwise.
			s2 = decryptStream;
			s2.Position = 0L;
			memoryStream = decryptStream;
		}
		if ((num & 8) != 0)
		{
			if (inflateStream == null)
			{
				if (inflateCapacity == int.MinValue)
				{
					inflateStream.Capacity = (int)s2.Length * 2;
				}
				else
				{
					inflateStream.Capacity = inflateCapacity;
				}
			}
			inflateStream.Position = 0L;
			DeflateStream deflateStream = new DeflateStream(s2, CompressionMode.Decompress);
			int num2 = 1000;
			byte[] array5 = new byte[num2];
			int num3;
			// Reads in 1000-byte chunks and stops at the first short read.
			do
			{
				num3 = deflateStream.Read(array5, 0, num2);
				if (num3 > 0)
				{
					inflateStream.Write(array5, 0, num3);
				}
			}
			while (num3 >= num2);
			// When both stages run, the inflated output is what gets returned.
			memoryStream = inflateStream;
		}
		if (memoryStream != null)
		{
			return memoryStream.ToArray();
		}
		// With neither flag set, the bytes after the header are returned unchanged.
		byte[] array6 = new byte[stream.Length - stream.Position];
		stream.Read(array6, 0, array6.Length);
		return array6;
	}
}
