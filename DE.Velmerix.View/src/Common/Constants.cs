/*
 * Collects compile-time limits and, for a set of icons, their image names and image indexes.
 * Because these values are const, they are copied into each calling assembly when it is built.
 */
namespace DE.Velmerix.View.Common
{
  public sealed class Constants
  {
    /// <summary>Maximum number of diagram views.</summary>
    public const int MaximumDiagramViewCount = 8;
    /// <summary>
    /// This is separate from DiagramProperties.MaximumChannelCount, which is 8; the two limits are
    /// independent constants.
    /// </summary>
    public const int MaximumChannelCount = 64;

    public const string Devices_ImageName = "icon_show_devices";
    public const string Diagrams_ImageName = "icon_show_diagrams";
    public const string Diagram_ImageName = "icon_graph";
    public const string New_Diagram_ImageName = "icon_graph_add";
    public const string Delete_ImageName = "icon_delete";
    public const string Expand_ImageName = "icon_expand";
    public const string Expand_All_ImageName = "icon_expand_all";
    public const string Collapse_ImageName = "icon_collapse";
    public const string Edit_Text_ImageName = "icon_edit_text";
    public const string Edit_Comment_ImageName = "icon_edit_comment";
    public const string Edit_Display_Range_ImageName = "icon_edit_display_range";

    /// <summary>
    /// Indexes repeat: Devices, Diagrams and New_Diagram are all 0, and Diagram and Delete are both
    /// 1, so an index alone does not identify one image name.
    /// </summary>
    public const int Devices_ImageIndex = 0;
    public const int Diagrams_ImageIndex = 0;
    public const int Diagram_ImageIndex = 1;
    public const int New_Diagram_ImageIndex = 0;
    public const int Delete_ImageIndex = 1;
    public const int Expand_ImageIndex = 2;
    public const int Expand_All_ImageIndex = 3;
    public const int Collapse_ImageIndex = 4;
    public const int Edit_Text_ImageIndex = 5;
    public const int Edit_Comment_ImageIndex = 6;
    public const int Edit_Display_Range_ImageIndex = 7;
    }
}
