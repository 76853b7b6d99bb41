using Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.PersonnelTags;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag.ResourceAssignmentTags
{
    /// <summary>
    /// Cell of a tag row, as on the personnel tag list.
    /// </summary>
    public class ResourceAssignmentRowContentLoader : PersonnelRowContentLoader
    {
    }

    /// <summary>
    /// Loaded action of the tag list, as on the personnel tag list.
    /// </summary>
    public class ResourceAssignmentTagEvents : PersonnelTagEvents
    {
    }
}
