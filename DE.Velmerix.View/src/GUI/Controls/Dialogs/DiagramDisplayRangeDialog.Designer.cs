using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DE.Velmerix.View.GUI.Controls.Dialogs
{
    partial class DiagramDisplayRangeDialog
    {
        private string DialogTitlePrefix;
        private const string DoubleRegexPattern = @"^[-+]?[0-9]*\.?[0-9]+([eE][-+]?[0-9]+)?$";
        private double _minimumDisplayRange;
        private double _maximumDisplayRange;
        private DiagramControl _diagramControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.ComponentModel.ComponentResourceManager _resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagramDisplayRangeDialog));

        #region Definitions

        private static readonly List<char> AllowedCharacters = new List<char>() {'0','1','2','3','4','5','6','7','8','9', '.', '+', '-', 'e','E' };
        private static readonly Regex DoubleRegex = new Regex(DoubleRegexPattern, RegexOptions.None);
        private static readonly StringBuilder StringBuilder = new StringBuilder();
        #endregion

        #region Properties
        public double MinimumDisplayRange { get => _minimumDisplayRange; set => _minimumDisplayRange = value; }
        public double MaximumDisplayRange { get => _maximumDisplayRange; set => _maximumDisplayRange = value; }
        public DiagramControl DiagramControl { set { _diagramControl = value; } }
        #endregion

        public DiagramDisplayRangeDialog()
        {
            DialogTitlePrefix = _resources.GetString("$this.Text") + " [";
            InitializeComponent();
        }

        /// <summary>
        /// Builds the string to be displayed as the title of the dialog
        /// </summary>
        /// <returns></returns>
        private string BuildDialogTitle()
        {
            StringBuilder.Clear();
            StringBuilder.Append(DialogTitlePrefix);
            StringBuilder.Append(_diagramControl.DiagramText);
            StringBuilder.Append("]");

            return StringBuilder.ToString();
        }

        /// <summary>
        /// Validates the users input from the dialog textboxes
        /// </summary>
        /// <returns>true - inputs are valid otherwise false</returns>
        private bool ValidateUserInput()
        {
            if (!ValidateMaximumDisplayRange())
            {
                return false;
            }

            if (!ValidateMinimumDisplayRange())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the users input from the dialog minimum display range textbox
        /// </summary>
        /// <returns>true - input is valid otherwise false</returns>
        private bool ValidateMinimumDisplayRange()
        {
            bool result = true;

            if (!DoubleRegex.IsMatch(MinimumDisplayRangeTextBox.Text))
            {
                DisplayRangeErrorProvider.SetError(MinimumDisplayRangeTextBox, "Please enter a valid minimum display range!");
                result = false;
            }
            else
            {
                var isMinimumDisplayRangeValid = double.TryParse(MinimumDisplayRangeTextBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double minimumDisplayRange);
                var isMaximumDisplayRangeValid = double.TryParse(MaximumDisplayRangeTextBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double maximumDisplayRange);

                if (!isMinimumDisplayRangeValid)
                {
                    DisplayRangeErrorProvider.SetError(MinimumDisplayRangeTextBox, "Please enter a valid minimum display range!");
                    return false;
                }

                if (!isMaximumDisplayRangeValid)
                {
                    DisplayRangeErrorProvider.SetError(MaximumDisplayRangeTextBox, "Please enter a valid maximum display range!");
                    return false;
                }

                if (minimumDisplayRange >= maximumDisplayRange)
                {
                    DisplayRangeErrorProvider.SetError(MinimumDisplayRangeTextBox, "Minimum display range must be less than maximum display range!");
                    result = false;
                }
                else
                {
                    DisplayRangeErrorProvider.Clear();
                }
            }

            return result;
        }

        /// <summary>
        /// Validates the users input from the dialog maximum display range textbox
        /// </summary>
        /// <returns>true - input is valid otherwise false</returns>
        private bool ValidateMaximumDisplayRange()
        {
            bool result = true;

            if (!DoubleRegex.IsMatch(MaximumDisplayRangeTextBox.Text))
            {
                DisplayRangeErrorProvider.SetError(MaximumDisplayRangeTextBox, "Please enter a valid maximum display range!");
                result = false;
            }
            else
            {
                var isMinimumDisplayRangeValid = double.TryParse(MinimumDisplayRangeTextBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double minimumDisplayRange);
                var isMaximumDisplayRangeValid = double.TryParse(MaximumDisplayRangeTextBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double maximumDisplayRange);

                if (!isMinimumDisplayRangeValid)
                {
                    DisplayRangeErrorProvider.SetError(MinimumDisplayRangeTextBox, "Please enter a valid minimum display range!");
                    return false;
                }

                if (!isMaximumDisplayRangeValid)
                {
                    DisplayRangeErrorProvider.SetError(MaximumDisplayRangeTextBox, "Please enter a valid maximum display range!");
                    return false;
                }

                if (maximumDisplayRange <= minimumDisplayRange)
                {
                    DisplayRangeErrorProvider.SetError(MaximumDisplayRangeTextBox, "Maximum display range must be greater than minimum display range!");
                    result = false;
                }
                else
                {
                    DisplayRangeErrorProvider.Clear();
                }
            }

            return result;
        }

        #region Events
        private void DiagramDisplayRangeDialog_Load(object sender, EventArgs e)
        {
            Text = BuildDialogTitle();

            DisplayRangeErrorProvider.Clear();
            DiagramDisplayRangeDialogOKButton.Enabled = true;

            DiagramDisplayRangeDialogResetButton.Enabled = _diagramControl.HasChannels;

            MinimumDisplayRangeTextBox.Text = Convert.ToString(_minimumDisplayRange, CultureInfo.InvariantCulture);
            MaximumDisplayRangeTextBox.Text = Convert.ToString(_maximumDisplayRange, CultureInfo.InvariantCulture);
        }

        private void DiagramDisplayRangeDialog_Shown(object sender, System.EventArgs e)
        {
            MaximumDisplayRangeTextBox.Focus();
        }

        private void DiagramDisplayRangeDialogOKButton_Click(object sender, System.EventArgs e)
        {
            if (ValidateUserInput())
            {
                double.TryParse(MinimumDisplayRangeTextBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out _minimumDisplayRange);
                double.TryParse(MaximumDisplayRangeTextBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out _maximumDisplayRange);
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.None;
            }
        }

        private void DiagramDisplayRangeDialogResetButton_Click(object sender, EventArgs e)
        {
            DisplayRangeErrorProvider.Clear();
            MinimumDisplayRangeTextBox.Text = Convert.ToString(_diagramControl.CalculateYAxisMinimum(), CultureInfo.InvariantCulture);
            MaximumDisplayRangeTextBox.Text = Convert.ToString(_diagramControl.CalculateYAxisMaximum(), CultureInfo.InvariantCulture);
        }

        private void DiagramDisplayRangeDialogCancelButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        private void MinimumDisplayRangeTextBox_Leave(object sender, EventArgs e)
        {
            ValidateMinimumDisplayRange();
        }

        private void MaximumDisplayRangeTextBox_Leave(object sender, EventArgs e)
        {
            ValidateMaximumDisplayRange();
        }

        private void MaximumDisplayRangeTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!AllowedCharacters.Contains(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void MinimumDisplayRangeTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!AllowedCharacters.Contains(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagramDisplayRangeDialog));
            DisplayRangeMaximumLabel = new Label();
            DisplayRangeMinimumLabel = new Label();
            DiagramDisplayRangeDialogOKButton = new Button();
            DiagramDisplayRangeDialogCancelButton = new Button();
            MaximumDisplayRangeTextBox = new TextBox();
            MinimumDisplayRangeTextBox = new TextBox();
            DisplayRangeErrorProvider = new ErrorProvider(components);
            DiagramDisplayRangeDialogResetButton = new Button();
            ((System.ComponentModel.ISupportInitialize)DisplayRangeErrorProvider).BeginInit();
            SuspendLayout();
            //
            // DisplayRangeMaximumLabel
            //
            resources.ApplyResources(DisplayRangeMaximumLabel, "DisplayRangeMaximumLabel");
            DisplayRangeErrorProvider.SetError(DisplayRangeMaximumLabel, resources.GetString("DisplayRangeMaximumLabel.Error"));
            DisplayRangeErrorProvider.SetIconAlignment(DisplayRangeMaximumLabel, (ErrorIconAlignment)resources.GetObject("DisplayRangeMaximumLabel.IconAlignment"));
            DisplayRangeErrorProvider.SetIconPadding(DisplayRangeMaximumLabel, (int)resources.GetObject("DisplayRangeMaximumLabel.IconPadding"));
            DisplayRangeMaximumLabel.Name = "DisplayRangeMaximumLabel";
            //
            // DisplayRangeMinimumLabel
            //
            resources.ApplyResources(DisplayRangeMinimumLabel, "DisplayRangeMinimumLabel");
            DisplayRangeErrorProvider.SetError(DisplayRangeMinimumLabel, resources.GetString("DisplayRangeMinimumLabel.Error"));
            DisplayRangeErrorProvider.SetIconAlignment(DisplayRangeMinimumLabel, (ErrorIconAlignment)resources.GetObject("DisplayRangeMinimumLabel.IconAlignment"));
            DisplayRangeErrorProvider.SetIconPadding(DisplayRangeMinimumLabel, (int)resources.GetObject("DisplayRangeMinimumLabel.IconPadding"));
            DisplayRangeMinimumLabel.Name = "DisplayRangeMinimumLabel";
            //
            // DiagramDisplayRangeDialogOKButton
            //
            resources.ApplyResources(DiagramDisplayRangeDialogOKButton, "DiagramDisplayRangeDialogOKButton");
            DiagramDisplayRangeDialogOKButton.DialogResult = DialogResult.OK;
            DisplayRangeErrorProvider.SetError(DiagramDisplayRangeDialogOKButton, resources.GetString("DiagramDisplayRangeDialogOKButton.Error"));
            DisplayRangeErrorProvider.SetIconAlignment(DiagramDisplayRangeDialogOKButton, (ErrorIconAlignment)resources.GetObject("DiagramDisplayRangeDialogOKButton.IconAlignment"));
            DisplayRangeErrorProvider.SetIconPadding(DiagramDisplayRangeDialogOKButton, (int)resources.GetObject("DiagramDisplayRangeDialogOKButton.IconPadding"));
            DiagramDisplayRangeDialogOKButton.Name = "DiagramDisplayRangeDialogOKButton";
            DiagramDisplayRangeDialogOKButton.UseVisualStyleBackColor = true;
            DiagramDisplayRangeDialogOKButton.Click += DiagramDisplayRangeDialogOKButton_Click;
            //
            // DiagramDisplayRangeDialogCancelButton
            //
            resources.ApplyResources(DiagramDisplayRangeDialogCancelButton, "DiagramDisplayRangeDialogCancelButton");
            DiagramDisplayRangeDialogCancelButton.DialogResult = DialogResult.Cancel;
            DisplayRangeErrorProvider.SetError(DiagramDisplayRangeDialogCancelButton, resources.GetString("DiagramDisplayRangeDialogCancelButton.Error"));
            DisplayRangeErrorProvider.SetIconAlignment(DiagramDisplayRangeDialogCancelButton, (ErrorIconAlignment)resources.GetObject("DiagramDisplayRangeDialogCancelButton.IconAlignment"));
            DisplayRangeErrorProvider.SetIconPadding(DiagramDisplayRangeDialogCancelButton, (int)resources.GetObject("DiagramDisplayRangeDialogCancelButton.IconPadding"));
            DiagramDisplayRangeDialogCancelButton.Name = "DiagramDisplayRangeDialogCancelButton";
            DiagramDisplayRangeDialogCancelButton.UseVisualStyleBackColor = true;
            DiagramDisplayRangeDialogCancelButton.Click += DiagramDisplayRangeDialogCancelButton_Click;
            //
            // MaximumDisplayRangeTextBox
            //
            resources.ApplyResources(MaximumDisplayRangeTextBox, "MaximumDisplayRangeTextBox");
            DisplayRangeErrorProvider.SetError(MaximumDisplayRangeTextBox, resources.GetString("MaximumDisplayRangeTextBox.Error"));
            DisplayRangeErrorProvider.SetIconAlignment(MaximumDisplayRangeTextBox, (ErrorIconAlignment)resources.GetObject("MaximumDisplayRangeTextBox.IconAlignment"));
            DisplayRangeErrorProvider.SetIconPadding(MaximumDisplayRangeTextBox, (int)resources.GetObject("MaximumDisplayRangeTextBox.IconPadding"));
            MaximumDisplayRangeTextBox.Name = "MaximumDisplayRangeTextBox";
            MaximumDisplayRangeTextBox.KeyPress += MaximumDisplayRangeTextBox_KeyPress;
            MaximumDisplayRangeTextBox.Leave += MaximumDisplayRangeTextBox_Leave;
            //
            // MinimumDisplayRangeTextBox
            //
            resources.ApplyResources(MinimumDisplayRangeTextBox, "MinimumDisplayRangeTextBox");
            DisplayRangeErrorProvider.SetError(MinimumDisplayRangeTextBox, resources.GetString("MinimumDisplayRangeTextBox.Error"));
            DisplayRangeErrorProvider.SetIconAlignment(MinimumDisplayRangeTextBox, (ErrorIconAlignment)resources.GetObject("MinimumDisplayRangeTextBox.IconAlignment"));
            DisplayRangeErrorProvider.SetIconPadding(MinimumDisplayRangeTextBox, (int)resources.GetObject("MinimumDisplayRangeTextBox.IconPadding"));
            MinimumDisplayRangeTextBox.Name = "MinimumDisplayRangeTextBox";
            MinimumDisplayRangeTextBox.KeyPress += MinimumDisplayRangeTextBox_KeyPress;
            MinimumDisplayRangeTextBox.Leave += MinimumDisplayRangeTextBox_Leave;
            //
            // DisplayRangeErrorProvider
            //
            DisplayRangeErrorProvider.ContainerControl = this;
            resources.ApplyResources(DisplayRangeErrorProvider, "DisplayRangeErrorProvider");
            //
            // DiagramDisplayRangeDialogResetButton
            //
            resources.ApplyResources(DiagramDisplayRangeDialogResetButton, "DiagramDisplayRangeDialogResetButton");
            DisplayRangeErrorProvider.SetError(DiagramDisplayRangeDialogResetButton, resources.GetString("DiagramDisplayRangeDialogResetButton.Error"));
            DisplayRangeErrorProvider.SetIconAlignment(DiagramDisplayRangeDialogResetButton, (ErrorIconAlignment)resources.GetObject("DiagramDisplayRangeDialogResetButton.IconAlignment"));
            DisplayRangeErrorProvider.SetIconPadding(DiagramDisplayRangeDialogResetButton, (int)resources.GetObject("DiagramDisplayRangeDialogResetButton.IconPadding"));
            DiagramDisplayRangeDialogResetButton.Name = "DiagramDisplayRangeDialogResetButton";
            DiagramDisplayRangeDialogResetButton.UseVisualStyleBackColor = true;
            DiagramDisplayRangeDialogResetButton.Click += DiagramDisplayRangeDialogResetButton_Click;
            //
            // DiagramDisplayRangeDialog
            //
            AcceptButton = DiagramDisplayRangeDialogOKButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(DiagramDisplayRangeDialogResetButton);
            Controls.Add(MinimumDisplayRangeTextBox);
            Controls.Add(MaximumDisplayRangeTextBox);
            Controls.Add(DiagramDisplayRangeDialogCancelButton);
            Controls.Add(DiagramDisplayRangeDialogOKButton);
            Controls.Add(DisplayRangeMinimumLabel);
            Controls.Add(DisplayRangeMaximumLabel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DiagramDisplayRangeDialog";
            SizeGripStyle = SizeGripStyle.Hide;
            Load += DiagramDisplayRangeDialog_Load;
            Shown += DiagramDisplayRangeDialog_Shown;
            ((System.ComponentModel.ISupportInitialize)DisplayRangeErrorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Label DisplayRangeMaximumLabel;
        private Label DisplayRangeMinimumLabel;
        private Button DiagramDisplayRangeDialogOKButton;
        private Button DiagramDisplayRangeDialogCancelButton;
        private TextBox MaximumDisplayRangeTextBox;
        private TextBox MinimumDisplayRangeTextBox;
        private ErrorProvider DisplayRangeErrorProvider;
        private Button DiagramDisplayRangeDialogResetButton;
    }
}
