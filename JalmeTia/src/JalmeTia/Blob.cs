using System;
using System.Runtime.InteropServices;

namespace JalmeTia
{
    public unsafe partial class Blob : IDisposable
    {
        private GCHandle mExternalBufferHandle;

        private TorlaRel.Blob* mBlobNativePtr;

        /** Create a Blob instance that references an externally managed data buffer
        @param buffer array to be used as the data buffer
        @post No additional local data buffer is created */
        public Blob(byte[] buffer)
        {
            mBlobNativePtr = null;
            // Pins the caller's array so its address stays fixed for native code. No native blob
            // is created, and the pin lasts until disposal or finalization.
            mExternalBufferHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
        }

        private void OnDispose()
        {
            if (mExternalBufferHandle.IsAllocated)
            {
                mExternalBufferHandle.Free();
            }
            ReleaseUnmanaged();
        }

        // This method allows one to see what's inside the Blob at all times. It returns a direct pointer to the data inside the buffer and should never
        // be messed with. It's also useful for passing around the memory Pointer between functions.
        public IntPtr Peek()
        {
            // A native blob keeps its data pointer in its first field; without one, the pinned
            // array's address is returned instead.
            if (this.mBlobNativePtr != null)
            {
                return new IntPtr(*(void**)this.mBlobNativePtr);
            }
            return mExternalBufferHandle.AddrOfPinnedObject();
        }

        public byte[] PeekData()
        {
            byte[] ret_v;
            if (this.mBlobNativePtr != null)
            {
                // Copies GetSize() bytes into a fresh array that is pinned only for the copy. The
                // size is cast to int, so it must fit in int range.
                ret_v = new byte[(int)GetSize()];
                GCHandle pinned = GCHandle.Alloc(ret_v, GCHandleType.Pinned);
                IntPtr ptr = pinned.AddrOfPinnedObject();
                CopyTo(ptr, GetSize());
                pinned.Free();
            }
            else
            {
                // Returns the external array itself rather than a copy, so writes to it change the
                // blob's data.
                ret_v = (byte[])mExternalBufferHandle.Target;
            }
            return ret_v;
        }

        // Finalizer, this keeps track of the unmanaged resources and is (should be) called once the GC deletes the object.
        private void ReleaseUnmanaged()
        {
            TorlaRel.Blob* nativeBlob = this.mBlobNativePtr;
            if (nativeBlob != null)
            {
                // Runs the native destructor first, then returns the 32 bytes.
                NativeMethods.DestroyBlob(nativeBlob);
                NativeMethods.delete(nativeBlob, 32);
            }
            this.mBlobNativePtr = null;
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposing path and the finalizer path both free the pin and release the native
            // blob, so a blob that is never disposed does not keep its array pinned.
            OnDispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~Blob()
        {
            Dispose(false);
        }
    }
}
