/*
 * Owns one unmanaged UTF-16 copy of a string and frees it on Dispose. The constructor allocates
 * the copy and writes its address through the caller's char** as a 64-bit value. FreeBuffer zeroes
 * the pointer after freeing, so later calls do nothing.
 */
namespace msclr.interop
{
    using System.Runtime.InteropServices;
    using System;
    
    
    internal class UnmanagedStringBuffer : context_node_base, IDisposable
    {
        
        private IntPtr _ip;
        
        public unsafe UnmanagedStringBuffer(char** _to_object, string _from_object)
        {
            // A null string yields IntPtr.Zero, which is written out as zero and never freed.
            IntPtr buffer = Marshal.StringToHGlobalUni(_from_object);
            this._ip = buffer;
            *(((long*)_to_object)) = this._ip.ToInt64();
        }
        
        private void Release()
        {
            this.FreeBuffer();
        }
        
        private void FreeBuffer()
        {
            if ((this._ip != IntPtr.Zero))
            {
                Marshal.FreeHGlobal(this._ip);
                this._ip = IntPtr.Zero;
            }
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            this.FreeBuffer();
        }
        
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
