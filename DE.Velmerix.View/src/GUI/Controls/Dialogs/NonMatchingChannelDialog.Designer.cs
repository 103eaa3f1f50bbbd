using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace DE.Velmerix.View.GUI.Controls.Dialogs
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Form class - Dispose is called in the base class.")]
    public class NonMatchingChannelDialog : Form
    {
        private IContainer components;
        /// <summary>
        /// Custom constructor. Displays the non-matching channels in an information dialog.
        /// </summary>
        public NonMatchingChannelDialog ()
        {
            InitializeComponent ();
            InitializeDialog ();
        }

        /// <summary>
        /// Initialize the dialog.
        /// </summary>
        private void InitializeDialog ()
        {
            // Set the picture box icon.
            Bitmap bitmap = SystemIcons.Information.ToBitmap ();
            pictureBox.Image = bitmap;
        }

        public void SetNonMatchingChannelNames(List<string> nonMatchingChannelNames)
        {
            listBox.Items.Clear ();
            foreach (var item in nonMatchingChannelNames) {
                listBox.Items.Add (item);
            }
        }
        /// <summary>
        /// Is invoked upon the load event.
        /// </summary>
        /// <param name="sender"> The calling control. </param>
        /// <param name="e"> The event arguments. </param>
        private void NonMatchingChannelDialog_Load (object sender, System.EventArgs e)
        {	
            // Set focus: Select works before the dialog is shown, where Focus does not.
            okButton.Select ();
        }

        /// <summary>
        /// Event handler for clicking on the close button.
        /// This method closes the dialog box.
        /// </summary>
        /// <param name="sender"> The calling control. </param>
        /// <param name="e"> The event arguments. </param>
        private void okButton_Click (object sender, System.EventArgs e)
        {
            Close ();	
        }

        #region Dispose
        /// <summary>
        /// Dispose the dialog object.
        /// </summary>
        /// <param name="disposing"> Indicate whether this object can be disposed. </param>
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }
        #endregion

        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage ("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "MessageALS.DE.Velmerix.GUI.Dialogs.Logging.dll.SmartDisplay.SmartLogging.DelimiterSelectionDialog.WriteInfo(System.String)", Justification = "String is a locale neutral.")]
        private void InitializeComponent ()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NonMatchingChannelDialog));
            this.mainTableLayoutPanel = new TableLayoutPanel();
            this.messageTableLayoutPanel = new TableLayoutPanel();
            this.pictureBox = new PictureBox();
            this.messageLabel = new Label();
            this.okButton = new Button();
            this.listBox = new ListBox();
            this.mainTableLayoutPanel.SuspendLayout();
            this.messageTableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources (this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add (this.messageTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add (this.okButton, 0, 2);
            this.mainTableLayoutPanel.Controls.Add (this.listBox, 0, 1);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // messageTableLayoutPanel
            // 
            resources.ApplyResources (this.messageTableLayoutPanel, "messageTableLayoutPanel");
            this.messageTableLayoutPanel.Controls.Add (this.pictureBox, 0, 0);
            this.messageTableLayoutPanel.Controls.Add (this.messageLabel, 1, 0);
            this.messageTableLayoutPanel.Name = "messageTableLayoutPanel";
            // 
            // pictureBox
            // 
            resources.ApplyResources (this.pictureBox, "pictureBox");
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // messageLabel
            // 
            resources.ApplyResources (this.messageLabel, "messageLabel");
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.UseCompatibleTextRendering = true;
            // 
            // okButton
            // 
            resources.ApplyResources (this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // listBox
            // 
            resources.ApplyResources (this.listBox, "listBox");
            this.listBox.FormattingEnabled = true;
            this.listBox.Name = "listBox";
            // 
            // NonMatchingChannelDialog
            // 
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add (this.mainTableLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NonMatchingChannelDialog";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.TopMost = true;
            this.Load += new System.EventHandler (this.NonMatchingChannelDialog_Load);
            this.mainTableLayoutPanel.ResumeLayout (false);
            this.messageTableLayoutPanel.ResumeLayout (false);
            ((ISupportInitialize)(this.pictureBox)).EndInit ();
            this.ResumeLayout (false);

        }
        private TableLayoutPanel mainTableLayoutPanel;
        private TableLayoutPanel messageTableLayoutPanel;
        private PictureBox pictureBox;
        private ListBox listBox;
        private Button okButton;
        private Label messageLabel;
        #endregion
    }
}
