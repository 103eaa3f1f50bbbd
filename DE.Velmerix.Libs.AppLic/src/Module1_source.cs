/*
 * Supports loading and unloading of a module that mixes native and managed code: it declares
 * native entry points, keeps start-up progress in static fields and turns load failures into
 * ModuleLoadException. A LanguageSupport value holds a GCHandle in its first 8 bytes, and that
 * handle's target is the message for the current load stage. gj creates the handle, gh sets the
 * message before each stage, gg reads it when a stage throws, and gi frees it. gq and gr count
 * references to a shared lock object, and the at-exit function lists are allocated from the
 * HGlobal heap.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

using b;

internal partial class Module1
{
	/// <summary>
	/// gb sets this to 1 with Interlocked.Exchange, so its unload work runs at most once until fl
	/// resets it.
	/// </summary>
	[FixedAddressValueType]
	internal static int be;

	/// <summary>
	/// bg, bi, bq and bs are reset to Progress.NotStarted by fo, fq, fn and fp respectively.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress bg;

	[FixedAddressValueType]
	internal static Progress bi;

	/// <summary>
	/// gb does nothing while this is 0, and fk resets it to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int bn;

	[FixedAddressValueType]
	internal static bool bp;

	[FixedAddressValueType]
	internal static Progress bq;

	[FixedAddressValueType]
	internal static Progress bs;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw handle value read by gk, where null means no handle, and gl clears it before calling gm.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* dp;

	/// <summary>
	/// Count of gq calls not yet matched by gr, and gr calls go when it reaches 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int dq;

	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Encoded start of the app-domain at-exit list; after allocation the end equals the start and
	/// the size is 32 entries.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe eRetCode.eRetCode GetLicenseMessage(sbyte** p0, sbyte** p1, ushort p2);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe eRetCode.eRetCode ImportLicenseFile(_GUID p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe eRetCode.eRetCode GetApplicationDescription(_tApplication* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe eRetCode.eRetCode GetCustomerName(sbyte** p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe eRetCode.eRetCode GetLicenseRestrictions(_tRestriction** p0, ulong* p1);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "MultiByteToWideChar")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* ha(ulong p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);

	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_errno")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int* _errno();

	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_invalid_parameter_noinfo")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(ulong p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Sleep")]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "abort")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport("VCRUNTIME140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter")]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// Always throws, carrying both the exception that stopped the load and the one raised while
	/// undoing it.
	/// </summary>
	internal static void ey(System.Exception innerException, System.Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Both overloads always throw ModuleLoadException with the given message, and the second keeps
	/// innerException.
	/// </summary>
	internal static void ez(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ez(string errorMessage, System.Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	internal static void fa(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Reason values 0 and 1 give false, and every other value gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		uint num = __scrt_native_dllmain_reason;
		switch (num)
		{
		case 1u:
		case 0u:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Ignores cookie and returns 0, and the KeepAlive call does not affect the result.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe int fe(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when ff() holds and bl is false, or when fg() holds, br is false and the native
	/// start-up state is still uninitialized.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool fh()
	{
		bool result;
		if ((ff() && !bl) || (fg() && !br && __scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_native_startup_state___uninitialized))
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool fi()
	{
		return bj;
	}

	internal static void fk()
	{
		bn = 0;
	}

	internal static void fl()
	{
		be = 0;
	}

	internal static void fm()
	{
		bp = false;
	}

	internal static void fn()
	{
		bq = Progress.NotStarted;
	}

	internal static void fo()
	{
		bg = Progress.NotStarted;
	}

	internal static void fp()
	{
		bs = Progress.NotStarted;
	}

	internal static void fq()
	{
		bi = Progress.NotStarted;
	}

	/// <summary>
	/// Stores this stage's failure text in t before calling fj, so if fj throws, gf's catch reports
	/// this text through gg.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void fs(LanguageSupport* t)
	{
		gh((v*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		fj();
	}

	/// <summary>
	/// Records its stage text, then registers gb with ModuleUninitializer.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void fw(LanguageSupport* t)
	{
		gh((v*)t, "The C++ module failed to load during registration for the unload events.\n");
		EventHandler handler = gb;
		fa(handler);
	}

	[SecurityCritical]
	internal static void fy()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// If bo is set it also calls _cexit, resets the native start-up state and clears bo, while br
	/// is cleared and 0 returned in every case.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int fz(void* cookie)
	{
		_exit_callback();
		bl = false;
		if (bo)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_native_startup_state___uninitialized;
			bo = false;
		}
		br = false;
		return 0;
	}

	/// <summary>
	/// Exchange returns the earlier value of be, so a first call sees 0 and proceeds and a second
	/// sees 1 and returns. It decrements bm, runs fy, and calls ga if bm reached 0.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	[SecurityCritical]
	internal static void gb(object A_0, EventArgs A_1)
	{
		if (bn != 0 && Interlocked.Exchange(ref be, 1) == 0)
		{
			bool flag = Interlocked.Decrement(ref bm) == 0;
			fy();
			if (flag)
			{
				ga();
			}
		}
	}

	/// <summary>
	/// Undoes gf's bm increment with the same exit steps as gb, and anything thrown there goes
	/// through ey together with innerException so the original failure is kept.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void gc(LanguageSupport* t, System.Exception innerException)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref bm) == 0;
			fy();
			if (flag)
			{
				ga();
			}
		}
		catch (System.Exception ex)
		{
			ey(innerException, ex);
		}
		catch
		{
			ey(innerException, null);
		}
	}

	/// <summary>
	/// Allocates the message slot in t through gj and returns t.
	/// </summary>
	[SecurityCritical]
	internal static unsafe LanguageSupport* gd(LanguageSupport* t)
	{
		gj((v*)t);
		return t;
	}

	/// <summary>
	/// Frees the slot through gi, so t must have passed through gd first.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void ge(LanguageSupport* t)
	{
		gi((v*)t);
	}

	/// <summary>
	/// Incrementing bm in the finally of an empty try inside a constrained region keeps the
	/// increment and the setting of flag together even under an asynchronous abort. If fx throws,
	/// ez rethrows with the latest stage text from gg.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void gf(LanguageSupport* t)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			gh((v*)t, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref bm);
				flag = true;
			}
			fx(t);
		}
		catch (System.Exception ex)
		{
			// flag is false only if gh threw before the increment, so there is nothing for gc to
			// undo.
			if (flag)
			{
				gc(t, ex);
			}
			ez(gg((v*)t), ex);
		}
		catch
		{
			// Handles throws that are not System.Exception, reporting them with a null inner
			// exception.
			if (flag)
			{
				gc(t, null);
			}
			ez(gg((v*)t), (System.Exception)null);
		}
	}

	/// <summary>
	/// Reads the first 8 bytes of t as a GCHandle and returns its target as a string, so gj must
	/// already have run on t.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe string gg(v* t)
	{
		IntPtr value = new IntPtr(*(long*)t);
		GCHandle gCHandle = (GCHandle)value;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Replaces the target of the existing handle with value, leaving the handle itself unchanged.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe v* gh(v* t, string value)
	{
		IntPtr value2 = new IntPtr(*(long*)t);
		GCHandle gCHandle = (GCHandle)value2;
		gCHandle.Target = value;
		return t;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot so the freed handle value is not kept.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void gi(v* t)
	{
		IntPtr value = new IntPtr(*(long*)t);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(long*)t = 0L;
	}

	/// <summary>
	/// Allocates a handle with a null target and stores its value in the first 8 bytes of t.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe v* gj(v* t)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)t = value.ToInt64();
		return t;
	}

	/// <summary>
	/// Returns the handle in dp boxed as a GCHandle, or null when dp is null.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ValueType gk()
	{
		if (dp != null)
		{
			IntPtr value = new IntPtr(dp);
			return (ValueType)GCHandle.FromIntPtr(value);
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void gl(object value)
	{
		dp = null;
		gm(value);
	}

	/// <summary>
	/// The int and byte steps only turn the null test on gn() into a bool.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gp()
	{
		int result;
		if (gn() == null)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// When gp is false it creates a fresh object through gl and resets dq, and every call then
	/// adds 1, so two calls leave dq at 2.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void gq()
	{
		if (!gp())
		{
			gl(new object());
			dq = 0;
		}
		dq++;
	}

	/// <summary>
	/// Pairs with gq: from 2, one call leaves 1 and the next leaves 0 and calls go.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void gr()
	{
		dq--;
		if (dq == 0)
		{
			go();
		}
	}

	/// <summary>
	/// gs and gt enter and leave the monitor of the same gn() object, and Monitor.Exit must run on
	/// the thread that entered.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void gs()
	{
		Monitor.Enter(gn());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void gt()
	{
		Monitor.Exit(gn());
	}

	/// <summary>
	/// Enters the lock only when gp is true and reports whether it did, so the caller knows whether
	/// to leave it through gv.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gu()
	{
		bool result = false;
		if (gp())
		{
			gs();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gv()
	{
		bool result = false;
		if (gp())
		{
			gt();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Takes a reference through gq and reports whether the lock object exists, and gx gives that
	/// reference back.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gw()
	{
		gq();
		return gp();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void gx()
	{
		gr();
	}

	/// <summary>
	/// 256 bytes over dn = 32 gives 8 bytes per function pointer slot, and dm and dr both start at
	/// the encoded pointer, so the list is empty. Returns 0 with nothing allocated when gw fails.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (gw() == flag)
		{
			IntPtr hGlobal = Marshal.AllocHGlobal(256);
			dm = (delegate*<void>*)EncodePointer(hGlobal.ToPointer());
			dr = dm;
			dn = 32uL;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Allocates the same way for the app-domain list, but returns 1 even when gw fails and nothing
	/// was allocated.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		bool flag = true;
		if (gw() == flag)
		{
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle gy()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the numeric value of methodToken as a method token, resolves it in this module
	/// through gy and returns that method's entry point.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> gz(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = gy();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
