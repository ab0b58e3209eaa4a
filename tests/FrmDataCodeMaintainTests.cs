/*
 * Drives the maintenance screen end to end by setting fields and clicking buttons found by name,
 * then checking the grid, the fields or the saved XML file. OpenWithData rewrites that file with
 * four records first, so each test using it starts alike. Click counts the message boxes a button
 * raises, which tells refusals from successes.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using EvtaDor.BizPeri.Client.WinUI;
using Xunit;

public class FrmDataCodeMaintainTests
{
	/// <summary>
	/// The Replace tests read this file back to see what the screen saved.
	/// </summary>
	private static readonly string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BasicData.xml");

	private static T Find<T>(Form form, string name) where T : Control
	{
		// Searches nested containers too and takes the first match; a missing name throws.
		return (T)form.Controls.Find(name, true)[0];
	}

	/// <summary>
	/// Writes a small data file beside the program and opens the screen as Program does.
	/// </summary>
	private static FrmDataCodeMaintain OpenWithData()
	{
		string records = "";
		foreach(string record in new string[] { "供应商 C1009", "客户 C1001", "客户 C1002", "客户 C2001" })
		{
			string[] parts = record.Split(' ');
			// For example "客户 C1001" becomes type 客户, code C1001 and name 名C1001.
			records += "<BasicInfo><Type>" + parts[0] + "</Type><Code>" + parts[1] + "</Code><Name>名" + parts[1] + "</Name><CreateDate>2024-01-01</CreateDate><Creator>张伟</Creator><SuspendDate /><Remark /></BasicInfo>";
		}
		// Overwritten each time, so a code replaced by an earlier test does not carry over.
		File.WriteAllText(dataFile, "<DataCodes>" + records + "</DataCodes>");
		FrmDataCodeMaintain form = new FrmDataCodeMaintain();
		form.Show();
		return form;
	}

	/// <summary>
	/// Clicks a button, closes each message box it opens, and returns how many it opened.
	/// </summary>
	private static int Click(Form form, string button)
	{
		int shown = 0;
		// A forms timer ticks on the UI thread, which keeps pumping while a modal box is open, so
		// a tick can close it.
		using(Timer timer = new Timer())
		{
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// Copied first because closing a form changes OpenForms while it is being walked.
				Form[] open = new Form[Application.OpenForms.Count];
				((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
				foreach(Form box in open)
				{
					if(box != form)
					{
						shown++;
						box.Close();
					}
				}
			};
			// Started before the click, which does not return until its boxes are closed.
			timer.Start();
			Find<Button>(form, button).PerformClick();
		}
		return shown;
	}

	private static FrmDataCodeMaintain SearchCustomers(string code)
	{
		FrmDataCodeMaintain form = OpenWithData();
		Find<ComboBox>(form, "cbType").SelectedIndex = 2;
		Find<Control>(form, "txtCodeOriginal").Text = code;
		Assert.Equal(0, Click(form, "btnSearch"));
		return form;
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

	[Fact]
	public void SearchListsMatchingRecordsOfTheChosenTypeOnly()
	{
		using(FrmDataCodeMaintain form = SearchCustomers("C1"))
		{
			DataGrid grid = Find<DataGrid>(form, "dgBasicInfo");
			// Only C1001 and C1002 have the chosen type and start with C1; C1009 has another type
			// and C2001 another prefix.
			Assert.Equal(2, form.BindingContext[grid.DataSource].Count);
			// The indexer is row then column; column 0 holds the code and column 1 the name.
			Assert.Equal("C1001", grid[0, 0]);
			Assert.Equal("名C1002", grid[1, 1]);
		}
	}

	[Fact]
	public void ClearEmptiesTheCodeTypeAndGrid()
	{
		using(FrmDataCodeMaintain form = SearchCustomers("C1"))
		{
			Click(form, "btnClear");
			Assert.Equal("", Find<Control>(form, "txtCodeOriginal").Text);
			Assert.Equal(-1, Find<ComboBox>(form, "cbType").SelectedIndex);
			Assert.Null(Find<DataGrid>(form, "dgBasicInfo").DataSource);
		}
	}

	[Fact]
	public void ReplaceWritesTheNewCodeOfTheCurrentRecord()
	{
		using(FrmDataCodeMaintain form = SearchCustomers(""))
		{
			DataGrid grid = Find<DataGrid>(form, "dgBasicInfo");
			grid.CurrentRowIndex = 1;
			// A supplier has C1009: only records of the same type count.
			Find<Control>(form, "txtNewCode").Text = "C1009";
			Assert.Equal(0, Click(form, "btnReplace"));
			Assert.Equal("C1009", grid[1, 0]);
			DataSet written = new DataSet();
			written.ReadXml(dataFile);
			// The file order puts C1002 at row 2, after the supplier and C1001; its name must stay
			// and row 3 must not change.
			Assert.Equal("C1009", written.Tables["BasicInfo"].Rows[2]["Code"]);
			Assert.Equal("名C1002", written.Tables["BasicInfo"].Rows[2]["Name"]);
			Assert.Equal("C2001", written.Tables["BasicInfo"].Rows[3]["Code"]);
		}
	}

	[Fact]
	public void CancelEmptiesTheNewCode()
	{
		using(FrmDataCodeMaintain form = OpenWithData())
		{
			Find<Control>(form, "txtNewCode").Text = "C9";
			Click(form, "btnCancel");
			Assert.Equal("", Find<Control>(form, "txtNewCode").Text);
		}
	}

	[Fact]
	public void SearchWithNoTypeIsRefused()
	{
		using(FrmDataCodeMaintain form = OpenWithData())
		{
			Assert.Equal(1, Click(form, "btnSearch"));
			Assert.Null(Find<DataGrid>(form, "dgBasicInfo").DataSource);
		}
	}

	[Fact]
	public void ReplaceIsRefusedWithAnEmptyOrTakenCode()
	{
		using(FrmDataCodeMaintain form = SearchCustomers(""))
		{
			string before = File.ReadAllText(dataFile);
			// First refusal: the new code is still empty.
			Assert.Equal(1, Click(form, "btnReplace"));
			Find<Control>(form, "txtNewCode").Text = "C2001";
			// Second refusal: another record of the same type already has C2001.
			Assert.Equal(1, Click(form, "btnReplace"));
			Assert.Equal(before, File.ReadAllText(dataFile));
			Assert.Equal("C1001", Find<DataGrid>(form, "dgBasicInfo")[0, 0]);
		}
	}
}
