using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.G1Tag
{
    // Side sections of the special tags view. The special tags view model holds no data for them,
    // so each is an empty panel in its expander.
    public class G1PassportTextView : UserControl
    {
    }

    public class G1TagOptionsView : UserControl
    {
    }
}
