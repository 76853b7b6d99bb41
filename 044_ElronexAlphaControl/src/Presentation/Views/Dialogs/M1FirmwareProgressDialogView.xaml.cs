using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.Dialogs
{
	public partial class M1FirmwareProgressDialogView : UserControl
	{
	}
}
