/*
 * Names the window placements offered. ProgramPlugin turns each value except Default into a part
 * of the screen's working area, while Default leaves windows unmoved.
 */
using System.Runtime.Serialization;

namespace AKProgramPlugin.WindowPosition
{
    [DataContract(Namespace = "")]
    public enum MonitorPosition
    {
        [EnumMember]
        Default,
        [EnumMember]
        FullScreen,
        [EnumMember]
        Left,
        [EnumMember]
        Right,
        [EnumMember]
        Top,
        [EnumMember]
        Bottom,
        [EnumMember]
        TopLeft,
        [EnumMember]
        TopRight,
        [EnumMember]
        BottomLeft,
        [EnumMember]
        BottomRight
    }
}
