#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using DE.Velmerix.View.Common;
using DE.Velmerix.View.Data;
using DE.Velmerix.View.Logic;
using DE.Velmerix.View.Properties;

#endregion

namespace DE.Velmerix.View.GUI.Controls.Dialogs
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Form class - Dispose is called in the base class.")]
    public class LorvaToSettingsDialog : Form
    {
        #region Constructor
        public LorvaToSettingsDialog ()
        {
            InitializeComponent ();
            SilentCancelServiceProvider.SetProvider (settingsPropertyGrid);
        }
        #endregion
        #region Windows Forms Designer generated code
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "MessageALS.DE.Velmerix.GUI.Dialogs.Logging.dll.SmartDisplay.SmartLogging.DelimiterSelectionDialog.WriteInfo(System.String)", Justification = "String is a locale neutral.")]
        private void InitializeComponent ()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LorvaToSettingsDialog));
            settingsPropertyGrid = new PropertyGrid();
            mainTableLayoutPanel = new TableLayoutPanel();
            subTableLayoutPanel = new TableLayoutPanel();
            okButton = new Button();
            cancelButton = new Button();
            resetButton = new Button();
            mainTableLayoutPanel.SuspendLayout();
            subTableLayoutPanel.SuspendLayout();
            SuspendLayout();
            //
            // SettingsPropertyGrid
            //
            resources.ApplyResources (settingsPropertyGrid, "settingsPropertyGrid");
            settingsPropertyGrid.LineColor = SystemColors.ControlDark;
            settingsPropertyGrid.Name = "settingsPropertyGrid";
            settingsPropertyGrid.PropertySort = PropertySort.Categorized;
            //
            // MainTableLayoutPanel
            //
            resources.ApplyResources (mainTableLayoutPanel, "mainTableLayoutPanel");
            mainTableLayoutPanel.Controls.Add (settingsPropertyGrid, 0, 0);
            mainTableLayoutPanel.Controls.Add (subTableLayoutPanel, 0, 1);
            mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            //
            // SubTableLayoutPanel
            //
            resources.ApplyResources (subTableLayoutPanel, "subTableLayoutPanel");
            subTableLayoutPanel.Controls.Add (okButton, 0, 0);
            subTableLayoutPanel.Controls.Add (cancelButton, 2, 0);
            subTableLayoutPanel.Controls.Add (resetButton, 1, 0);
            subTableLayoutPanel.Name = "subTableLayoutPanel";
            //
            // okButton
            //
            resources.ApplyResources (okButton, "okButton");
            okButton.Name = "okButton";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler (okButton_Click);
            //
            // cancelButton
            //
            resources.ApplyResources (cancelButton, "cancelButton");
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new EventHandler (cancelButton_Click);
            //
            // resetButton
            //
            resources.ApplyResources (resetButton, "resetButton");
            resetButton.Name = "resetButton";
            resetButton.UseVisualStyleBackColor = true;
            resetButton.Click += new EventHandler (resetButton_Click);
            //
            // LorvaTo SettingsDialog
            //
            resources.ApplyResources (this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add (mainTableLayoutPanel);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LorvaToSettingsDialog";
            SizeGripStyle = SizeGripStyle.Show;
            TopMost = true;
            Shown += new EventHandler (SettingsDialog_Shown);
            mainTableLayoutPanel.ResumeLayout (false);
            subTableLayoutPanel.ResumeLayout (false);
            ResumeLayout (false);
        }
        #endregion

        #region Components
        private IContainer components;
        #endregion

        #region Component Designer Generated Code
        private PropertyGrid settingsPropertyGrid;
        private TableLayoutPanel mainTableLayoutPanel;
        private TableLayoutPanel subTableLayoutPanel;
        private Button okButton;
        private Button cancelButton;
        private Button resetButton;

        #endregion
        #region component Property
        public PropertyGrid SettingsPropertyGrid
        {
            get { return settingsPropertyGrid; }
            set { settingsPropertyGrid = value; }
        }

        public TableLayoutPanel MainTableLayoutPanel
        {
            get { return mainTableLayoutPanel; }
            set { mainTableLayoutPanel = value; }
        }

        public TableLayoutPanel SubTableLayoutPanel
        {
            get { return subTableLayoutPanel; }
            set { subTableLayoutPanel = value; }
        }

        public Button OkButton
        {
            get { return okButton; }
            set { okButton = value; }
        }

        public Button CancelButton
        {
            get { return cancelButton; }
            set { cancelButton = value; }
        }
        #endregion
        
        #region Data Store Object Property
        public LorvaToSettings LorvaToSettings {
            set { settingsPropertyGrid.SelectedObject = value;}
            get { return (LorvaToSettings)settingsPropertyGrid.SelectedObject;}
        }
        #endregion
        
        #region EventHandler
        /// <summary>
        /// Event handler when the settings dialog is shown.
        /// This method sets the focus in the dialog.
        /// </summary>
        /// <param name="sender"> The calling control. </param>
        /// <param name="e"> The event arguments. </param>
        private void SettingsDialog_Shown (object sender, EventArgs e)
        {
            cancelButton.Focus ();
        }
		
        /// <summary>
        /// Event handler for clicking on the OK button. 
        /// This method closes the dialog box and sets the DialogResult property to OK.
        /// </summary>
        /// <param name="sender"> The calling control. </param>
        /// <param name="e"> The event arguments. </param>
        private void okButton_Click (object sender, EventArgs e)
        {
            Close ();
            DialogResult = DialogResult.OK;	 
        }
		 
        /// <summary>
        /// Event handler for clicking on the Cancel button. 
        /// This method closes the dialog box and sets the DialogResult property to Cancel.
        /// </summary>
        /// <param name="sender"> The calling control. </param>
        /// <param name="e"> The event arguments. </param>
        private void cancelButton_Click (object sender, EventArgs e)
        {
            Close ();
            DialogResult = DialogResult.Cancel;
        }	

        /// <summary>
        /// Event handler for clicking on the Reset button.
        /// This method resets the PropertyGrid control to its default values
        /// </summary>
        /// <param name="sender">The calling control</param>
        /// <param name="e">The event arguments</param>
        private void resetButton_Click (object sender, EventArgs e)
        {
            LorvaToSettings lorvatoSettings = Singleton<LorvaToSettingsManager>.Instance.GetLorvaToDefaultSettings ();
            settingsPropertyGrid.SelectedObject = lorvatoSettings;
        }
          #endregion
          
          #region Disposable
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
    }
}
