/*
 * A 16-byte native-marked struct whose copy and destroy steps are forwarded, through raw pointers,
 * to Module1 helpers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct exception_ptr
    {
        private long _ptr;

        [SpecialName]
        public static unsafe void CopyConstruct(exception_ptr* thisPointer, exception_ptr* right)
        {
            // A null target skips the copy; Destroy makes no such check.
            if (thisPointer == null)
            {
                return;
            }

            Module1.__ExceptionPtrCopy(thisPointer, right);
        }

        [SpecialName]
        public static unsafe void Destroy(exception_ptr* thisPointer)
        {
            Module1.__ExceptionPtrDestroy(thisPointer);
        }
    }
}
