/*
 * A RawLayer that wraps a channel's native handle; the parameterless form wraps IntPtr.Zero.
 */
using System;

using SwitchLibCLI.Types;

namespace CANAPI2CLI
{
    public class ChannelHandle : RawLayer
    { 
        public ChannelHandle(IntPtr handle) : base(handle) { }
        public ChannelHandle() : this(IntPtr.Zero) { }
    }
}
