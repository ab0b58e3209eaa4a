/*
 * Starts the application with the data-code maintenance screen as its main window.
 */
using System;
using System.Windows.Forms;

namespace EvtaDor.BizPeri.Client.WinUI
{
	public class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new FrmDataCodeMaintain());
		}
	}
}
