// Stand-in for the outside control library's namespace Infoking.Common.Windows.Control, which
// can't be had here: only the members that the screen calls, on the plain WinForms controls.
namespace Infoking.Common.Windows.Control
{
	public class IKPanel : System.Windows.Forms.Panel
	{
	}

	public class IKGroupBox : System.Windows.Forms.GroupBox
	{
	}

	public class IKButton : System.Windows.Forms.Button
	{
	}

	public class IKLabel : System.Windows.Forms.Label
	{
	}
}
