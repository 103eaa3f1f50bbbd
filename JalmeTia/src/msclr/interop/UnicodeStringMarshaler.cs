using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    // The interface of our simple lossless unicode converter that
    // ensures proper cleanup of the memory allocated to hold the
    // contents of the converted string):
    internal class UnicodeStringMarshaler : context_node_base, IDisposable
    {
        private IntPtr _ip;

        /// <summary>
        /// Copies the string into UTF-16 global memory and writes its address to the caller's
        /// pointer. That address stays valid only until this object is disposed or finalized.
        /// </summary>
        public unsafe UnicodeStringMarshaler(char** _to_object, string _from_object)
        {
            IntPtr _ip = Marshal.StringToHGlobalUni(_from_object);
            this._ip = _ip;

            // Set out ptr:
            *_to_object = (char*)this._ip.ToPointer();
        }

        private void ReleaseUnmanaged()
        {
            // StringToHGlobalUni returns a zero pointer for a null string, so nothing is freed in
            // that case.
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            ReleaseUnmanaged();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~UnicodeStringMarshaler()
        {
            Dispose(false);
        }
    }
}
