namespace Elronex.AlphaControl.Presentation.Views.TagWriter
{
    /// <summary>
    /// Command parameters of the G1 tag view's buttons, one per button.
    /// </summary>
    public enum G1TagSubViewType
    {
        EditTag,
        SavedTag,
        CreateTag,
        ResetTag,
        ReadFromTagGrid,
        WriteToTag
    }
}
