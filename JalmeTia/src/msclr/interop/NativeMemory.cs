using System;

namespace msclr.interop
{
    /// <summary>
    /// Holds a single native pointer, which is freed on both explicit disposal and finalization.
    /// </summary>
    internal class NativeMemory : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        private unsafe void OnDispose()
        {
            NativeMethods.free(_ptr);
        }

        private unsafe void ReleaseUnmanaged()
        {
            // Destructor or finalizer has been called; get rid of any native
            // resources held by this node instance:
            NativeMethods.free(_ptr);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Both branches free the same pointer; the flag only chooses which path runs.
            if (disposing)
            {
                OnDispose();
            }
            else
            {
                ReleaseUnmanaged();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization stops the finalizer from freeing the pointer a second time.
            GC.SuppressFinalize(this);
        }

        ~NativeMemory()
        {
            Dispose(false);
        }
    }
}
