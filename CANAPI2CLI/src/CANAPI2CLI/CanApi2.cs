/*
 * Wraps a native CAN driver API for managed callers. The constructor gets a native handle through
 * Module1.ca2Initialize and keeps it in a RawLayer, and Dispose passes that handle back to
 * ca2Finalize. Each channel method converts the ChannelHandle's IntPtr to a UInt64, calls the
 * matching native function, and turns any non-success status into a CanApi2StatusException. The
 * static registration methods copy their string arguments into unmanaged UTF-16 memory for one
 * native call and return the native int unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using SwitchLibCLI.Interfaces;
using SwitchLibCLI.Types;

using CANAPI2CLI.Enumerations;
using CANAPI2CLI.Exceptions;
using Types = CANAPI2CLI.Types;

namespace CANAPI2CLI
{
    public class CanApi2 : IDisposable
    {
        /// <summary>
        /// Null once ReleaseLayer has run. Its Handle holds the value ca2Initialize wrote, cast
        /// from UInt64 through long to IntPtr.
        /// </summary>
        private ILayer layer;
        /// <summary>
        /// Maps message IDs to native callback delegates, and each delegate stays reachable while
        /// it is in the map. UnregisterMessageId removes an entry only after the native unregister
        /// succeeds.
        /// </summary>
        private Dictionary<UInt32, MessageCallback_Delegate> callbacks;

        /// <summary>
        /// A function pointer made from this delegate uses the StdCall convention, and the message
        /// reaches it as an untyped pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        protected unsafe delegate uint MessageCallback_Delegate(void* pMsg);

        /// <summary>
        /// Initializes the driver layer, released again by Dispose, and the callback table.
        /// </summary>
        public unsafe CanApi2()
        {
            // Any failure in this block, including the status exception thrown below, is caught
            // and wrapped. Callers therefore always get a CanApi2InitializationException, with the
            // original exception as InnerException.
            try
            {
                // The native call writes the new handle into this local through its address.
                UInt64 handle = 0;
                _CA2_STATUS status = Module1.ca2Initialize(&handle);
                if (status != _CA2_STATUS.CA2_STATUS_SUCCESS)
                {
                    throw new CanApi2StatusException((CanApi2Status)status);
                }
                // The UInt64 handle is cast to long before it becomes an IntPtr. ReleaseLayer
                // reverses this with ToInt64 and a cast back to UInt64.
                layer = new RawLayer(new IntPtr((long)handle));
                callbacks = new Dictionary<UInt32, MessageCallback_Delegate>();
            }
            catch (Exception exception)
            {
                throw new CanApi2InitializationException(exception);
            }
        }

        /// <summary>
        /// Has the same effect as Dispose(true), without the SuppressFinalize call.
        /// </summary>
        private void Destroy()
        {
            ReleaseLayer();
        }

        /// <summary>
        /// Releases the layer once; a later call finds no layer and does nothing.
        /// </summary>
        private void ReleaseLayer()
        {
            if (layer == null)
            {
                return;
            }
            // The handle is read before the field is cleared, because the native finalize call
            // needs it.
            IntPtr handle = layer.Handle;
            Module1.ca2Finalize((UInt64)handle.ToInt64());
            layer = null;

            // Keeps this instance reachable until the native call and the field reset are done.
            GC.KeepAlive(this);
        }

        public ILayer Layer
        {
            get { return layer; }
            private set { layer = value; }
        }

        public CanApi2Status GetLastError()
        {
            // The native last-error value is cast to CanApi2Status and returned without a throw,
            // even when it is not a success value.
            _CA2_STATUS status = Module1.ca2GetLastError();

            GC.KeepAlive(this);

            return (CanApi2Status)status;
        }

        /// <summary>
        /// Unlike GetLastError, this reports a failure of the set call itself as a
        /// CanApi2StatusException carrying the status that call returned.
        /// </summary>
        public void SetLastError(CanApi2Status pStatus)
        {
            _CA2_STATUS status = Module1.ca2SetLastError((_CA2_STATUS)pStatus);

            if (status != _CA2_STATUS.CA2_STATUS_SUCCESS)
            {
                throw new CanApi2StatusException((CanApi2Status)status);
            }

            GC.KeepAlive(this);
        }

        public static unsafe int RegisterImplementation(String pDllFile)
        {
            if (pDllFile == null)
            {
                throw new ArgumentNullException("pDllFile");
            }

            // StringToHGlobalUni allocates a null-terminated UTF-16 copy, which the char*
            // parameter receives. The copy is freed as soon as the call returns.
            IntPtr dllFile = Marshal.StringToHGlobalUni(pDllFile);

            int returnValue = Module1.ca2RegisterImplementation((char*)dllFile.ToPointer());

            Marshal.FreeHGlobal(dllFile);

            // The native result is returned as is, with no status check.
            return returnValue;
        }

        public static unsafe int RegisterAllImplementations(String pDirectoryName, String pFileNamePattern)
        {
            if (pDirectoryName == null)
            {
                throw new ArgumentNullException("pDirectoryName");
            }

            if (pFileNamePattern == null)
            {
                throw new ArgumentNullException("pFileNamePattern");
            }

            // Both strings are copied before the native call and both are freed after it.
            IntPtr directoryName = Marshal.StringToHGlobalUni(pDirectoryName);
            IntPtr fileNamePattern = Marshal.StringToHGlobalUni(pFileNamePattern);

            int returnValue = Module1.ca2RegisterAllImplementations((char*)directoryName.ToPointer(), (char*)fileNamePattern.ToPointer());

            Marshal.FreeHGlobal(directoryName);
            Marshal.FreeHGlobal(fileNamePattern);

            return returnValue;
        }

        public static int RegisterAllImplementations(String pDirectoryName)
        {
            // Scans the directory with the file pattern "*.dll".
            return RegisterAllImplementations(pDirectoryName, "*.dll");
        }

        public static unsafe int RegisterListedImplementations(String pListFileName)
        {
            if (pListFileName == null)
            {
                throw new ArgumentNullException("pListFile");
            }

            IntPtr listFile = Marshal.StringToHGlobalUni(pListFileName);

            int returnValue = Module1.ca2RegisterListedImplementations((char*)listFile.ToPointer());

            Marshal.FreeHGlobal(listFile);

            return returnValue;
        }

        public static void CleanupImplementations()
        {
            // This method is static, so it needs no CanApi2 instance. A non-success status becomes
            // a CanApi2StatusException.
            CanApi2Status ca2Status = (CanApi2Status)Module1.ca2CleanupImplementations();
            if (ca2Status != CanApi2Status.Success)
            {
                throw new CanApi2StatusException(ca2Status);
            }
        }

        public void CloseChannel(ChannelHandle pChannelHandle)
        {
            if (pChannelHandle == null)
            {
                throw new ArgumentNullException("pChannelHandle");
            }

            // The channel's IntPtr is widened with ToInt64 and cast to UInt64, the same form every
            // channel call here passes to native code.
            CanApi2Status ca2Status =
                (CanApi2Status)Module1.ca2CloseChannel((UInt64)pChannelHandle.Handle.ToInt64());

            if (ca2Status != CanApi2Status.Success)
            {
                throw new CanApi2StatusException(ca2Status);
            }

            // Reached only on success. It keeps this instance alive until the native call has
            // returned.
            GC.KeepAlive(this);
        }

        public void ConfigureBus(ChannelHandle pChannelHandle, Int32 pBitrate, Int32 pSamplePoint, Int32 pJumpWidth)
        {
            if (pChannelHandle == null)
            {
                throw new ArgumentNullException("pChannelHandle");
            }

            // No range check is made here. The bitrate is cast to UInt32, and the sample point and
            // jump width to UInt16, before the call.
            CanApi2Status ca2Status = (CanApi2Status)Module1.ca2ConfigureBus(
                    (UInt64)pChannelHandle.Handle.ToInt64(), (UInt32)pBitrate, (UInt16)pSamplePoint, (UInt16)pJumpWidth);

            if (ca2Status != CanApi2Status.Success)
            {
                throw new CanApi2StatusException(ca2Status);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Passes a jump width of 1.
        /// </summary>
        public void ConfigureBus(ChannelHandle pChannelHandle, Int32 pBitrate, Int32 pSamplePoint)
        {
            ConfigureBus(pChannelHandle, pBitrate, pSamplePoint, 1);
        }

        /// <summary>
        /// Passes a sample point of 66 and a jump width of 1.
        /// </summary>
        public void ConfigureBus(ChannelHandle pChannelHandle, Int32 pBitrate)
        {
            ConfigureBus(pChannelHandle, pBitrate, 66, 1);
        }

        public void GoOnBus(ChannelHandle pChannelHandle)
        {
            if (pChannelHandle == null)
            {
                throw new ArgumentNullException("pChannelHandle");
            }

            CanApi2Status ca2Status = (CanApi2Status)Module1.ca2GoOnBus((UInt64)pChannelHandle.Handle.ToInt64());

            if (ca2Status != CanApi2Status.Success)
            {
                throw new CanApi2StatusException(ca2Status);
            }

            GC.KeepAlive(this);
        }

        public void GoOffBus(ChannelHandle pChannelHandle)
        {
            if (pChannelHandle == null)
            {
                throw new ArgumentNullException("pChannelHandle");
            }

            CanApi2Status ca2Status = (CanApi2Status)Module1.ca2GoOffBus((UInt64)pChannelHandle.Handle.ToInt64());

            if (ca2Status != CanApi2Status.Success)
            {
                throw new CanApi2StatusException(ca2Status);
            }

            GC.KeepAlive(this);
        }

        public void FlushMessageBuffer(ChannelHandle pChannelHandle, BufferType pBufferType)
        {
            if (pChannelHandle == null)
            {
                throw new ArgumentNullException("pChannelHandle");
            }

            // BufferType is cast to the native buffer-type enum by numeric value, so the two enums
            // must keep matching values.
            CanApi2Status ca2Status = (CanApi2Status)Module1.ca2FlushMessageBuffer(
                    (UInt64)pChannelHandle.Handle.ToInt64(), (_CA2_BUFFER_TYPE)pBufferType);

            if (ca2Status != CanApi2Status.Success)
            {
                throw new CanApi2StatusException(ca2Status);
            }

            GC.KeepAlive(this);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool pDisposing)
        {
            // The disposing flag is not consulted, so both paths run the same release.
            ReleaseLayer();
        }

        public void Dispose()
        {
            Dispose(true);
            // Called after the handle has been released, so finalization is skipped for this
            // instance.
            GC.SuppressFinalize(this);
        }

        public unsafe void UnregisterMessageId(ChannelHandle pChannelHandle, UInt32 pMessageId)
        {
            if (pChannelHandle == null)
            {
                throw new ArgumentNullException("pChannelHandle");
            }

            _CA2_STATUS ca2Status = Module1.ca2UnregisterMessageID(
                            (UInt64)pChannelHandle.Handle.ToInt64(), pMessageId, 0);

            if (ca2Status != _CA2_STATUS.CA2_STATUS_SUCCESS)
            {
                throw new CanApi2StatusException((CanApi2Status)ca2Status);
            }
            else
            {
                // The map entry is removed only on native success. Remove does nothing if the ID
                // was never stored.
                callbacks.Remove(pMessageId);
            }

            GC.KeepAlive(this);
        }
    }
}
