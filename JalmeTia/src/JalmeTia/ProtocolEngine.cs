using System;

namespace JalmeTia
{
    public unsafe class ProtocolEngine : IDisposable
    {
        private TorlaRel.ProtocolEngine* mProtocolEngineNativePtr;

        protected ProtocolEngine()
        {
            // This construtor is only called by it's derived types
            // The call to ProtocolEngine() (e.g this construtor) does not allocate the underlaying 
            // ProtocolEngine* ptr properly.
            // The derived type actually creates it's own native object and keeps track
            // by using this pointer.
            this.mProtocolEngineNativePtr = null;
        }

        public ProtocolEngine(IntPtr nativePtr)
        {
            // Borrows a native engine that is owned elsewhere; this wrapper never frees it.
            this.mProtocolEngineNativePtr = (TorlaRel.ProtocolEngine*)nativePtr.ToPointer();
        }

        public uint GetMsgCallRequestSize()
        {
            // Requires a non-null native pointer, which the protected constructor leaves null
            // until a derived type sets it.
            return NativeMethods.GetMsgCallRequestSize(this.mProtocolEngineNativePtr);
        }

        protected virtual void Dispose(bool disposing)
        {
            // NEVER DELETE mProtocolEngineNativePtr !
            //
            // This is a shallow copy that doesn't really own the actual ProtocolEngine object.
            //
            // The originating native code ObjectAdapter is supposed to handle it, as it was also
            // allocated there. Deallocating it here will cause heap corruption sooner or later
            //
            // the real owner is the native ObjectAdapter-type, it's actually just "borrowed" in here.
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ProtocolEngine()
        {
            Dispose(false);
        }
    }
}
