/*
 * Wraps a native licensing API for managed callers. AppLicClr is a lazily created single instance
 * whose checks turn an id into a string with Module1.RpcIdStr, call the native function and report
 * true only for CeRetCode_OK. Feature and Restriction copy native ANSI strings into managed fields
 * when they are constructed, so they stay valid after the native memory is released.
 * LicApplication owns a native buffer set up from an application description and reads its leading
 * GUID as AppId.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DE.Velmerix.Libs.AppLic
{
	/// <summary>
	/// Both disposal paths call methods with empty bodies, so Dispose releases nothing and the
	/// properties stay readable afterwards.
	/// </summary>
	public class Restriction : IDisposable
	{
		private ValueType id;

		private string name;

		private string desc;

		private string value;

		private bool fulfilled;

		/// <summary>
		/// For derived types: id, name, desc and value keep their default null, and fulfilled is
		/// false.
		/// </summary>
		protected Restriction()
		{
			fulfilled = false;
		}

		/// <summary>
		/// Each char pointer is read as a NUL-terminated ANSI string and copied into a new managed
		/// string, so the caller may free the native text once this returns.
		/// </summary>
		public unsafe Restriction(ValueType id, sbyte* name, sbyte* desc, sbyte* value, [MarshalAs(UnmanagedType.U1)] bool fulfilled)
		{
			this.id = id;
			IntPtr value2 = (IntPtr)(void*)name;
			this.name = Marshal.PtrToStringAnsi(value2);
			IntPtr value3 = (IntPtr)(void*)desc;
			this.desc = Marshal.PtrToStringAnsi(value3);
			IntPtr value4 = (IntPtr)(void*)value;
			this.value = Marshal.PtrToStringAnsi(value4);
			this.fulfilled = fulfilled;
		}

		public ValueType Id => id;

		public string Name => name;

		public string Description => desc;

		public string Value => value;

		public bool IsFulfilled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return fulfilled;
			}
		}

		private void hb()
		{
		}

		private void hc()
		{
		}

		/// <summary>
		/// disposing true goes to hb and false goes to hc.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				hb();
				return;
			}
			hc();
		}

		/// <summary>
		/// SuppressFinalize after Dispose(true) keeps a later finalizer pass from also running the
		/// false branch.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

	public class Feature
	{
		private ValueType id;

		private string name;

		private string desc;

		private string value;

		/// <summary>
		/// Copies the strings the same way as Restriction does, and KeepAlive keeps this reachable
		/// until every field is set.
		/// </summary>
		public unsafe Feature(ValueType id, sbyte* name, sbyte* desc, sbyte* value)
		{
			this.id = id;
			IntPtr value2 = (IntPtr)(void*)name;
			this.name = Marshal.PtrToStringAnsi(value2);
			IntPtr value3 = (IntPtr)(void*)desc;
			this.desc = Marshal.PtrToStringAnsi(value3);
			IntPtr value4 = (IntPtr)(void*)value;
			this.value = Marshal.PtrToStringAnsi(value4);
			GC.KeepAlive(this);
		}

		public ValueType Id => id;

		public string Name => name;

		public string Description => desc;

		public string Value => value;
	}

	public class Customer
	{
		private string name;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
	}

	/// <summary>
	/// Owns one native buffer that the constructor allocates and that Dispose(true) frees through
	/// hd, and only code in this assembly can create one.
	/// </summary>
	public class LicApplication : IDisposable
	{
		private unsafe _tApplication* application;

		public unsafe ValueType AppId
		{
			get
			{
				// Reads the first bytes of the native buffer as a _GUID and converts them to a
				// managed id with RpcIdGuid.
				ValueType valueType = Module1.RpcIdGuid(*(_GUID*)application);
				GC.KeepAlive(this);
				return valueType;
			}
		}

		internal unsafe LicApplication(_tApplication* appDesc)
		{
			// Allocates 75128 bytes natively and passes that buffer, the size twice and appDesc to
			// Module1.ex, and the buffer stays with this instance until Dispose.
			void* ptr = Module1.@new(75128uL);
			application = (_tApplication*)ptr;
			Module1.ex(ptr, 75128uL, appDesc, 75128uL);
			GC.KeepAlive(this);
		}

		private unsafe void hd()
		{
			Module1.delete(application);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Only the disposing path frees the buffer, so a call with false leaves it allocated.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				hd();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}

	public class LicMessage
	{
		private string caption;

		private string message;

		public LicMessage(string caption, string message)
		{
			this.caption = caption;
			this.message = message;
		}

		public string Caption
		{
			get
			{
				return caption;
			}
			set
			{
				caption = value;
			}
		}

		public string Message
		{
			get
			{
				return message;
			}
			set
			{
				message = value;
			}
		}
	}

	public class AppLicClr
	{
		protected static AppLicClr m_instance = null;

		/// <summary>
		/// Created on the first read and reused afterwards, and the private constructor makes this
		/// the only way to get an instance.
		/// </summary>
		public static AppLicClr Instance
		{
			get
			{
				if (m_instance == null)
				{
					m_instance = new AppLicClr();
				}
				return m_instance;
			}
		}

		/// <summary>
		/// Any return code other than CeRetCode_OK, errors included, yields false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsLicensed(ValueType appId)
		{
			bool result = false;
			result = (Module1.ReadLicense(Module1.RpcIdStr(appId)) == eRetCode.eRetCode.CeRetCode_OK);
			return result;
		}

		/// <summary>
		/// Maps the feature id through RpcIdStr and the result code exactly as IsLicensed does.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsFeatureLicensed(ValueType featureId)
		{
			bool result = false;
			result = (Module1.IsFeatureLicensed(Module1.RpcIdStr(featureId)) == eRetCode.eRetCode.CeRetCode_OK);
			return result;
		}

		/// <summary>
		/// The licensed features, copied out of the native feature list, which is freed afterwards;
		/// empty, never null, when nothing is licensed.
		/// </summary>
		public unsafe IList<Feature> Features
		{
			get
			{
				List<Feature> features = new List<Feature>();
				_tFeature* list = null;
				ulong count = 0uL;
				// list and count start as null and 0, so a failed call or a null list leaves the
				// result empty, and each entry is copied into a Feature that no longer depends on
				// list.
				if (Module1.GetLicenseFeatures(&list, &count) == eRetCode.eRetCode.CeRetCode_OK && list != null)
				{
					for (ulong i = 0uL; i < count; i++)
					{
						features.Add(new Feature(Module1.RpcIdGuid(list[i].id), list[i].name, list[i].desc, list[i].value));
					}
				}
				// Runs on every path, success or failure, and gets the address of list so the
				// native side can release whatever it handed out.
				Module1.AppLicFreeData((void**)&list);
				return features;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Cleanup()
		{
			// Like the other checks, this is true only for CeRetCode_OK.
			bool flag = Module1.Cleanup() == eRetCode.eRetCode.CeRetCode_OK;
			GC.KeepAlive(this);
			return flag;
		}

		private AppLicClr()
		{
		}
	}
}
