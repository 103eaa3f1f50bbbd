using System;
using System.Runtime.InteropServices;

// Native types of the licence library and the C++ runtime's start-up glue that the module uses.

namespace eRetCode
{
	internal enum eRetCode
	{
		CeRetCode_OK = 0,
		CeRetCode_NoLicense = 1
	}
}

[StructLayout(LayoutKind.Sequential)]
internal struct _GUID
{
	internal uint Data1;
	internal ushort Data2;
	internal ushort Data3;
	internal unsafe fixed byte Data4[8];
}

/// <summary>
/// The application description starts with the application's id; the whole record is 75128 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 75128)]
internal struct _tApplication
{
	internal _GUID id;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _tFeature
{
	internal _GUID id;
	internal sbyte* name;
	internal sbyte* desc;
	internal sbyte* value;
}

internal struct _tRestriction
{
}

internal struct _EXCEPTION_POINTERS
{
}

internal enum __scrt_native_startup_state
{
	__scrt_native_startup_state___uninitialized,
	__scrt_native_startup_state___initializing,
	__scrt_native_startup_state___initialized
}

internal enum Progress
{
	NotStarted,
	Started,
	Finished
}

internal struct LanguageSupport
{
	private long handle;
}

internal struct v
{
	private long handle;
}

internal class ThisModule
{
}

internal partial class Module1
{
	internal static bool bj;
	internal static bool bl;
	internal static bool bo;
	internal static bool br;
	internal static int bm;
	internal static unsafe delegate*<void>* dm;
	internal static unsafe delegate*<void>* dr;
	internal static ulong dn;
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;
	private static object lockObject;

	internal static bool ff() => false;

	internal static bool fg() => false;

	internal static void fj()
	{
	}

	internal static unsafe void fx(LanguageSupport* t)
	{
	}

	internal static void ga()
	{
	}

	internal static object gn() => lockObject;

	internal static void gm(object value) => lockObject = value;

	internal static void go() => lockObject = null;

	internal static void _app_exit_callback()
	{
	}

	internal static void _exit_callback()
	{
	}

	/// <summary>
	/// A boxed <see cref="Guid"/> as the native _GUID (same 16-byte layout).
	/// </summary>
	internal static unsafe _GUID RpcIdStr(ValueType id)
	{
		Guid guid = (Guid)id;
		return *(_GUID*)&guid;
	}

	internal static unsafe ValueType RpcIdGuid(_GUID id)
	{
		return *(Guid*)&id;
	}

	/// <summary>
	/// memcpy_s: copies count bytes when they fit into the destination, else copies nothing.
	/// </summary>
	internal static unsafe int ex(void* dst, ulong dstSize, void* src, ulong count)
	{
		if (count > dstSize || dst == null || src == null)
		{
			return 22;
		}
		Buffer.MemoryCopy(src, dst, dstSize, count);
		return 0;
	}
}
