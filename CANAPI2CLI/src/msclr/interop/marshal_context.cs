/*
 * Collects objects in a list and, on Dispose, disposes each one that implements IDisposable, in
 * order from first to last. Entries that are not IDisposable are skipped, and Dispose(false) does
 * nothing.
 */
namespace msclr.interop
{
    using System;
    using System.Collections.Generic;
    
    
    internal class marshal_context : IDisposable
    {
        
        /// <summary>
        /// The field is readonly, but the list itself can still be added to by code in this
        /// assembly. Insertion order is disposal order.
        /// </summary>
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();
        
        public marshal_context()
        {
        }
        
        private void CleanUp()
        {
            System.Collections.Generic.LinkedList<object>.Enumerator enumerator = this._clean_up_list.GetEnumerator();
            System.IDisposable disposable;
            if (enumerator.MoveNext())
            {
                do
                {
                    disposable = (enumerator.Current as System.IDisposable);
                    if ((disposable != null))
                    {
                        disposable.Dispose();
                    }
                }
                while (enumerator.MoveNext());
            }
        }
        
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if ( disposing)
            {
                this.CleanUp();
            }
        }
        
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
