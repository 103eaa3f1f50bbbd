namespace msclr.interop
{
    // Base class of all context nodes (we need this to save the
    // _Needs_Context static member in one central place).
    internal class context_node_base
    {
        /// <summary>
        /// Static, so one value is shared by every derived node type.
        /// </summary>
        public static bool _Needs_Context = true;
    }
}
