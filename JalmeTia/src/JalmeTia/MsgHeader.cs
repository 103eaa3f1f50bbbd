namespace JalmeTia
{
    /// <summary>
    /// Each concrete subclass owns the native header and frees it with its own size.
    /// </summary>
    public abstract unsafe class MsgHeader
    {
        //! \brief Tag value for the \a CallRequest message
        public const uint kTagCallRequest = 0x2;
        //! \brief Tag value for the \a CallReply message
        public const uint kTagCallReply = 0x3;
        //! \brief Tag value for the \a LookupRequest message
        public const uint kTagLookupRequest = 0x4;
        //! \brief Tag value for the \a LookupReply message
        public const uint kTagLookupResponse = 0x5;
        //! \brief Tag value for the \a OutOfMemoryInCallRequest message
        public const uint kTagOutOfMemoryInCallRequest = 0x6;
        //! \brief Tag value for the \a OutOfMemoryInLookupRequest message
        public const uint kTagOutOfMemoryInLookupRequest = 0x7;

        /** Pointer to the native SelriLor MsgHeader object */
        protected TorlaRel.MsgHeader* mMsgHeaderPtr;

        /** Get the tag in the message header. Indicates which kind of message this is. See constants kTag . */
        public uint Tag
        {
            get
            {
                // The tag is the first 32-bit field of the native header, so reading or writing it
                // requires a non-null mMsgHeaderPtr.
                return *(uint*)this.mMsgHeaderPtr;
            }

            set
            {
                *(uint*)this.mMsgHeaderPtr = value;
            }
        }
    }
}
