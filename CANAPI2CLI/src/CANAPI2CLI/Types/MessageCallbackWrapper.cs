/*
 * Stores a MessageCallbackDelegate. Because the class is sealed, its protected field can be
 * reached only from inside this class.
 */
namespace CANAPI2CLI.Types
{
    public sealed class MessageCallbackWrapper
    {
        protected MessageCallbackDelegate MessageReceiveCallback;

        public MessageCallbackWrapper(MessageCallbackDelegate pMessageReceiveCallback)
        {
            MessageReceiveCallback = pMessageReceiveCallback;
        }

        public MessageCallbackWrapper()
        {
            MessageReceiveCallback = null;
        }
    }
}
