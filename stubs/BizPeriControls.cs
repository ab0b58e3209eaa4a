// Stand-in for the outside control library's namespace Infoking.BizPeri.Windows.Control, which
// can't be had here: only the members that the screen calls, on the plain WinForms controls.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infoking.BizPeri.Windows.Control
{
	public class IKComboBoxEx : ComboBox
	{
	}

	public class IKDataGridTableStyle : DataGridTableStyle
	{
	}

	public class IKDataGridTextBoxColumn : DataGridTextBoxColumn
	{
	}

	/// <summary>
	/// A label whose background is a left-to-right gradient from StartColor to EndColor.
	/// </summary>
	public class IKGradualLabel : Label
	{
		private Color startColor = SystemColors.Control;
		private Color endColor = SystemColors.Control;

		public IKGradualLabel(IContainer container)
		{
			container.Add(this);
		}

		public Color StartColor
		{
			get { return this.startColor; }
			set { this.startColor = value; this.Invalidate(); }
		}

		public Color EndColor
		{
			get { return this.endColor; }
			set { this.endColor = value; this.Invalidate(); }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			using(LinearGradientBrush brush = new LinearGradientBrush(this.ClientRectangle, this.startColor, this.endColor, LinearGradientMode.Horizontal))
			{
				e.Graphics.FillRectangle(brush, this.ClientRectangle);
			}
		}
	}

	/// <summary>
	/// A text box with a small button at its right.
	/// </summary>
	public class IKTextButton : UserControl
	{
		private TextBox textBox = new TextBox();
		private Button button = new Button();

		public IKTextButton()
		{
			this.textBox.Dock = DockStyle.Fill;
			this.button.Dock = DockStyle.Right;
			this.button.Width = 20;
			this.button.Text = "...";
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.button);
		}

		public bool ButtonVisible
		{
			get { return this.button.Visible; }
			set { this.button.Visible = value; }
		}

		public bool ReadOnly
		{
			get { return this.textBox.ReadOnly; }
			set { this.textBox.ReadOnly = value; }
		}

		public override string Text
		{
			get { return this.textBox.Text; }
			set { this.textBox.Text = value; }
		}
	}

	/// <summary>
	/// A DataGrid that, with ShowRowIndex set, shows each row's number in its row header,
	/// counting from RowBeginIndex.
	/// </summary>
	public class IKDataGridEx : DataGrid
	{
		private bool showRowIndex;
		private int rowBeginIndex;
		private bool rowHeaderCheck;
		private string noMember;

		public bool ShowRowIndex
		{
			get { return this.showRowIndex; }
			set { this.showRowIndex = value; this.Invalidate(); }
		}

		public int RowBeginIndex
		{
			get { return this.rowBeginIndex; }
			set { this.rowBeginIndex = value; this.Invalidate(); }
		}

		public bool RowHeaderCheck
		{
			get { return this.rowHeaderCheck; }
			set { this.rowHeaderCheck = value; }
		}

		public string NoMember
		{
			get { return this.noMember; }
			set { this.noMember = value; }
		}

		protected override void OnLeave(System.EventArgs e)
		{
			// Mono's DataGrid ends the edit of its list on leaving, and fails when it is bound to none.
			if(this.ListManager != null)
			{
				base.OnLeave(e);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if(!this.showRowIndex || !this.RowHeadersVisible || this.ListManager == null)
			{
				return;
			}
			for(int row = 0; row < this.ListManager.Count; row++)
			{
				Rectangle cell = this.GetCellBounds(row, 0);
				Rectangle header = new Rectangle(cell.X - this.RowHeaderWidth, cell.Y, this.RowHeaderWidth, cell.Height);
				TextRenderer.DrawText(e.Graphics, (row + this.rowBeginIndex).ToString(), this.Font, header, this.HeaderForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
			}
		}
	}
}
