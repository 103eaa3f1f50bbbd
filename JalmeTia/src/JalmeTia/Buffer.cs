using System;

namespace JalmeTia
{
    /**
     * A representation of a native SelriLorRPC Buffer.
     * Use GetNativePtr() to get ahold of the underlying native pointer.
     */
    public unsafe class Buffer : IDisposable
    {
        private bool mBufferCreated;

        /** Pointer to the native Buffer instance. */
        private TorlaRel.Buffer* mBufferNativePtr;

        /** 
         * Constructor, builds a Buffer object from a native (unmanaged) pointer
         * to a SelriLorRPC Buffer
         */
        public Buffer(IntPtr nativePtr)
        {
            // Wraps an existing native buffer without taking ownership. With mBufferCreated false,
            // disposal leaves the native object alone.
            this.mBufferNativePtr = (TorlaRel.Buffer*)nativePtr.ToPointer();
            this.mBufferCreated = false;
        }

        /** The underlying pointer to the Buffer data. Similar to an STL iterator */
        public IntPtr Ptr()
        {
            // Reads the first pointer-sized field of the native buffer and returns it as the data
            // pointer.
            return new IntPtr(*(void**)this.mBufferNativePtr);
        }

        /** Set virtual buffer size to a specific size, can be smaller or larger than the actual buffer. */
        public void SetSize(ulong size)
        {
            NativeMethods.BufferSetSize(this.mBufferNativePtr, size);
        }

        /**
         * Try to reserve a larger buffer to write data to.
         */
        public int ReserveCapacity(ulong size)
        {
            // Returns the native result code unchanged.
            return NativeMethods.BufferReserveCapacity(this.mBufferNativePtr, size);
        }

        /**
         * Remove data from the Buffer after the buffer has been partially sent over the wire.
         */
        public void PopFront(ulong numberOfBytes)
        {
            NativeMethods.BufferPopFront(this.mBufferNativePtr, numberOfBytes);
        }

        /**
         * Return the native pointer to the Buffer
         */
        public TorlaRel.Buffer* GetNativePtr()
        {
            return this.mBufferNativePtr;
        }

        // Releases the native buffer if this wrapper created it.
        private void ReleaseUnmanaged()
        {
            // Only a wrapper that created the buffer may destroy it. The native destructor runs
            // before its 24 bytes are freed.
            if (mBufferCreated)
            {
                TorlaRel.Buffer* nativeBuffer = this.mBufferNativePtr;
                if (nativeBuffer != null)
                {
                    NativeMethods.DestroyBuffer(nativeBuffer);
                    NativeMethods.delete(nativeBuffer, 24);
                }
                // Cleared so that a later call finds null and does not free the buffer again.
                this.mBufferNativePtr = null;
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

        ~Buffer()
        {
            Dispose(false);
        }
    }
}
