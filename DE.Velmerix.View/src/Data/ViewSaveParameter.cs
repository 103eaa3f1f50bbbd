using System.Collections.Generic;

using System.IO;

using DE.Velmerix.View.Objects;

namespace DE.Velmerix.View.Data
{
  /// <summary>
  /// Carries the state of a view layout between the view and whatever saves it; holds no logic of
  /// its own.
  /// </summary>
  public sealed class ViewSaveParameter
  {
    #region Properties

    /// <summary>Configuration name.</summary>
    public string ViewConfigurationName { get; set; }

    /// <summary>Information of special file if user switched off notification about file.</summary>
    public FileInfo SpecialFileInfo { get; set; }

    /// <summary>Node list of dropped nodes.</summary>
    public List<TreeNodeEx> DiagramTreeNodeList { get; set; }
    public bool ShowDigitalDisplay { get; set; }
    public bool ShowLegend { get; set; }
    /// <summary>
    /// Stored as an unsigned number to match the XML attribute of the same name.
    /// </summary>
    public uint ScrollMode { get; set; }
    public uint TimeInterval { get; set; }
    public uint TimeMode { get; set; }

    #endregion
  }
}
