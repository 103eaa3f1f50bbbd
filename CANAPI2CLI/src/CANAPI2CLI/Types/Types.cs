/*
 * Defines the callback type that takes one CanMessage and returns UInt32.
 */
using System;

namespace CANAPI2CLI.Types
{
    public delegate UInt32 MessageCallbackDelegate(CanMessage pMessage);
}
