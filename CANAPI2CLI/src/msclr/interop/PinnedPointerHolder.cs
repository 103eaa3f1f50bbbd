#pragma warning disable 1591

namespace msclr.interop
{
    using System.Runtime.InteropServices;
    using System;
    
    
    /// <summary>
    /// Holds a native pointer and passes it to Module1.deleteArray on Dispose or on finalization. Both paths
    /// make the same call, so the pointer is handed over once per path taken.
    /// </summary>
    internal class PinnedPointerHolder : context_node_base, IDisposable
    {
        
        private unsafe sbyte* _ptr;
        
        private unsafe void Release()
        {
            Module1.deleteArray(this._ptr);
            // KeepAlive keeps this object reachable until the native call returns, so the
            // finalizer cannot run on it mid-call.
            System.GC.KeepAlive(this);
        }
        
        private unsafe void FinalRelease()
        {
            Module1.deleteArray(this._ptr);
            System.GC.KeepAlive(this);
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if ( disposing)
            {
                Module1.deleteArray(this._ptr);
                System.GC.KeepAlive(this);
            }
            else
            {
                this.FinalRelease();
            }
        }
        
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
