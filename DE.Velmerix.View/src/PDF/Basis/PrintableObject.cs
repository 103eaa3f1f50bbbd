/*
 * Base of a tree of drawable PDF elements, where each node keeps a position, a size, a parent and
 * an ordered list of children. Subclasses implement Print to draw themselves and then call
 * PrintChildObjects. The tree is therefore drawn depth first, with each parent before its children
 * and later children drawn over earlier ones. Positions are page coordinates, and a child's
 * position is not offset by its parent's.
 */
using System.Collections.Generic;
using PdfSharp.Drawing;

namespace DE.Velmerix.View.PDF.Basis
{
    public abstract class PrintableObject
    {
        #region Private Fields

        private XPoint position;
        private XSize size;
        private PrintableObject parentPrintableObject;
        private IList<PrintableObject> childPrintableObjects;

        #endregion

        #region Properties

        public XPoint Position
        {
            get { return position; }
            set { position = value; }
        }

        public XSize Size
        {
            get { return size; }
            set { size = value; }
        }

        public PrintableObject ParentPrintableObject
        {
            get { return parentPrintableObject; }
            set { parentPrintableObject = value; }
        }

        /// <summary>
        /// The setter replaces the whole list. Adding, removing and printing use the list directly,
        /// so it must not be null.
        /// </summary>
        public IList<PrintableObject> ChildPrintableObjects
        {
            get { return childPrintableObjects; }
            set { childPrintableObjects = value; }
        }

        #endregion

        #region Constructors

        protected PrintableObject()
        {
            parentPrintableObject = null;
            childPrintableObjects = new List<PrintableObject>();
            position = new XPoint(0, 0);
            size = new XSize(0,0);
        }

        protected PrintableObject(XPoint position, XSize size)
        {
            parentPrintableObject = null;
            childPrintableObjects = new List<PrintableObject>();
            this.position = position;
            this.size = size;
        }

        #endregion

        #region Public Methods

        public XRect GetSurroundingRectangle()
        {
            return new XRect(position, size);
        }

        /// <summary>
        /// Duplicates are not checked, so adding the same object twice makes it print twice.
        /// </summary>
        public void AddPrintableObject(PrintableObject printableObject)
        {
            childPrintableObjects.Add(printableObject);
            printableObject.parentPrintableObject = this;
        }

        public void AddPrintableObjects(IList<PrintableObject> printableObjects)
        {
            foreach (PrintableObject po in printableObjects)
            {
                AddPrintableObject(po);
            }
        }

        /// <summary>
        /// Removes only the first matching entry.
        /// </summary>
        public void RemovePrintableObject(PrintableObject printableObject)
        {
            childPrintableObjects.Remove(printableObject);
        }

        /// <summary>
        /// The argument must not be ChildPrintableObjects itself, because each Remove would change
        /// that list while it is being enumerated.
        /// </summary>
        public void RemovePrintableObjects(IList<PrintableObject> printableObjects)
        {
            foreach (PrintableObject po in printableObjects)
            {
                childPrintableObjects.Remove(po);
            }
        }

        public void PrintChildObjects(XGraphics xGraphics)
        {
            foreach (PrintableObject po in childPrintableObjects)
            {
                po.Print(xGraphics);
            }
        }

        public abstract void Print(XGraphics xGraphics);

        #endregion
    }
}
