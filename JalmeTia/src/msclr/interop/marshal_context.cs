using System;
using System.Collections.Generic;

namespace msclr.interop
{
    // The interface of our marshalling context (this is just
    // a convenience class that simply implements a subsystem
    // that keeps track of objects that need to be destroyed but have
    // lifetime constrained to the marshalling context lifetime). These
    // objects are added to a list and destroyed during the context 
    // node Dispose method to ensure a shorter lifetime.
    internal class marshal_context : IDisposable
    {
        // List of objects to cleanup in the clean-up phase:
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        /// <summary>
        /// Disposes every IDisposable entry in insertion order and skips entries that are not
        /// IDisposable. The list itself is not cleared.
        /// </summary>
        private void _cleanup_all()
        {
            IDisposable disposable;
            foreach (object obj in _clean_up_list)
            {
                disposable = obj as IDisposable;
                if (disposable != null) disposable.Dispose();
            }
        }

        public marshal_context()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            // There is no finalizer, so list entries are released only when the context is
            // explicitly disposed.
            if (disposing)
            {
                _cleanup_all();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
