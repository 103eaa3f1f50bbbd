/*
 * Carries a non-success native status as a general Enum, so a value of any enumeration fits. The
 * message is fixed, and the parameterless form records CanApi2Status.UnknownError.
 */
using System;
using CANAPI2CLI.Enumerations;

namespace CANAPI2CLI.Exceptions
{
    public class CanApi2StatusException : Exception
    {
        private Enum status;

        public Enum Status
        {
            get { return status; }
            private set { status = value; }
        }

        public CanApi2StatusException(Enum pStatus) :
            base("An unexpected status was returned. See the Status property for the returned status.")
        {
            status = pStatus;
        }

        public CanApi2StatusException() : 
            this(CanApi2Status.UnknownError)
        { }
    }
}
