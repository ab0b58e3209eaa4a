using System.Windows.Forms;
using EvtaDor.BizPeri.Client.WinUI;
using Xunit;

public class FrmDataCodeMaintainTests
{
	private static T Find<T>(Form form, string name) where T : Control
	{
		return (T)form.Controls.Find(name, true)[0];
	}

	[Fact]
	public void ScreenOpensWithItsIconAndControls()
	{
		using(FrmDataCodeMaintain form = new FrmDataCodeMaintain())
		{
			form.Show();
			Assert.NotNull(form.Icon);
			Assert.Equal(4, Find<ComboBox>(form, "cbType").Items.Count);
			Assert.Equal("查找", Find<Button>(form, "btnSearch").Text);
			Assert.Equal("资料查找结果", Find<DataGrid>(form, "dgBasicInfo").CaptionText);
		}
	}
}
