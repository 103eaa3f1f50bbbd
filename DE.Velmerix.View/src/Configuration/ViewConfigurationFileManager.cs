/*
 * Saves and loads view setups as Unicode XML files and guards each one with an MD5 identifier. A
 * setup holds the diagram display options, the diagrams, and the channels in each diagram. Saving
 * turns a ViewSaveParameter built from the diagram tree into a ViewConfigurationType, stores the
 * hash of a byte sequence derived from its values in Identifier, and serializes it. Loading
 * deserializes with validation against the schema file, recomputes the hash, and throws
 * ContentModifiedByUserException when it differs. The target directory and the schema file are
 * instance state that callers set through the properties before saving by name or loading.
 */
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Data;
using DE.Velmerix.View.Data.ViewConfiguration;
using DE.Velmerix.View.Exceptions;
using DE.Velmerix.View.Objects;
using DE.Velmerix.View.Properties;
using DE.Velmerix.View.Utilities;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace DE.Velmerix.View.Configuration
{
    public class ViewConfigurationFileManager : Singleton<ViewConfigurationFileManager>
    {
        /// <summary>
        /// method
        /// </summary>
        /// <param name="viewSaveParameter"></param>
        public void SaveViewConfiguration(DE.Velmerix.View.Data.ViewSaveParameter viewSaveParameter)
        {
            WriteViewConfiguration(viewSaveParameter);
        }

        /// <summary>
        /// Method
        /// </summary>
        /// <param name="viewConfigurationFileInfo"></param>
        /// <returns></returns>
        public DE.Velmerix.View.Data.ViewConfiguration.ViewConfigurationType LoadViewConfiguration(FileSystemInfo viewConfigurationFileInfo)
        {
            // Reading comes first because it replaces a missing Diagram array with an empty one,
            // and the hash check iterates that array.
            ViewConfigurationType viewConfiguration = ReadViewConfiguration(viewConfigurationFileInfo);

            CheckViewConfigurationMD5(viewConfiguration);

            return viewConfiguration;
        }

        /// <summary>
        /// Method
        /// </summary>
        /// <param name="viewSaveParameter"></param>
        /// <returns></returns>
        private static ViewConfigurationType CreateViewConfiguration(DE.Velmerix.View.Data.ViewSaveParameter viewSaveParameter)
        {
            // Only the five display options, each diagram's name, comment and ranges, and each
            // channel's display name and id are stored. Everything else in the tree is dropped.
            ViewConfigurationType viewConfiguration = new ViewConfigurationType()
            {
                Diagrams = new DE.Velmerix.View.Data.ViewConfiguration.DiagramsType()
                {
                    ShowDigitalDisplay = viewSaveParameter.ShowDigitalDisplay,
                    ShowLegend = viewSaveParameter.ShowLegend,
                    ScrollMode = viewSaveParameter.ScrollMode,
                    TimeInterval = viewSaveParameter.TimeInterval,
                    TimeMode = viewSaveParameter.TimeMode
                }
            };

            // The array snapshot and the list Count give the same length, so the loop indices
            // match.
            TreeNodeEx[] diagramNodeList = viewSaveParameter.DiagramTreeNodeList.ToArray();
            viewConfiguration.Diagrams.Diagram = new DE.Velmerix.View.Data.ViewConfiguration.DiagramType[diagramNodeList.Length];

            for (int dIndex = 0; dIndex < viewSaveParameter.DiagramTreeNodeList.Count; dIndex++)
            {
                // Both Specified flags are always true, so both ranges are always written and
                // hashed, even when they are NaN.
                DE.Velmerix.View.Data.ViewConfiguration.DiagramType diagramType = new DE.Velmerix.View.Data.ViewConfiguration.DiagramType()
                {
                    Name = diagramNodeList[dIndex].Text,
                    Comment = diagramNodeList[dIndex].NodeComment,
                    MinimumDisplayRangeSpecified = true,
                    MaximumDisplayRangeSpecified = true,
                    MinimumDisplayRange = diagramNodeList[dIndex].MinimumDisplayRange,
                    MaximumDisplayRange = diagramNodeList[dIndex].MaximumDisplayRange,
                    Channel = new ChannelType[diagramNodeList[dIndex].Nodes.Count]
                };

                TreeNodeCollection channelTreeNodeCollection = diagramNodeList[dIndex].Nodes;

                for (int cIndex = 0; cIndex < channelTreeNodeCollection.Count; cIndex++)
                {
                    ChannelType channel = new ChannelType();
                    // Each channel node's Tag must hold a ChannelBaseType, or the cast throws
                    // InvalidCastException.
                    DE.Velmerix.Interfaces.MeasureDataProvider.ChannelBaseType channelBaseType = (DE.Velmerix.Interfaces.MeasureDataProvider.ChannelBaseType)channelTreeNodeCollection[cIndex].Tag;
                    channel.DisplayName = channelBaseType.DisplayName;
                    channel.ChannelId = channelBaseType.ChannelId;

                    diagramType.Channel[cIndex] = channel;
                }
                viewConfiguration.Diagrams.Diagram[dIndex] = diagramType;
            }

            // The hash is computed before Identifier is set, and CreateByteArray never reads
            // Identifier, so the stored hash does not cover itself.
            string identifier = MD5HashCodeGenerator.GenerateMD5Hash(CreateByteArray(viewConfiguration));

            viewConfiguration.Identifier = identifier;

            return viewConfiguration;
        }

        /// <summary>
        /// Method
        /// </summary>
        /// <param name="viewConfiguration"></param>
        private static void CheckViewConfigurationMD5(ViewConfigurationType viewConfiguration)
        {
            string identifierExpected = viewConfiguration.Identifier;
            string identifierReal = MD5HashCodeGenerator.GenerateMD5Hash(CreateByteArray(viewConfiguration));

            // The comparison is an exact, case-sensitive string match. Editing any hashed value,
            // such as renaming a diagram, changes the hash. Reformatting the XML does not change
            // it, because only the deserialized values are hashed.
            if (!identifierExpected.Equals(identifierReal))
            {
                throw new ContentModifiedByUserException("The configuration file has been modified by user!");
            }
        }

        /// <summary>
        /// Method
        /// </summary>
        /// <param name="viewConfiguration"></param>
        /// <returns></returns>
        private static byte[] CreateByteArray(DE.Velmerix.View.Data.ViewConfiguration.ViewConfigurationType viewConfiguration)
        {
            // The fields are concatenated in a fixed order with no separators or lengths.
            // CreateViewConfiguration and CheckViewConfigurationMD5 share this method, so changing
            // the order or the fields makes every existing file fail the check. Without
            // separators, a name "ab" with an empty comment hashes the same as a name "a" with
            // comment "b".
            List<byte[]> byteArrayList = new List<byte[]>()
            {
                BitConverter.GetBytes(viewConfiguration.Diagrams.ShowDigitalDisplay),
                BitConverter.GetBytes(viewConfiguration.Diagrams.ShowLegend),
                BitConverter.GetBytes(viewConfiguration.Diagrams.ScrollMode),
                BitConverter.GetBytes(viewConfiguration.Diagrams.TimeInterval),
                BitConverter.GetBytes(viewConfiguration.Diagrams.TimeMode)
             };

            foreach (DE.Velmerix.View.Data.ViewConfiguration.DiagramType diagramType in viewConfiguration.Diagrams.Diagram)
            {
                byteArrayList.Add(GetBytesFromString(diagramType.Name));
                byteArrayList.Add(GetBytesFromString(diagramType.Comment));

                // The ranges are included only when flagged as specified. A loaded file without
                // them therefore hashes the same way it did when it was saved.
                if (diagramType.MinimumDisplayRangeSpecified)
                {
                    byteArrayList.Add(BitConverter.GetBytes(diagramType.MinimumDisplayRange));
                }

                if (diagramType.MaximumDisplayRangeSpecified)
                {
                    byteArrayList.Add(BitConverter.GetBytes(diagramType.MaximumDisplayRange));
                }

                // A diagram with no channel elements reads back with a null Channel array and
                // contributes only its name, comment and ranges.
                if (diagramType.Channel != null)
                {
                    foreach (ChannelType channel in diagramType.Channel)
                    {
                        byteArrayList.Add(GetBytesFromString(channel.DisplayName));
                        byteArrayList.Add(GetBytesFromString(channel.ChannelId));
                    }
                }
            }

            // The arrays are flattened in list order into one buffer for hashing.
            byte[] result = byteArrayList.SelectMany(b => b).ToArray<byte>();
            return result;
        }

        /// <summary>
        /// Method
        /// </summary>
        /// <param name="aString"></param>
        /// <returns></returns>
        private static byte[] GetBytesFromString(string aString)
        {
            // The raw UTF-16 code units are copied at two bytes per char, so "AB" becomes four
            // bytes in machine byte order. A null string throws at aString.Length.
            byte[] bytes = new byte[aString.Length * sizeof(char)];
            Buffer.BlockCopy(aString.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// This is the default file name for a new setup: a localized resource name with the
        /// .lorvato extension appended.
        /// </summary>
        public static string NewLorvaToSetupName = Resources.NewLorvaToSetupName + ViewConfigurationFileExtension;

        /// <summary>
        /// The directory name
        /// </summary>
        public const string ViewConfigurationDefaultDirectoryName = "LorvaToSetup";

        /// <summary>
        /// The directory path of the schema file for the view configuration
        /// </summary>
        public const string ViewConfigurationSchemaFileDirectoryName = "Schemata";

        /// <summary>
        /// The file name of the schema file for the view configuration file
        /// </summary>
        public const string ViewConfigurationSchemaFileName = "ViewConfiguration.xsd";

        /// <summary>
        /// The file extension of a view configuration
        /// </summary>
        public const string ViewConfigurationFileExtension = ".lorvato";

        /// <summary>
        /// The string uses the FileDialog.Filter format of description, bar, then pattern.
        /// </summary>
        public const string ViewConfigurationFilterString = "LorvaTo setup files|*.lorvato";

        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// WriteViewConfiguration uses this directory when the save parameter carries no
        /// SpecialFileInfo.
        /// </summary>
        private System.IO.DirectoryInfo viewConfigurationDirectoryInfo;

        public System.IO.DirectoryInfo ViewConfigurationDirectoryInfo
        {
            get { return viewConfigurationDirectoryInfo; }
            set { viewConfigurationDirectoryInfo = value; }
        }
        /// <summary>
        /// ReadViewConfiguration adds this file to the reader's schemas, so it must be set before
        /// LoadViewConfiguration is called.
        /// </summary>
        private System.IO.FileInfo viewConfigurationSchemaFileInfo;

        public System.IO.FileInfo ViewConfigurationSchemaFileInfo
        {
            get { return viewConfigurationSchemaFileInfo; }
            set { viewConfigurationSchemaFileInfo = value; }
        }

        /// <summary>
        /// default constructur
        /// </summary>
        private ViewConfigurationFileManager()
        {
        }

        /// <summary>
        /// Method
        /// </summary>
        /// <param name="viewConfigurationFileInfo"></param>
        /// <returns></returns>
        private ViewConfigurationType ReadViewConfiguration(FileSystemInfo viewConfigurationFileInfo)
        {
            // This instance only supplies the serializer's type and is replaced by the
            // deserialized object.
            Data.ViewConfiguration.ViewConfigurationType viewConfiguration = new Velmerix.View.Data.ViewConfiguration.ViewConfigurationType();

            try
            {
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.IgnoreWhitespace = true;
                readerSettings.IgnoreComments = true;
                readerSettings.ValidationType = ValidationType.Schema;
                // A validation error from this schema is raised during Deserialize.
                readerSettings.Schemas.Add(null, viewConfigurationSchemaFileInfo.FullName);

                using (XmlReader reader = XmlReader.Create(viewConfigurationFileInfo.FullName, readerSettings))
                {
                    XmlSerializer deserializer = new XmlSerializer(viewConfiguration.GetType());

                    viewConfiguration = (DE.Velmerix.View.Data.ViewConfiguration.ViewConfigurationType)deserializer.Deserialize(reader);
                    // A setup saved without diagrams has no Diagram element, which reads back as null.
                    viewConfiguration.Diagrams.Diagram = viewConfiguration.Diagrams.Diagram ?? new DE.Velmerix.View.Data.ViewConfiguration.DiagramType[0];
                }
            }
            catch (InvalidOperationException ioe)
            {
                Logger.Error("The view configuration file '" + viewConfigurationFileInfo.FullName + "' could not loaded!", ioe);
                throw;
            }
            catch (FileNotFoundException fnfe)
            {
                Logger.Error("The view configuration file '" + viewConfigurationFileInfo.FullName + "' could not loaded!", fnfe);
                throw;
            }

            return viewConfiguration;
        }

        /// <summary>
        /// Write the view configuration model to file.
        /// </summary>
        /// <param name="viewSaveParameter"></param>
        private void WriteViewConfiguration(ViewSaveParameter viewSaveParameter)
        {
            // SpecialFileInfo takes precedence. Otherwise the name is combined with the configured
            // directory as given, with no extension added.
            FileInfo viewConfigurationFileInfo = viewSaveParameter.SpecialFileInfo == null ? new FileInfo(Path.Combine(viewConfigurationDirectoryInfo.FullName, viewSaveParameter.ViewConfigurationName)) : viewSaveParameter.SpecialFileInfo;
            XmlWriter writer = null;

            try
            {
                // Building the model inside the try means a failing Tag cast is also logged.
                DE.Velmerix.View.Data.ViewConfiguration.ViewConfigurationType viewConfiguration = CreateViewConfiguration(viewSaveParameter);

                // CloseOutput makes writer.Close below also close the underlying file stream.
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
                {
                    Indent = true,
                    IndentChars = "\t",
                    CloseOutput = true,
                    Encoding = Encoding.Unicode
                };

                // Creating the writer from a path replaces any existing file at that location.
                writer = XmlWriter.Create(viewConfigurationFileInfo.FullName, xmlWriterSettings);

                XmlSerializer serializer = new XmlSerializer(viewConfiguration.GetType());
                serializer.Serialize(writer, viewConfiguration);
            }
            catch (Exception e)
            {
                Logger.Error("The view configuration '" + viewConfigurationFileInfo.FullName + "' can not be written!", e);
                throw;
            }
            finally
            {
                // The writer is closed on success and on failure. It stays null if creating it
                // threw.
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }
    }
}
