// Stand-in for the SwitchLibCLI assembly (it cannot be had here): the layer interface and the raw
// layer that CANAPI2CLI uses, each a holder of a native handle.
using System;

namespace SwitchLibCLI.Interfaces
{
    public interface ILayer
    {
        IntPtr Handle { get; }
    }
}

namespace SwitchLibCLI.Types
{
    public class RawLayer : SwitchLibCLI.Interfaces.ILayer
    {
        public RawLayer(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }
}
