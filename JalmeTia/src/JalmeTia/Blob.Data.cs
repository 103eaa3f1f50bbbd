using System;

namespace JalmeTia
{
    public unsafe partial class Blob
    {
        /** The number of bytes in the blob. */
        public ulong GetSize()
        {
            return mBlobNativePtr != null ? mBlobNativePtr->Size : (ulong)((byte[])mExternalBufferHandle.Target).Length;
        }

        /** Copies the first count bytes of the blob to destination. */
        public void CopyTo(IntPtr destination, ulong count)
        {
            System.Buffer.MemoryCopy(Peek().ToPointer(), destination.ToPointer(), count, count);
        }
    }
}
