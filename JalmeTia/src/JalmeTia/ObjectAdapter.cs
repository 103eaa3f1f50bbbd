using System;

namespace JalmeTia
{
    // abstract forces the user to override the function and implement it, note that the actual
    // ObjectAdapter we inherit from is a pure virtual class, to keep the object alive while
    // the GC garbage collects, we have to override the native object, hijack and keep it alive.
    public abstract unsafe class ObjectAdapter : IDisposable
    {
        private AdapterBridge* mObjectAdapterNativePtr;

        public abstract int CallMethod(
            uint methodID,
            Buffer request,
            Buffer reply,
            ProtocolEngine protocolEngine);

        // This is needed to print, otherwise the .NET Tests can't determin the object type
        public abstract void Type(out string typeName, out int majorVersion, out int minorVersion);

        // In C++ we have methods to get at the actual object along with interface(s) it has, in .NET this is
        // somewhat different, we need to supply the caller with an Object pointer (this/self) and 
        // we don't have any RTTI or any way to CAST interfaces, this will be done later on
        public abstract IntPtr Object();

        // Make sure that proper destruction of the object is made.
        // Automatic destruction in the .NET style cannot be used.
        public abstract void Delete();

        public ObjectAdapter()
        {
            // Allocates 24 bytes and builds the native bridge in place, passing this so native
            // calls can reach the managed overrides.
            AdapterBridge* a = (AdapterBridge*)NativeMethods.@new(24);
            bool constructed = false;
            AdapterBridge* bridge;
            try
            {
                // If allocation failed, the bridge stays null instead of being constructed into a
                // null pointer.
                bridge = a != null ? NativeMethods.ConstructAdapterBridge(a, this) : null;
                constructed = true;
            }
            finally
            {
                // If construction throws, the raw 24 bytes are freed here so they do not leak.
                if (!constructed)
                {
                    NativeMethods.delete(a, 24);
                }
            }
            mObjectAdapterNativePtr = bridge;
        }

        public IntPtr NativePtr
        {
            get
            {
                return new IntPtr(this.mObjectAdapterNativePtr);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only clears the pointer; this method does not free the native bridge.
            mObjectAdapterNativePtr = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ObjectAdapter()
        {
            Dispose(false);
        }
    }
}
