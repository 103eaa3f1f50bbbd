#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace DE.Velmerix.View.GUI.Controls.Dialogs
{
	[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Form class - Dispose is called in the base class.")]
	public class DiagramCommentDialog : Form
	{
	    private IContainer components;
	    private static string DialogTitlePrefix = Properties.Resources.ResourceManager.GetString("EditComment") + " [";
        private static readonly System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

        /// <summary>
        ///     Gets or sets the diagram comment content.
        /// </summary>
        /// <value> The string contained in the textbox.</value>
        public string DiagramComment
        {
            get { return commentTextBox.Text; }
            set { commentTextBox.Text = value; }
        }

        /// <summary>
        /// Set the dialog box title.
        /// </summary>
        public string DialogTitle
        {
            set
            {
		     	stringBuilder.Clear ();
		     	stringBuilder.Append (DialogTitlePrefix);
                stringBuilder.Append (value);
                stringBuilder.Append ("]");
		     	Text = stringBuilder.ToString ();
            }
        }

        #region Constructor
        /// <summary>
        /// default construct, Show a comment dialog.
        /// </summary>
        public DiagramCommentDialog()
		{
			InitializeComponent();
			commentTextBox.Text = String.Empty;
		}
        #endregion

        /// <summary>
        /// Event handler when the comment dialog is shown.
        /// This method sets the focus on the textbox inside the dialog.
        /// </summary>
        /// <param name="sender"> The calling control. </param>
        /// <param name="e"> The event arguments. </param>
        private void DiagramCommentDialog_Shown(object sender, EventArgs e)
		{
			commentTextBox.Focus();
		}
		
		/// <summary>
		/// Event handler for clicking on the OK button. 
		/// This method closes the dialog box and sets the DialogResult to OK.
		/// </summary>
		/// <param name="sender"> The calling control. </param>
		/// <param name="e"> The event arguments. </param>
		private void okButton_Click(object sender, EventArgs e)
		{
			Close();
			DialogResult = DialogResult.OK; 
		}
		
		/// <summary>
		/// Event handler for clicking on the Cancel button. 
		/// This method closes the dialog box and sets the DialogResult to Cancel.
		/// </summary>
		/// <param name="sender"> The calling control. </param>
		/// <param name="e"> The event arguments. </param>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			Close();
			DialogResult = DialogResult.Cancel;
		} 
		#region Dispose form
		[SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "MessageALS.DE.Velmerix.GUI.Dialogs.Logging.dll.SmartDisplay.SmartLogging.DelimiterSelectionDialog.WriteInfo(System.String)", Justification = "String is a locale neutral.")]
		[SuppressMessage("Microsoft.Usage", "CA2215:Dispose methods should call base class dispose", Justification = "This method calls the base class method first.")]
		protected override void Dispose( bool disposing )
		{
            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose( disposing );
		}
        #endregion
		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support; 
		/// initializes the components and settings of this form.
		/// </summary>

        [SuppressMessage ("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "MessageALS.DE.Velmerix.GUI.Dialogs.Logging.dll.SmartDisplay.SmartLogging.DelimiterSelectionDialog.WriteInfo(System.String)", Justification = "String is a locale neutral.")]
        private void InitializeComponent ()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DiagramCommentDialog));
			mainTableLayoutPanel = new TableLayoutPanel();
			buttonTableLayoutPanel = new TableLayoutPanel();
			cancelButton = new Button();
			okButton = new Button();
			commentTextBox = new RichTextBox();
			mainTableLayoutPanel.SuspendLayout();
			buttonTableLayoutPanel.SuspendLayout();
			SuspendLayout();
			// 
			// mainTableLayoutPanel
			// 
			resources.ApplyResources(mainTableLayoutPanel, "mainTableLayoutPanel");
			mainTableLayoutPanel.Controls.Add(buttonTableLayoutPanel, 0, 1);
			mainTableLayoutPanel.Controls.Add(commentTextBox, 0, 0);
			mainTableLayoutPanel.Name = "mainTableLayoutPanel";
			// 
			// buttonTableLayoutPanel
			// 
			resources.ApplyResources(buttonTableLayoutPanel, "buttonTableLayoutPanel");
			buttonTableLayoutPanel.Controls.Add(cancelButton, 1, 0);
			buttonTableLayoutPanel.Controls.Add(okButton, 0, 0);
			buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
			// 
			// cancelButton
			// 
			resources.ApplyResources(cancelButton, "cancelButton");
			cancelButton.Name = "cancelButton";
			cancelButton.UseVisualStyleBackColor = true;
			cancelButton.Click += new EventHandler(cancelButton_Click);
			// 
			// okButton
			// 
			resources.ApplyResources(okButton, "okButton");
			okButton.Name = "okButton";
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += new EventHandler(okButton_Click);
			// 
			// commentTextBox
			// 
			resources.ApplyResources(commentTextBox, "commentTextBox");
			commentTextBox.Name = "commentTextBox";
			commentTextBox.TabStop = false;
			// 
			// DiagramCommentDialog
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(mainTableLayoutPanel);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DiagramCommentDialog";
			SizeGripStyle = SizeGripStyle.Hide;
			Shown += new EventHandler(DiagramCommentDialog_Shown);
			mainTableLayoutPanel.ResumeLayout(false);
			buttonTableLayoutPanel.ResumeLayout(false);
			ResumeLayout(false);

		}
		private TableLayoutPanel mainTableLayoutPanel;
		private TableLayoutPanel buttonTableLayoutPanel;
		private Button okButton;
		private Button cancelButton;
		private RichTextBox commentTextBox;
		#endregion
	}
}
