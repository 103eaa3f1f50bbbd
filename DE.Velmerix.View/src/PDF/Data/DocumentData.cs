using System;
using System.Collections.Generic;

namespace DE.Velmerix.View.PDF.Data
{
    /// <summary>
    /// Object based data representation collection used for pdf generation.
    /// </summary>
    public sealed class DocumentData
    {
        public DocumentInformation DocumentInformation { get; set; }

        public List<PageData> Pages { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentData()
        {
            // Both members start non-null, so an empty document can be processed without null
            // checks.
            DocumentInformation = new DocumentInformation();
            Pages = new List<PageData>();
        }
    }
}
