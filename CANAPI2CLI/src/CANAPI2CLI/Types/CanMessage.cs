/*
 * A mutable CAN message record with an ID, timestamp, type flags and payload; the parameterless
 * form leaves Data null.
 */
using System;

namespace CANAPI2CLI.Types
{
    public class CanMessage
    {
        private UInt32 messageId;
        private UInt32 timestamp;
        private UInt32 typeFlags;
        private byte[] data;

        public CanMessage(UInt32 pMessageId, UInt32 pTimestamp, UInt32 pTypeFlags, byte[] pData)
        {
            messageId = pMessageId;
            timestamp = pTimestamp;
            typeFlags = pTypeFlags;
            // The array reference is stored as is. Later changes to the caller's array show
            // through Data.
            data = pData;
        }

        public CanMessage()
        {
            messageId = 0;
            timestamp = 0;
            typeFlags = 0;
            data = null;
        }

        public UInt32 MessageId
        {
            get { return messageId; }
            set { messageId = value; }
        }

        public UInt32 Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }

        public UInt32 TypeFlags
        {
            get { return typeFlags; }
            set { typeFlags = value; }
        }

        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
