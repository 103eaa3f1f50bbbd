using System;
using System.Windows.Forms;
using DE.Velmerix.View.Common;

namespace DE.Velmerix.View.Objects
{
    /// <summary>
    /// Tree node carrying a node type, a comment and a display range, which the view configuration
    /// saves per diagram.
    /// </summary>
    public class TreeNodeEx : TreeNode
    {
        /// <summary>
        /// default ctor
        /// </summary>
        public TreeNodeEx()
        {
            this.nodeType = TreeNodeType.Undefined;
            this.nodeComment = string.Empty;

            // NaN marks a range that has not been set; the save still writes it with its Specified
            // flag true.
            this.minimumDisplayRange = Double.NaN;
            this.maximumDisplayRange = Double.NaN;
        }

        /// <summary>
        /// overrided ctor
        /// </summary>
        /// <param name="nodeType"></param>
        public TreeNodeEx(Enum nodeType)
        {
            // Unlike the default constructor, this one and the ones chained from it leave the
            // comment null and both ranges at 0, not NaN. A diagram node built this way fails when
            // hashed on save because of the null comment.
            this.nodeType = nodeType;
        }

        /// <summary>
        /// overrided ctor
        /// </summary>
        /// <param name="nodeType"></param>
        /// <param name="nodeComment"></param>
        /// <param name="text"></param>
        public TreeNodeEx(Enum nodeType, string nodeComment, string text)
            : base(text)
        {
            this.nodeType = nodeType;
            this.nodeComment = nodeComment;
        }

        /// <summary>
        /// overrided ctor
        /// </summary>
        /// <param name="nodeType"></param>
        /// <param name="nodeComment"></param>
        /// <param name="text"></param>
        /// <param name="minimumDisplayRange"></param>
        /// <param name="maximumDisplayRange"></param>
        public TreeNodeEx(Enum nodeType, string nodeComment, string text, double minimumDisplayRange, double maximumDisplayRange) :
            this(nodeType, nodeComment, text)
        {
            this.minimumDisplayRange = minimumDisplayRange;
            this.maximumDisplayRange = maximumDisplayRange;
        }

        /// <summary>
        /// clone this instance
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // A shallow copy: Tag, the node type and the comment references are shared with the
            // source node.
            return base.MemberwiseClone();
        }

        /// <summary>
        /// type of node
        /// </summary>
        private Enum nodeType;

        /// <summary>
        /// Type of node
        /// </summary>
        public Enum NodeType
        {
            get { return this.nodeType; }
            set { this.nodeType = value; }
        }

        private string nodeComment;

        /// <summary>
        /// Comment of node (view)
        /// </summary>
        public string NodeComment
        {
            get { return this.nodeComment; }
            set { this.nodeComment = value; }
        }

        private double minimumDisplayRange;

        /// <summary>
        /// minimum display range
        /// </summary>
        public double MinimumDisplayRange
        {
            get { return this.minimumDisplayRange; }
            set { this.minimumDisplayRange = value; }
        }

        private double maximumDisplayRange;

        /// <summary>
        /// maximum display range
        /// </summary>
        public double MaximumDisplayRange
        {
            get { return this.maximumDisplayRange; }
            set { this.maximumDisplayRange = value; }
        }
    }
}
