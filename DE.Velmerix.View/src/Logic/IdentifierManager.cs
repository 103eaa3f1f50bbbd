/*
 * Hands out two independent running ids, one for channel views and one for diagram views; the
 * first call to each returns 1.
 */
namespace DE.Velmerix.View.Logic
{
    using DE.Velmerix.View.Common;

    public sealed class IdentifierManager : Singleton<IdentifierManager>
    {
        private int channelViewId;
        private int diagramViewId;

        private IdentifierManager()
        {
            this.channelViewId = 0;
            this.diagramViewId = 0;
        }

        public int GetNextChannelViewId()
        {
            return ++this.channelViewId;
        }

        public int GetNextDiagramViewId()
        {
            return ++this.diagramViewId;
        }
    }
}
