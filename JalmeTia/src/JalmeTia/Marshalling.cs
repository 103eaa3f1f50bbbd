/*
 * Computes byte counts for a flat binary layout of primitive values, strings, blobs and their
 * collections, and writes and reads that layout through a raw pointer. Each nested marshaller
 * pairs Size overloads, which a caller can use to size the buffer, with Marshal and Demarshal
 * overloads. The position is passed as ref IntPtr, so each element-level call can move it forward
 * and the next value lands right after the previous one. A List is written as a uint count
 * followed by its elements, and an array is written as its elements alone, so the reader must
 * already know the array's length. Demarshal must walk the same overloads in the same order as
 * Marshal, because nothing in the stream marks where one value ends.
 */
namespace JalmeTia
{
	using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

public partial class Marshalling : IDisposable
{

#region MarshallerType

	public partial class SByteMarshaller
	{
		/// <summary>
		/// Sums the bytes taken by lists written back to back by the array-of-lists Marshal. Each
		/// list costs one byte per element plus its 4-byte uint count, so lists of 2 and 0 elements
		/// give (2+4)+(0+4)=10. An empty array gives 0.
		/// </summary>
		public static uint Size(List<sbyte>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				List<sbyte> _list = type[_i];
				_result = (uint)(_result + (sizeof(sbyte)*_list.Count + sizeof(uint)));
			}
			return _result;
		}
		/// <summary>
		/// A plain array carries no count prefix, so its size is just its length. The reader
		/// supplies the length through the array it passes to Demarshal.
		/// </summary>
		public static uint Size(sbyte[] type)
		{
			return (uint)(sizeof(sbyte)*type.Length);
		}
		/// <summary>
		/// One byte per element plus 4 for the count that Marshal writes first. A 3-element list
		/// takes 7 bytes, and an empty list still takes 4.
		/// </summary>
		public static uint Size(List<sbyte> type)
		{
			return (uint)(sizeof(sbyte)*type.Count + sizeof(uint));
		}
		public static uint Size()
		{
			return sizeof(sbyte);
		}
		/// <summary>
		/// Writes each list in order, each with its own count, which matches
		/// Size(List&lt;sbyte&gt;[]). The array's own length is not written, so the reader must be
		/// handed an array of the same length.
		/// </summary>
		public static void Marshal(ref IntPtr pos, List<sbyte>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.SByteMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		/// <summary>
		/// Writes the elements only. The loop relies on each single-value call advancing pos, so
		/// that values sit one after another instead of overwriting the same spot.
		/// </summary>
		public static void Marshal(ref IntPtr pos, sbyte[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.SByteMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, List<sbyte> x)
		{
			// The count goes first so that Demarshal(out List<sbyte>) can learn how many elements
			// follow. It is written as uint to match the reader.
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.SByteMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		/// <summary>
		/// The Length of the existing array decides how many lists are read, so the caller must
		/// allocate it with the length used when writing. Each slot is replaced by a newly read
		/// list.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref List<sbyte>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.SByteMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		/// <summary>
		/// Fills the caller's array in place, taking the element count from its Length. The stream
		/// holds no length to check this against.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref sbyte[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.SByteMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, out List<sbyte> x)
		{
			uint __size;
			// Reads the count written by Marshal(List<sbyte>) before any element. The list is
			// created with that count as its capacity, so adding the elements does not grow it
			// again.
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<sbyte>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				sbyte _ele;
				Marshalling.SByteMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}

	public partial class ByteMarshaller
	{
		/// <summary>
		/// Uses the same layout rule as the other list arrays, with 1-byte elements. A single list
		/// of 5 bytes costs 5+4=9.
		/// </summary>
		public static uint Size(List<byte>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				List<byte> _list = type[_i];
				_result = (uint)(_result + (sizeof(byte)*_list.Count + sizeof(uint)));
			}
			return _result;
		}
		public static uint Size(byte[] type)
		{
			// For byte arrays the size equals Length, since no count is written.
			return (uint)(sizeof(byte)*type.Length);
		}
		public static uint Size(List<byte> type)
		{
			// For example, 10 bytes in a list take 14: the 4-byte uint count plus one byte each.
			return (uint)(sizeof(byte)*type.Count + sizeof(uint));
		}
		public static uint Size()
		{
			return sizeof(byte);
		}
		/// <summary>
		/// Each list is emitted with its own count prefix. The reader gets the number of lists only
		/// from the array it passes in.
		/// </summary>
		public static void Marshal(ref IntPtr pos, List<byte>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.ByteMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, byte[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.ByteMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, List<byte> x)
		{
			// Count first, then the bytes, which is the order Demarshal(out List<byte>) expects.
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.ByteMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		/// <summary>
		/// The number of lists read is fixed by x.Length, not by the stream.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref List<byte>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.ByteMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref byte[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.ByteMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, out List<byte> x)
		{
			uint __size;
			// The count read here bounds the loop below. A list written empty yields an empty
			// list, with only the 4 count bytes consumed.
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<byte>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				byte _ele;
				Marshalling.ByteMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}

	public partial class ShortMarshaller
	{
		/// <summary>
		/// Elements are 2 bytes each, plus 4 for each list's count. Lists of 3 and 1 shorts give
		/// (6+4)+(2+4)=16.
		/// </summary>
		public static uint Size(List<short>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				List<short> _list = type[_i];
				_result = (uint)(_result + (sizeof(short)*_list.Count + sizeof(uint)));
			}
			return _result;
		}
		public static uint Size(short[] type)
		{
			// Two bytes per element with no prefix, so 5 shorts take 10 bytes.
			return (uint)(sizeof(short)*type.Length);
		}
		public static uint Size(List<short> type)
		{
			// Four shorts take 2*4+4=12 bytes. The count prefix stays 4 bytes even though the
			// elements are 2.
			return (uint)(sizeof(short)*type.Count + sizeof(uint));
		}
		public static uint Size()
		{
			return sizeof(short);
		}
		public static void Marshal(ref IntPtr pos, List<short>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.ShortMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, short[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.ShortMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		/// <summary>
		/// The count is a uint regardless of element width, so Size(List&lt;short&gt;) adds
		/// sizeof(uint) rather than sizeof(short).
		/// </summary>
		public static void Marshal(ref IntPtr pos, List<short> x)
		{
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.ShortMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref List<short>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.ShortMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		/// <summary>
		/// Reads exactly x.Length shorts into the existing array, advancing pos by way of the
		/// element overload.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref short[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.ShortMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, out List<short> x)
		{
			uint __size;
			// The uint count must be consumed before the elements, or the first 4 bytes would be
			// read as element data.
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<short>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				short _ele;
				Marshalling.ShortMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}

	public partial class UShortMarshaller
	{
		/// <summary>
		/// Same arithmetic as the short lists, since ushort is also 2 bytes. A list of 4 ushort
		/// values costs 8+4=12.
		/// </summary>
		public static uint Size(List<ushort>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				List<ushort> _list = type[_i];
				_result = (uint)(_result + (sizeof(ushort)*_list.Count + sizeof(uint)));
			}
			return _result;
		}
		public static uint Size(ushort[] type)
		{
			return (uint)(sizeof(ushort)*type.Length);
		}
		public static uint Size(List<ushort> type)
		{
			// An empty list costs 4 bytes, which is the count alone.
			return (uint)(sizeof(ushort)*type.Count + sizeof(uint));
		}
		public static uint Size()
		{
			return sizeof(ushort);
		}
		public static void Marshal(ref IntPtr pos, List<ushort>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.UShortMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, ushort[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.UShortMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, List<ushort> x)
		{
			// The count is written before the elements, matching Demarshal(out List<ushort>).
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.UShortMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		/// <summary>
		/// Each array slot receives a new list read with its own count. The array must already have
		/// the length used when writing.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref List<ushort>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.UShortMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref ushort[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.UShortMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, out List<ushort> x)
		{
			uint __size;
			// The count read here becomes both the list capacity and the loop bound.
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<ushort>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				ushort _ele;
				Marshalling.UShortMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}

	public partial class IntMarshaller
	{
		/// <summary>
		/// Each int takes 4 bytes and each list adds a 4-byte count. A single list of 3 ints costs
		/// 12+4=16.
		/// </summary>
		public static uint Size(List<int>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				List<int> _list = type[_i];
				_result = (uint)(_result + (sizeof(int)*_list.Count + sizeof(uint)));
			}
			return _result;
		}
		public static uint Size(int[] type)
		{
			// Four bytes per int with no prefix. An empty array gives 0.
			return (uint)(sizeof(int)*type.Length);
		}
		public static uint Size(List<int> type)
		{
			return (uint)(sizeof(int)*type.Count + sizeof(uint));
		}
		public static uint Size()
		{
			return sizeof(int);
		}
		public static void Marshal(ref IntPtr pos, List<int>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.IntMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, int[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.IntMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, List<int> x)
		{
			// The count and the elements here are both 4 bytes wide, but the count is written
			// through the uint overload.
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.IntMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref List<int>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.IntMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		/// <summary>
		/// Element count comes from x.Length, so a shorter or longer array would read a different
		/// number of bytes than were written.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref int[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.IntMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, out List<int> x)
		{
			uint __size;
			// Reads the count first, then exactly that many ints.
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<int>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				int _ele;
				Marshalling.IntMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}

	public partial class UIntMarshaller
	{
		public static uint Size(List<uint>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				List<uint> _list = type[_i];
				// Count and elements are both 4 bytes, so a list of n values costs 4*(n+1). Lists
				// of 2 and 0 values give 12+4=16.
				_result = (uint)(_result + (sizeof(uint)*_list.Count + sizeof(uint)));
			}
			return _result;
		}
		public static uint Size(uint[] type)
		{
			return (uint)(sizeof(uint)*type.Length);
		}
		public static uint Size(List<uint> type)
		{
			// For example, 3 values take 4*3+4=16 bytes.
			return (uint)(sizeof(uint)*type.Count + sizeof(uint));
		}
		public static uint Size()
		{
			return sizeof(uint);
		}
		public static void Marshal(ref IntPtr pos, List<uint>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.UIntMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, uint[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.UIntMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, List<uint> x)
		{
			// The count is written through the same UIntMarshaller overload that writes the
			// elements.
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.UIntMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref List<uint>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.UIntMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		/// <summary>
		/// Reads x.Length uint values in place.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref uint[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.UIntMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, out List<uint> x)
		{
			uint __size;
			// The count and the elements share this overload. Only their position in the stream
			// tells them apart.
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<uint>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				uint _ele;
				Marshalling.UIntMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}

	public partial class LongMarshaller
	{
		public static uint Size(List<long>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				List<long> _list = type[_i];
				// Longs are 8 bytes each, plus 4 per list for the count. A list of 2 longs costs
				// 16+4=20.
				_result = (uint)(_result + (sizeof(long)*_list.Count + sizeof(uint)));
			}
			return _result;
		}
		public static uint Size(long[] type)
		{
			// Eight bytes per element, so 3 longs take 24.
			return (uint)(sizeof(long)*type.Length);
		}
		public static uint Size(List<long> type)
		{
			return (uint)(sizeof(long)*type.Count + sizeof(uint));
		}
		public static uint Size()
		{
			return sizeof(long);
		}
		public static void Marshal(ref IntPtr pos, List<long>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.LongMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, long[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.LongMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, List<long> x)
		{
			// The 4-byte count precedes 8-byte elements, so elements after the count start 4 bytes
			// in, not 8.
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.LongMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref List<long>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.LongMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		/// <summary>
		/// Fills x in place with x.Length longs.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref long[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.LongMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, out List<long> x)
		{
			uint __size;
			// The count comes first and bounds the read loop.
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<long>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				long _ele;
				Marshalling.LongMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}

	public partial class ULongMarshaller
	{
		public static uint Size(List<ulong>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				List<ulong> _list = type[_i];
				// Same widths as long: 8 bytes per value plus a 4-byte count per list. An empty
				// list still adds 4.
				_result = (uint)(_result + (sizeof(ulong)*_list.Count + sizeof(uint)));
			}
			return _result;
		}
		public static uint Size(ulong[] type)
		{
			return (uint)(sizeof(ulong)*type.Length);
		}
		public static uint Size(List<ulong> type)
		{
			// Two ulong values take 16+4=20 bytes.
			return (uint)(sizeof(ulong)*type.Count + sizeof(uint));
		}
		public static uint Size()
		{
			return sizeof(ulong);
		}
		public static void Marshal(ref IntPtr pos, List<ulong>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.ULongMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, ulong[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.ULongMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, List<ulong> x)
		{
			// Count first, then each 8-byte value.
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.ULongMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref List<ulong>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.ULongMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref ulong[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.ULongMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		/// <summary>
		/// Builds a new list sized by the count read from the stream.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, out List<ulong> x)
		{
			uint __size;
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<ulong>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				ulong _ele;
				Marshalling.ULongMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}

	public partial class BooleanMarshaller
	{
		public static uint Size(List<bool>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				List<bool> _list = type[_i];
				// In C# sizeof(bool) is 1, so each flag costs one byte plus 4 per list for the
				// count. Lists of 3 and 2 flags give (3+4)+(2+4)=13.
				_result = (uint)(_result + (sizeof(bool)*_list.Count + sizeof(uint)));
			}
			return _result;
		}
		public static uint Size(bool[] type)
		{
			// One byte per flag with no prefix.
			return (uint)(sizeof(bool)*type.Length);
		}
		public static uint Size(List<bool> type)
		{
			return (uint)(sizeof(bool)*type.Count + sizeof(uint));
		}
		public static uint Size()
		{
			return sizeof(bool);
		}
		public static void Marshal(ref IntPtr pos, List<bool>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.BooleanMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, bool[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.BooleanMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, List<bool> x)
		{
			// The count is written as a uint even for lists of flags.
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.BooleanMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref List<bool>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.BooleanMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		/// <summary>
		/// Reads x.Length flags into the existing array.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref bool[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.BooleanMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, out List<bool> x)
		{
			uint __size;
			// Reads the count, then that many one-byte flags.
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<bool>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				bool _ele;
				Marshalling.BooleanMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}

	public partial class DoubleMarshaller
	{
		public static uint Size(List<double>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				List<double> _list = type[_i];
				// Doubles are 8 bytes each, plus a 4-byte count per list. A list of 3 doubles
				// costs 24+4=28.
				_result = (uint)(_result + (sizeof(double)*_list.Count + sizeof(uint)));
			}
			return _result;
		}
		public static uint Size(double[] type)
		{
			// Eight bytes per element with no prefix.
			return (uint)(sizeof(double)*type.Length);
		}
		public static uint Size(List<double> type)
		{
			return (uint)(sizeof(double)*type.Count + sizeof(uint));
		}
		public static uint Size()
		{
			return sizeof(double);
		}
		public static void Marshal(ref IntPtr pos, List<double>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.DoubleMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, double[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.DoubleMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, List<double> x)
		{
			// Count first, then each double in list order.
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.DoubleMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref List<double>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.DoubleMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		/// <summary>
		/// Fills x in place; x.Length decides how many doubles are read.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref double[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.DoubleMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, out List<double> x)
		{
			uint __size;
			// The count read here is the number of doubles that follow.
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<double>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				double _ele;
				Marshalling.DoubleMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}

	public partial class StringMarshaller
	{
		/// <summary>
		/// String sizes depend on their contents, so each list's size comes from
		/// Size(List&lt;string&gt;) rather than from a fixed width times a count.
		/// </summary>
		public static uint Size(List<string>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				_result = _result + Marshalling.StringMarshaller.Size(type[_i]);
			}
			return _result;
		}
		/// <summary>
		/// No count prefix for arrays. The total is the sum of each string's own Size.
		/// </summary>
		public static uint Size(string[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				_result = _result + Marshalling.StringMarshaller.Size(type[_i]);
			}
			return _result;
		}
		public static uint Size(List<string> type)
		{
			int _i;
			// Starts at 4 for the list's count, then adds each string's Size. An empty list
			// therefore costs 4.
			uint _result = sizeof(uint);
			for(_i = 0; _i < type.Count; _i = _i + 1)
			{
				_result = _result + Marshalling.StringMarshaller.Size(type[_i]);
			}
			return _result;
		}
		public static void Marshal(ref IntPtr pos, List<string>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.StringMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, string[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.StringMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		/// <summary>
		/// Writes the count, then each string through the single-string overload, in list order.
		/// </summary>
		public static void Marshal(ref IntPtr pos, List<string> x)
		{
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.StringMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref List<string>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.StringMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		/// <summary>
		/// Reads x.Length strings into the array, each through the single-string Demarshal.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref string[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.StringMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, out List<string> x)
		{
			uint __size;
			string _ele = null;
			// Reads the count, then that many strings. Each element is whatever the single-string
			// Demarshal assigns.
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<string>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				_ele = null;
				Marshalling.StringMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}

	public partial class WStringMarshaller
	{
		/// <summary>
		/// Same form as StringMarshaller, but every string is sized through WStringMarshaller. A
		/// string list written through one of these two marshallers must be sized and read back
		/// through the same one.
		/// </summary>
		public static uint Size(List<string>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				_result = _result + Marshalling.WStringMarshaller.Size(type[_i]);
			}
			return _result;
		}
		public static uint Size(string[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				_result = _result + Marshalling.WStringMarshaller.Size(type[_i]);
			}
			return _result;
		}
		public static uint Size(List<string> type)
		{
			int _i;
			// Starts at 4 for the count, then adds each string's WStringMarshaller size.
			uint _result = sizeof(uint);
			for(_i = 0; _i < type.Count; _i = _i + 1)
			{
				_result = _result + Marshalling.WStringMarshaller.Size(type[_i]);
			}
			return _result;
		}
		public static void Marshal(ref IntPtr pos, List<string>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.WStringMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, string[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.WStringMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, List<string> x)
		{
			// Count first, then each string through the WStringMarshaller element overload.
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.WStringMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref List<string>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.WStringMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		/// <summary>
		/// The number of strings read comes from x.Length.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref string[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.WStringMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, out List<string> x)
		{
			uint __size;
			string _ele = null;
			// Reads the count, then each string through WStringMarshaller, the same order Marshal
			// used.
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<string>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				_ele = null;
				Marshalling.WStringMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}

	public partial class BlobMarshaller
	{
		/// <summary>
		/// Sums the per-list sizes, each of which already includes its own 4-byte count.
		/// </summary>
		public static uint Size(List<Blob>[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				_result = _result + Marshalling.BlobMarshaller.Size(type[_i]);
			}
			return _result;
		}
		/// <summary>
		/// Each blob costs its GetSize() plus 4 bytes. Blobs of 10 and 6 give 14+10=24, and the
		/// array itself adds no prefix.
		/// </summary>
		public static uint Size(Blob[] type)
		{
			int _i;
			uint _result = 0;
			for(_i = 0; _i < type.Length; _i = _i + 1)
			{
				Blob _blob = type[_i];
				_result = (uint)(_result + (_blob.GetSize() + sizeof(uint)));
			}
			return _result;
		}
		/// <summary>
		/// Starts at 4 for the list's count. For two blobs of GetSize() 10 and 6 the total is
		/// 4+14+10=28.
		/// </summary>
		public static uint Size(List<Blob> type)
		{
			int _i;
			uint _result = sizeof(uint);
			for(_i = 0; _i < type.Count; _i = _i + 1)
			{
				Blob _blob = type[_i];
				_result = (uint)(_result + (_blob.GetSize() + sizeof(uint)));
			}
			return _result;
		}
		/// <summary>
		/// A single blob costs GetSize()+4, so a blob of 10 takes 14. Calls to GetSize() here need
		/// a non-null blob.
		/// </summary>
		public static uint Size(Blob type)
		{
			return (uint)(type.GetSize() + sizeof(uint));
		}
		public static void Marshal(ref IntPtr pos, List<Blob>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.BlobMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, Blob[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.BlobMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Marshal(ref IntPtr pos, List<Blob> x)
		{
			// Writes the count, then each blob in list order.
			Marshalling.UIntMarshaller.Marshal(ref pos, (uint)x.Count);
			int __i_x;
			for(__i_x = 0; __i_x < x.Count; __i_x = __i_x + 1)
			{
				Marshalling.BlobMarshaller.Marshal(ref pos, x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, ref List<Blob>[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.BlobMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		/// <summary>
		/// Reads x.Length blobs into the existing array.
		/// </summary>
		public static void Demarshal(ref IntPtr pos, ref Blob[] x)
		{
			int __i_x;
			for(__i_x = 0; __i_x < x.Length; __i_x = __i_x + 1)
			{
				Marshalling.BlobMarshaller.Demarshal(ref pos, out x[__i_x]);
			}
		}
		public static void Demarshal(ref IntPtr pos, out List<Blob> x)
		{
			uint __size;
			Blob _ele = null;
			// Reads the count, then that many blobs through the single-blob Demarshal.
			Marshalling.UIntMarshaller.Demarshal(ref pos, out __size);
			x = new  List<Blob>((int)__size);
			uint __i;
			for(__i = 0; __i < __size; __i = __i + 1)
			{
				_ele = null;
				Marshalling.BlobMarshaller.Demarshal(ref pos, out _ele);
				x.Add(_ele);
			}
		}
	}


#endregion 


#region Special Types

	/// <summary>
	/// Reports a fixed size that does not depend on any value; callers get the same number on every
	/// call.
	/// </summary>
	public class MsgCallRequestMarshaller
	{
		public static uint Size()
		{
			return 32u;
		}
		
	}

	/// <summary>
	/// Like the request marshaller, it returns a constant size with no per-value computation.
	/// </summary>
	public class MsgCallResponseMarshaller
	{
		public static uint Size()
		{
			return 12u;
		}
		
	}

#endregion 

	/// <summary>
	/// Performs no cleanup in this class; derived classes can override it to release resources. The
	/// attribute lets the method catch corrupted-state exceptions on runtimes that honour it, and
	/// U1 marshals the flag as one byte in interop calls.
	/// </summary>
	[ HandleProcessCorruptedStateExceptions ]
	protected virtual void Dispose( [ MarshalAs( UnmanagedType . U1 ) ] bool disposing )
	{
	}

	public void Dispose( )
	{
		// Passes true to mark an explicit Dispose call rather than finalization.
		Dispose( true ) ;
		// Runs after Dispose(true) so that any finalizer in a derived class is skipped once the
		// object has been disposed.
		GC . SuppressFinalize ( this ) ;
	}

	/// <summary>
	/// An explicit static constructor, even an empty one, removes the beforefieldinit flag. Static
	/// field initializers of this class then run on first access to the type, not at an earlier
	/// point chosen by the runtime.
	/// </summary>
	static Marshalling()
	{
	}

}
}
