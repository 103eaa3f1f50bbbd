using System;

namespace JalmeTia
{
    public unsafe class MsgCallRequest : MsgHeader, IDisposable
    {
        public MsgCallRequest() : this(32)
        {
        }

        /// <summary>
        /// Allocates the native record of the given size; its header holds the call request tag.
        /// </summary>
        protected MsgCallRequest(ulong size)
        {
            this.mMsgHeaderPtr = (TorlaRel.MsgHeader*)NativeMethods.@new(size);
            Tag = kTagCallRequest;
        }

        // Finalizer, this keeps track of the unmanaged resources and is (should be) called once the GC deletes the object.
        private void ReleaseUnmanaged()
        {
            // 32 bytes is the native size of this message. Each message type frees its header with
            // its own size: 12, 16, 32, 36 or 40.
            NativeMethods.delete(this.mMsgHeaderPtr, 32);
            this.mMsgHeaderPtr = null;
        }

        /// <summary>
        /// Disposal and finalization take the same path because there is no managed state to treat
        /// differently.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            ReleaseUnmanaged();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~MsgCallRequest()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Frees its 36-byte header first. The try/finally makes sure the base Dispose still runs even
    /// if that first step throws.
    /// </summary>
    public unsafe class MsgCallRequest2 : MsgCallRequest
    {
        public MsgCallRequest2() : base(36)
        {
        }

        // Finalizer, this keeps track of the unmanaged resources and is (should be) called once the GC deletes the object.
        private void ReleaseUnmanaged()
        {
            NativeMethods.delete(this.mMsgHeaderPtr, 36);
            this.mMsgHeaderPtr = null;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                ReleaseUnmanaged();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }

    public unsafe class MsgCallResponse : MsgHeader, IDisposable
    {
        public MsgCallResponse()
        {
            this.mMsgHeaderPtr = (TorlaRel.MsgHeader*)NativeMethods.@new(12);
            Tag = kTagCallReply;
        }

        // Finalizer, this keeps track of the unmanaged resources and is (should be) called once the GC deletes the object.
        private void ReleaseUnmanaged()
        {
            // 12 bytes is the native size of a call response header.
            NativeMethods.delete(this.mMsgHeaderPtr, 12);
            this.mMsgHeaderPtr = null;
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

        ~MsgCallResponse()
        {
            Dispose(false);
        }
    }

    public unsafe class MsgLookupRequest : MsgHeader, IDisposable
    {
        public MsgLookupRequest()
        {
            this.mMsgHeaderPtr = (TorlaRel.MsgHeader*)NativeMethods.@new(16);
            Tag = kTagLookupRequest;
        }

        // Finalizer, this keeps track of the unmanaged resources and is (should be) called once the GC deletes the object.
        private void ReleaseUnmanaged()
        {
            // 16 bytes is the native size of a lookup request header.
            NativeMethods.delete(this.mMsgHeaderPtr, 16);
            this.mMsgHeaderPtr = null;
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

        ~MsgLookupRequest()
        {
            Dispose(false);
        }
    }

    public unsafe class MsgLookupResponse : MsgHeader, IDisposable
    {
        public MsgLookupResponse()
        {
            this.mMsgHeaderPtr = (TorlaRel.MsgHeader*)NativeMethods.@new(40);
            Tag = kTagLookupResponse;
        }

        // Finalizer, this keeps track of the unmanaged resources and is (should be) called once the GC deletes the object.
        private void ReleaseUnmanaged()
        {
            // 40 bytes is the native size of a lookup response header.
            NativeMethods.delete(this.mMsgHeaderPtr, 40);
            this.mMsgHeaderPtr = null;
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

        ~MsgLookupResponse()
        {
            Dispose(false);
        }
    }
}
