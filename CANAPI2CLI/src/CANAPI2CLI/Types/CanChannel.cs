/*
 * Holds one CAN channel's identifying data in plain settable fields, with no validation or logic.
 * The public constructor yields nulls, zeros and the invalid interface type, while the internal
 * constructor fills every field in one call.
 */
using System;

namespace CANAPI2CLI.Types
{
    public sealed class CanChannel
    {
        private string name;
        private string trueName;
        private long vectorId;
        private int serialNumber;
        private int capabilities;
        private int number;
        private ulong initReference;
        /// <summary>
        /// Internal, like its Type property, so code outside this assembly can neither read nor
        /// change the interface type.
        /// </summary>
        private _eInterfaceType type;

        public CanChannel()
        {
            name            = null;
            trueName        = null;
            vectorId        = 0;
            serialNumber    = 0;
            capabilities    = 0;
            number          = 0;
            initReference   = 0;
            // A channel built here keeps eINTERFACE_TYPE_INVALID until Type is set, which only
            // code in this assembly can do.
            type            = _eInterfaceType.eINTERFACE_TYPE_INVALID;
        }

        /// <summary>
        /// Parameter order differs from field order: the number comes first and the serial number
        /// comes before the vector ID. Positional calls must follow this signature, not the field
        /// list.
        /// </summary>
        internal CanChannel(Int32 pNumber, string pName, string pTrueName, Int32 pSerialNumber, 
            Int64 pVectorId, Int32 pCapabilities, UInt64 pInitRef, _eInterfaceType pInterfaceType)
        {
            name            = pName;
            trueName        = pTrueName;
            vectorId        = pVectorId;
            serialNumber    = pSerialNumber;
            capabilities    = pCapabilities;
            number          = pNumber;
            initReference   = pInitRef;
            type            = pInterfaceType;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string TrueName
        {
            get { return trueName; }
            set { trueName = value; }
        }

        public Int32 SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public Int64 VectorId
        {
            get { return vectorId; }
            set { vectorId = value; }
        }

        public Int32 Capabilities
        {
            get { return capabilities; }
            set { capabilities = value; }
        }

        public Int32 Number
        {
            get { return number; }
            set { number = value; }
        }

        public UInt64 InitReference
        {
            get { return initReference; }
            set { initReference = value; }
        }

        internal _eInterfaceType Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
