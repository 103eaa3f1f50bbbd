/*
 * Writes and reads single values at a raw native cursor that each call takes by ref and leaves
 * just past what it touched, so a sequence of calls packs values end to end with no padding.
 * Primitives are stored as their bare bytes in the machine's byte order, with no type tag, so the
 * reader must call the Demarshal methods in the same order and with the same types as the writer
 * used the Marshal methods. No call checks bounds: the caller must make sure at least the value's
 * size in bytes is available at pos.
 */
using System;
using System.Text;

namespace JalmeTia
{
/// <summary>
/// Single values: each call writes or reads the value at pos and moves pos on by exactly what Size counts.
/// A string is its uint byte count and its UTF-8 bytes, a wide string its uint count of UTF-16 code units and
/// those units, a blob its uint byte count and its bytes.
/// </summary>
public partial class Marshalling
{
	public unsafe partial class SByteMarshaller
	{
		/// <summary>
		/// The pointer write needs no alignment, so pos may sit at any byte offset left by earlier
		/// values.
		/// </summary>
		public static void Marshal(ref IntPtr pos, sbyte x)
		{
			*(sbyte*)pos = x;
			pos += sizeof(sbyte);
		}
		public static void Demarshal(ref IntPtr pos, out sbyte x)
		{
			x = *(sbyte*)pos;
			pos += sizeof(sbyte);
		}
	}

	public unsafe partial class ByteMarshaller
	{
		public static void Marshal(ref IntPtr pos, byte x)
		{
			*(byte*)pos = x;
			pos += sizeof(byte);
		}
		public static void Demarshal(ref IntPtr pos, out byte x)
		{
			x = *(byte*)pos;
			pos += sizeof(byte);
		}
	}

	public unsafe partial class ShortMarshaller
	{
		public static void Marshal(ref IntPtr pos, short x)
		{
			*(short*)pos = x;
			pos += sizeof(short);
		}
		public static void Demarshal(ref IntPtr pos, out short x)
		{
			x = *(short*)pos;
			pos += sizeof(short);
		}
	}

	public unsafe partial class UShortMarshaller
	{
		public static void Marshal(ref IntPtr pos, ushort x)
		{
			*(ushort*)pos = x;
			pos += sizeof(ushort);
		}
		public static void Demarshal(ref IntPtr pos, out ushort x)
		{
			x = *(ushort*)pos;
			pos += sizeof(ushort);
		}
	}

	public unsafe partial class IntMarshaller
	{
		public static void Marshal(ref IntPtr pos, int x)
		{
			*(int*)pos = x;
			pos += sizeof(int);
		}
		public static void Demarshal(ref IntPtr pos, out int x)
		{
			x = *(int*)pos;
			pos += sizeof(int);
		}
	}

	public unsafe partial class UIntMarshaller
	{
		public static void Marshal(ref IntPtr pos, uint x)
		{
			*(uint*)pos = x;
			pos += sizeof(uint);
		}
		public static void Demarshal(ref IntPtr pos, out uint x)
		{
			x = *(uint*)pos;
			pos += sizeof(uint);
		}
	}

	public unsafe partial class LongMarshaller
	{
		public static void Marshal(ref IntPtr pos, long x)
		{
			*(long*)pos = x;
			pos += sizeof(long);
		}
		public static void Demarshal(ref IntPtr pos, out long x)
		{
			x = *(long*)pos;
			pos += sizeof(long);
		}
	}

	public unsafe partial class ULongMarshaller
	{
		public static void Marshal(ref IntPtr pos, ulong x)
		{
			*(ulong*)pos = x;
			pos += sizeof(ulong);
		}
		public static void Demarshal(ref IntPtr pos, out ulong x)
		{
			x = *(ulong*)pos;
			pos += sizeof(ulong);
		}
	}

	public unsafe partial class BooleanMarshaller
	{
		/// <summary>
		/// A bool takes exactly one byte here, since sizeof(bool) is 1 in C#.
		/// </summary>
		public static void Marshal(ref IntPtr pos, bool x)
		{
			*(bool*)pos = x;
			pos += sizeof(bool);
		}
		public static void Demarshal(ref IntPtr pos, out bool x)
		{
			x = *(bool*)pos;
			pos += sizeof(bool);
		}
	}

	public unsafe partial class DoubleMarshaller
	{
		public static void Marshal(ref IntPtr pos, double x)
		{
			*(double*)pos = x;
			pos += sizeof(double);
		}
		public static void Demarshal(ref IntPtr pos, out double x)
		{
			x = *(double*)pos;
			pos += sizeof(double);
		}
	}

	public partial class StringMarshaller
	{
		public static uint Size(string type)
		{
			// Counts encoded bytes, not characters: "ab" gives 4 + 2 = 6, "é" gives 4 + 2 = 6 as
			// well, and null counts as the empty string, giving 4.
			return (uint)(sizeof(uint) + Encoding.UTF8.GetByteCount(type ?? string.Empty));
		}
		public static void Marshal(ref IntPtr pos, string x)
		{
			// Null is written exactly like the empty string, so it comes back as "" and not as
			// null.
			byte[] bytes = Encoding.UTF8.GetBytes(x ?? string.Empty);
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)bytes.Length);
			Marshalling.ByteMarshaller.Marshal(ref pos, bytes);
		}
		public static void Demarshal(ref IntPtr pos, out string x)
		{
			uint size;
			Marshalling.UIntMarshaller.Demarshal(ref pos, out size);
			// The length prefix read just before decides how many bytes this array holds and so
			// how far pos moves.
			byte[] bytes = new byte[size];
			Marshalling.ByteMarshaller.Demarshal(ref pos, ref bytes);
			x = Encoding.UTF8.GetString(bytes);
		}
	}

	public partial class WStringMarshaller
	{
		public static uint Size(string type)
		{
			// Two bytes per UTF-16 code unit: "ab" gives 4 + 2 * 2 = 8, and a character outside
			// the basic plane counts as two units.
			return (uint)(sizeof(uint) + sizeof(char) * (type ?? string.Empty).Length);
		}
		public static void Marshal(ref IntPtr pos, string x)
		{
			string text = x ?? string.Empty;
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)text.Length);
			foreach (char c in text)
			{
				// Each code unit is written on its own, so surrogate pairs pass through unchanged
				// and are never re-encoded.
				Marshalling.UShortMarshaller.Marshal(ref pos, c);
			}
		}
		public static void Demarshal(ref IntPtr pos, out string x)
		{
			uint size;
			Marshalling.UIntMarshaller.Demarshal(ref pos, out size);
			char[] chars = new char[size];
			for (uint i = 0; i < size; i++)
			{
				ushort c;
				Marshalling.UShortMarshaller.Demarshal(ref pos, out c);
				chars[i] = (char)c;
			}
			x = new string(chars);
		}
	}

	public partial class BlobMarshaller
	{
		public static void Marshal(ref IntPtr pos, Blob x)
		{
			ulong size = x.GetSize();
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)size);
			x.CopyTo(pos, size);
			// CopyTo only copies and leaves pos where it was, so the cursor is moved past the
			// blob's bytes here; without this step the next value would overwrite the blob.
			pos += (int)size;
		}
		public static void Demarshal(ref IntPtr pos, out Blob x)
		{
			uint size;
			Marshalling.UIntMarshaller.Demarshal(ref pos, out size);
			byte[] bytes = new byte[size];
			Marshalling.ByteMarshaller.Demarshal(ref pos, ref bytes);
			// The blob is built from a newly allocated array, so it does not point into the buffer
			// it was read from.
			x = new Blob(bytes);
		}
	}
}
}
