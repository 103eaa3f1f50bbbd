/*
 * Holds the display and printing options that the settings dialog edits through a PropertyGrid,
 * with localized categories, names and descriptions attached as attributes. Enum and boolean
 * properties go through nested converters that show localized or Description-attribute text
 * instead of raw values. The text setters reject bad input by showing a message box and returning
 * early, so the old value stays. The image and PDF directory setters instead call VerifyFile or
 * VerifyDirectory, which show a message box and then throw. The nested editors open file or folder
 * dialogs that feed those setters.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;

using DE.Velmerix.View.Common;
using DE.Velmerix.View.Properties;
using DE.Velmerix.View.Utilities;

namespace DE.Velmerix.View.Data
{
    /// <summary>
    /// CategoryAttribute with a built in localization support.
    /// </summary>
    class CategoryAttributeI18N : CategoryAttribute
    {
        /// <summary>
        /// The resource lookup runs when the attribute is constructed, so the category text follows
        /// the UI culture current at that moment.
        /// </summary>
        public CategoryAttributeI18N (String resourceId)
            : base (Resources.ResourceManager.GetString (resourceId))
        {
            // Nothing to do.
        }
    }

    public sealed class LorvaToSettings
    {
        #region Constants

        /// <summary>
        /// A 48-character title is accepted; a 49-character one is refused by the DocumentTitle
        /// setter.
        /// </summary>
        public const int MaximumDocumentTitleCharacters = 48;
        /// <summary>
        /// Same bound as the title, enforced in the DocumentEditor setter after the empty check.
        /// </summary>
        public const int MaximumDocumentEditorCharacters = 48;
        /// <summary>
        /// Includes the leading dot because it is compared against the result of Path.GetExtension
        /// in VerifyFile.
        /// </summary>
        public const string ValidImageFileExtension = ".png";
        #endregion
        #region Attributes
        
        private bool showLegend;
        private bool showDigitalDisplay;
        private ScrollModeType scrollMode;
        private TimeIntervalType timeInterval;
        private TimeModeType timeMode;
        private string documentTitle;
        private string documentEditor;
        /// <summary>
        /// Null means no company image; the setter turns an empty string into null.
        /// </summary>
        private string companyImageFileName;
        /// <summary>
        /// Only ever assigned a path that passed VerifyDirectory, or left at its default.
        /// </summary>
        private string pdfDirectory;

        #endregion

        #region Properties
        /// <summary>
        /// LorvaToEnumConverter makes the grid list and accept the enum members' Description texts
        /// instead of their identifiers.
        /// </summary>
        [Browsable (true)]
        [ReadOnly (false)]
        [Required]
        [CategoryAttributeI18N ("Setting_Display_Category")]
        [DisplayNameAttributeI18N ("Settign_DisplayName_Scrol_Mode")]
        [DescriptionAttributeI18N ("Setting_Description_Scrol_Mode")]
        [TypeConverter (typeof (LorvaToEnumConverter))]    
        public ScrollModeType ScrollMode
        {
            get { return scrollMode; }
            set { scrollMode = value; }
        }
        
        [Browsable (true)]
        [ReadOnly (false)]
        [Required]
        [CategoryAttributeI18N ("Setting_Display_Category")]
        [DescriptionAttributeI18N ("Setting_TimeInterval_Description")] 
        [DisplayNameAttributeI18N ("Setting_DisplayName_TimeInterval")]

        [TypeConverter (typeof (LorvaToEnumConverter))]
        public TimeIntervalType TimeInterval
        {
            get { return timeInterval; }
            set { timeInterval = value; }
        }

        [Browsable (true)]
        [ReadOnly (false)]
        [Required]
        [CategoryAttributeI18N ("Setting_Display_Category")]
        [DisplayNameAttributeI18N ("Setting_DisplayName_TimeMode")]
        [DescriptionAttributeI18N ("Setting_TimeMode_Description")]
        [TypeConverter (typeof (LorvaToEnumConverter))]
        public TimeModeType TimeMode
        {
            get
            {
                return timeMode;
            }
            set
            {
                timeMode = value;
            }
        }

        [Browsable (true)]
        [ReadOnly (false)]
        [Required]
        [CategoryAttributeI18N ("Setting_Display_Category")]
        [DisplayNameAttributeI18N ("Setting_DisplayName_Digital")]
        [DescriptionAttributeI18N ("Setting_Description_ShowDigital")]
        [TypeConverter (typeof (LorvaToBooleanConverter))]
        public Boolean ShowDigitalDisplay
        {
            get { return showDigitalDisplay; }
            set { showDigitalDisplay = value; }
        }

        [Browsable (true)]
        [ReadOnly(false)]
        [Required]
        [CategoryAttributeI18N ("Setting_Display_Category")]
        [DisplayNameAttributeI18N ("Setting_DisplayName_Legend")]
        [DescriptionAttributeI18N ("Setting_Description_Legend")]        
        [TypeConverter (typeof (LorvaToBooleanConverter))]
        public Boolean ShowLegend
        {
            get { return showLegend; }
            set { showLegend = value; }
        }

        [Browsable (true)]
        [ReadOnly (false)]
        [Required]
        [CategoryAttributeI18N ("Setting_Printing_Category")]
        [DescriptionAttributeI18N ("Setting_Description_PrintingTitle")]    
        [DisplayNameAttributeI18N ("Setting_DisplayName_DocumentTitle")]
        public string DocumentTitle
        {
            get
            {
                return documentTitle;
            }
            set
            {
                // Over-long input shows a warning and returns before the assignment, so the
                // property keeps its previous title.
                if (value.Length > MaximumDocumentTitleCharacters) {
                    string msg = GetResourceValue ("Document_Title_Exceed_48_Char");
                    string title = GetResourceValue ("Edit_Document_Title");
                    MessageBox.Show (msg, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }								
                documentTitle = value;
            }
        }

        [Browsable (true)]
        [ReadOnly (false)]
        [Required]
        [CategoryAttributeI18N ("Setting_Printing_Category")]        
        [DisplayNameAttributeI18N ("Setting_DisplayName_DocumentEditor")]	
        [DescriptionAttributeI18N ("Setting_Description_DocumentEditor")]
        
        public string DocumentEditor
        {
            get
            {
                return documentEditor;
            }
            set
            {								
                // Fetched once up front so both rejection messages share the same caption.
                string title = GetResourceValue ("Edit_Document_Title");
                // Only the exact empty string is refused here; whitespace-only text passes and is
                // stored.
                if (value ==  string.Empty) {
                    MessageBox.Show (GetResourceValue ("MsgBox_Error_EmptyEditor"), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Check the length					
                if (value.Length > MaximumDocumentEditorCharacters) {
                    MessageBox.Show (Resources.ResourceManager.GetString ("MsgBox_Error_Editor_48Char"), title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }                
                documentEditor = value;
            }
        }

        [Browsable (true)]
        [ReadOnly (false)]
        [CategoryAttributeI18N ("Setting_Printing_Category")]        
        [DisplayNameAttributeI18N ("Setting_DisplayName_CompanyImage")]
        [DescriptionAttributeI18N ("Setting_Description_CompanyImage")]
        [Editor (typeof (ImageFileNameEdior), typeof(UITypeEditor))]
        public string CompanyImageFileName
        {
            get
            {
                return companyImageFileName;
            }
            set
            {
                // Clearing the field stores null and skips VerifyFile, so removing the image never
                // shows a dialog.
                if (String.IsNullOrEmpty (value))  {
                    companyImageFileName = null;
                    return;
                }

                // VerifyFile either returns true or throws, so a rejected file leaves the stored
                // name unchanged because the exception skips the assignment.
                if (VerifyFile (value))  {
                    companyImageFileName = value;    
                }
            }
        }

        [Browsable (true)]
        [ReadOnly (false)]
        [Required]
        [CategoryAttributeI18N ("Setting_Printing_Category")]
        [DisplayNameAttributeI18N ("Setting_DisplayName_PDF_Directory")]
        [DescriptionAttributeI18N ("Setting_Description_PDF_Directory")]
        [Editor (typeof (PDFDirectoryFolderNameEditor), typeof(UITypeEditor))]
        public string PDFDirectory
        {
            get
            {
                return pdfDirectory;
            }
            set
            {
                // Unlike the image, an empty value is not allowed: VerifyDirectory throws for it,
                // so the directory cannot be cleared.
                if (VerifyDirectory (value))  {
                    pdfDirectory = value;    
                }
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Returns the resource object with the given key name.
        /// </summary>
        /// <param name="resourceKey">
        /// The key name of the resource object.
        /// </param>
        /// <returns>
        /// The resource object corresponding to the given key,
        /// or null if no such object could be found.
        /// </returns>
        public static string GetResourceValue (string resourceKey)
        {
            // ResourceManager.GetString uses the current UI culture and returns null when the key
            // does not exist.
            return Resources.ResourceManager.GetString (resourceKey);
        }

        /// <summary>
        /// Verifies if the directory is defined and exists in the file system.
        /// </summary>
        /// <param name="directory">
        /// Name of the directory that should be verified.
        /// </param>
        /// <returns>
        /// Returns true of the directory exists and false otherwise.
        /// </returns>
        private static bool VerifyDirectory (string directory)
        {
            // Checks run in order (empty, existence, write access), and each failure shows its
            // message before throwing a different exception type, so true is returned only when
            // all three pass.
            string title = GetResourceValue ("MsgBox_Title_Error_Select_PDF_Directory");
            if (String.IsNullOrEmpty (directory))  {
                MessageBox.Show (GetResourceValue ("MsgBox_Error_PDF_Directory_Empty"), title, 
                                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new ArgumentException ();
            }

            // Directory.Exists also returns false for a malformed path or one the process cannot
            // inspect, which lands in this same branch.
            if (!Directory.Exists (directory))  {
                // The directory path is passed as the format argument of the localized message.
                MessageBox.Show (string.Format (GetResourceValue ("MsgBox_Error_Dir_Not_Exist"), directory), title, 
                                                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new DirectoryNotFoundException ();
            }

            // Reached only for an existing directory, so the write-access helper never sees a
            // missing path.
            if (!FileDirectoryHelper.CheckDirectoryWriteAccess (directory))  {
                MessageBox.Show (string.Format (GetResourceValue ("MsgBox_Error_No_Write_Access"), directory), title, 
                                                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new UnauthorizedAccessException ();
            }
            return true;
        }

        /// <summary>
        /// Verifies if the file defined by fileName exists and whether the file type
        /// is supported by the application. Only .png images are supported.
        /// </summary>
        /// <param name="fileName">
        /// Total path and file name of the file that should be verified.
        /// </param>
        /// <returns>
        /// Returns true if the file exists and has a file type supported by 
        /// the application. Returns false otherwise.
        /// </returns>			
        private static bool VerifyFile (string fileName)
        {
            // File.Exists returns false for null or empty names, but the setter already filters
            // those out before calling here.
            string title = GetResourceValue ("MsgBox_Error_SelectCompanyImage");
            if (!File.Exists (fileName)) {
                MessageBox.Show (string.Format (GetResourceValue ("MsgBox_Error_Image_Not_Exist"), fileName), title, 
                                                               MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new FileNotFoundException ();
            }	
            // For "logo.png" this yields ".png" and passes; "logo.png.bak" yields ".bak", and a
            // name without an extension yields an empty string, so both fall through to the error.
            string fileExtension = Path.GetExtension (fileName);

            // The comparison ignores case, so "logo.png" and "logo.PNG" both pass.
            if (fileExtension != null && fileExtension.Equals (ValidImageFileExtension, StringComparison.OrdinalIgnoreCase)) {
                return true;
            }
            MessageBox.Show (string.Format (GetResourceValue ("MsgBox_Error_ImageNotValid"), fileName), title, 
                                           MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Thrown after the message box so the caller's assignment is skipped.
            throw new ArgumentOutOfRangeException ();
        }
        #endregion

        #region TypeConverter
        /// <summary>
        /// Type converter that is returning localized yes/no texts instead
        /// of plain boolean values.
        /// </summary>
        private sealed class LorvaToBooleanConverter : BooleanConverter
        {
            /// <summary>
            /// Culture and destType are ignored; value is cast to Boolean, so true renders as the
            /// localized "Yes" text and false as "No".
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
            {
                string yes = Resources.ResourceManager.GetString ("Yes");
                string no = Resources.ResourceManager.GetString ("No");
                return (Boolean)value ? yes: no;
            }

            /// <summary>
            /// The comparison is exact and case-sensitive against the localized "Yes", so any other
            /// text, including a differently cased yes, converts to false.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                string yes = Resources.ResourceManager.GetString ("Yes");
                return (string)value == yes;
            }
        }

        /// <summary>
        /// String converter that only converts to strings.
        /// </summary>
        private sealed class LorvaToStringConverter : StringConverter
        {
            /// <summary>
            /// No source type is accepted, so this converter only renders values as text.
            /// </summary>
            public override bool CanConvertFrom(ITypeDescriptorContext context,  Type sourceType)
            {
                return false;
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return destinationType == typeof(string);
            }
        }
       
        /// <summary>
        /// Type converter that is returning enum description attributes instead
        /// of plain enum item names.
        /// </summary>
        private sealed class LorvaToEnumConverter : EnumConverter
        {
            /// <summary>
            /// Kept because both conversion directions look up the enum's fields by reflection.
            /// </summary>
            private readonly Type enumType;

            public LorvaToEnumConverter (Type type) : base(type)
            {
                enumType = type; // store the type of enum
            }				
            /// <summary>
            /// Only string targets are reported, matching what ConvertTo produces.
            /// </summary>
            public override bool CanConvertTo (ITypeDescriptorContext context, Type destType)
            {
                return (destType == typeof(string));
            }

            public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
            {
                // Enum.GetName gives the member name for the value, GetField finds that member,
                // and its DescriptionAttribute is read; a member Auto marked
                // [Description("Automatic")] renders as "Automatic". A value that is not a defined
                // member makes GetName return null and GetField throw.
                DescriptionAttribute dna = (DescriptionAttribute)Attribute.GetCustomAttribute (enumType.GetField (Enum.GetName (enumType, value)), typeof (DescriptionAttribute));

                // Members without a Description show their identifier instead.
                if (dna == null)
                    return value.ToString ();

                return dna.Description;
            }

            public override bool CanConvertFrom (ITypeDescriptorContext context, Type srcType)
            {
                return (srcType == typeof(string));
            }
							
            /// <summary>
            /// Text is matched first against Description texts and only then against member names,
            /// so both the displayed label and the raw identifier parse back to the same value.
            /// </summary>
            public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value)		
            {
                // The first field whose Description equals the text exactly wins; fields without
                // the attribute are skipped by the null check.
                FieldInfo matchingField = (from fi in enumType.GetFields ()
                                           let dna = (DescriptionAttribute)Attribute.GetCustomAttribute (fi, typeof (DescriptionAttribute))
                                           where dna != null && (string)value == dna.Description
                                           select fi).FirstOrDefault ();
                if (matchingField != null)
                    return Enum.Parse (enumType, matchingField.Name);

                // Falls back to parsing the text as a member name, case-sensitively; text that
                // matches neither a description nor a member makes Enum.Parse throw
                // ArgumentException.
                return Enum.Parse (enumType, (string)value);
            }
          }
        #endregion

        #region EditUIType
        /// <summary>
        /// Name Editor that handles PNG files
        /// </summary>
        public sealed class ImageFileNameEdior : FileNameEditor
        {            
            /// <summary>
            /// The filter uses the "label|pattern" form and offers only *.png, in line with
            /// ValidImageFileExtension; VerifyFile still checks the extension whatever the dialog
            /// allowed.
            /// </summary>
            private const string ImageFilterString = "Image files|*.png";
            protected override void InitializeDialog (OpenFileDialog openFileDialog)
            {
                // Makes the dialog refuse names of files that do not exist and permits a single
                // selection, so one path is handed to the CompanyImageFileName setter.
                openFileDialog.CheckFileExists = true;
                openFileDialog.Multiselect = false;
                openFileDialog.Filter = ImageFilterString;
            }
        }

        /// <summary>
        /// Directory Editor that handles a specific folder.
        /// </summary>
        public sealed class PDFDirectoryFolderNameEditor : FolderNameEditor
        {
            protected override void InitializeDialog (FolderNameEditor.FolderBrowser folderBrowser)
            {
                // Only the prompt text is set; the chosen folder still goes through
                // VerifyDirectory in the PDFDirectory setter.
                folderBrowser.Description = LorvaToSettings.GetResourceValue ("SelectDirForGeneratedPDF");
            }
        }

        #endregion
    }
}
