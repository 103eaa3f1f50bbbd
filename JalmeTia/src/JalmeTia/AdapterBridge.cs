using System;
using System.Runtime.InteropServices;

namespace JalmeTia
{
    /// <summary>
    /// The native object the engine holds for an ObjectAdapter (24 bytes): it keeps the managed adapter
    /// alive and forwards the engine's calls to it, wrapping the engine's buffers and engine.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    public unsafe struct AdapterBridge
    {
        internal IntPtr Owner;

        private static ObjectAdapter Adapter(AdapterBridge* bridge)
        {
            return (ObjectAdapter)GCHandle.FromIntPtr(bridge->Owner).Target;
        }

        public static int CallMethod(AdapterBridge* bridge, uint methodID, TorlaRel.Buffer* request, TorlaRel.Buffer* reply, IntPtr protocolEngine)
        {
            return Adapter(bridge).CallMethod(methodID, new Buffer((IntPtr)request), new Buffer((IntPtr)reply), new ProtocolEngine(protocolEngine));
        }

        public static void Type(AdapterBridge* bridge, out string typeName, out int majorVersion, out int minorVersion)
        {
            Adapter(bridge).Type(out typeName, out majorVersion, out minorVersion);
        }

        public static IntPtr Object(AdapterBridge* bridge)
        {
            return Adapter(bridge).Object();
        }

        /// <summary>
        /// The engine is done with the object: the adapter deletes it and the bridge lets the adapter go.
        /// </summary>
        public static void Delete(AdapterBridge* bridge)
        {
            Adapter(bridge).Delete();
            GCHandle.FromIntPtr(bridge->Owner).Free();
            bridge->Owner = IntPtr.Zero;
        }
    }
}
