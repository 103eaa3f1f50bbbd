using System;
using System.Runtime.InteropServices;

namespace JalmeTia
{
    public unsafe class LookupInfo : IDisposable
    {
        private TorlaRel.LookupInfo* mLookupInfoNativePtr;

        private IntPtr hName;
        private IntPtr hType;

        public LookupInfo()
        {
            mLookupInfoNativePtr = (TorlaRel.LookupInfo*)NativeMethods.@new(48);
        }

        private void OnDispose()
        {
            if (hName != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(hName);
                hName = IntPtr.Zero;
            }

            if (hType != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(hType);
                hType = IntPtr.Zero;
            }

            ReleaseUnmanaged();
        }

        public string ObjectName
        {
            set
            {
                // Frees the previous ANSI copy before replacing it, so repeated sets do not leak.
                if (hName != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(hName);
                }

                // The native record's first field holds the name pointer. It stays valid until the
                // next set or disposal.
                hName = Marshal.StringToHGlobalAnsi(value);
                *(void**)mLookupInfoNativePtr = hName.ToPointer();
            }
            get
            {
                // Reads the ANSI string back from native memory rather than from a cached managed
                // value.
                return new string(*(sbyte**)mLookupInfoNativePtr);
            }
        }

        public IntPtr NativePtr
        {
            get
            {
                return new IntPtr(this.mLookupInfoNativePtr);
            }
        }

        // Finalizer, this keeps track of the unmanaged resources and is (should be) called once the GC deletes the object.
        private void ReleaseUnmanaged()
        {
            // 48 bytes is the native size of the lookup record.
            NativeMethods.delete(mLookupInfoNativePtr, 48);
            mLookupInfoNativePtr = null;
        }

        protected virtual void Dispose(bool disposing)
        {
            // The name and type strings and the record are all unmanaged memory, so the disposing
            // path and the finalizer path free them in the same way.
            OnDispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~LookupInfo()
        {
            Dispose(false);
        }
    }
}
