/*
 * Lets a user find records of a chosen data type by part of their code, then give the selected
 * record a new code. Each search and each replace rereads BasicData.xml from the program directory
 * into a fresh DataSet. A search deletes the rows that do not match, so the grid is bound only to
 * the matches. A replace checks the new code against all rows of the same type, writes the changed
 * file back, and then updates the selected grid row to match.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infoking.BizPeri.Windows.Control;
using Infoking.Common.Windows.Control;


namespace EvtaDor.BizPeri.Client.WinUI
{
	/// <summary>
	/// FrmDataCodeMaintain 的摘要说明。
	/// </summary>
	public class FrmDataCodeMaintain : System.Windows.Forms.Form
	{
		private IKPanel pnBottom;
		private IKGradualLabel lbTitle;
		private IKPanel pnHeadDetail;
		private IKGroupBox gbNew;
		private IKButton btnCancel;
		private IKButton btnReplace;
		private IKTextButton txtNewCode;
		private IKLabel lbNewCode;
		private IKGroupBox gbOriginal;
		private IKButton btnClear;
		private IKButton btnSearch;
		private IKTextButton txtCodeOriginal;
		private IKComboBoxEx cbType;
		private IKLabel lbCodeOriginal;
		private IKLabel lbType;
		private IKDataGridEx dgBasicInfo;
		private IKDataGridTableStyle ikDataGridTableStyle1;
		private IKDataGridTextBoxColumn ikDataGridTextBoxColumn1;
		private IKDataGridTextBoxColumn ikDataGridTextBoxColumn2;
		private IKDataGridTextBoxColumn ikDataGridTextBoxColumn3;
		private IKDataGridTextBoxColumn ikDataGridTextBoxColumn4;
		private IKDataGridTextBoxColumn ikDataGridTextBoxColumn5;
		private IKDataGridTextBoxColumn ikDataGridTextBoxColumn6;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		public FrmDataCodeMaintain()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmDataCodeMaintain));
			this.pnBottom = new Infoking.Common.Windows.Control.IKPanel();
			this.dgBasicInfo = new Infoking.BizPeri.Windows.Control.IKDataGridEx();
			this.ikDataGridTableStyle1 = new Infoking.BizPeri.Windows.Control.IKDataGridTableStyle();
			this.ikDataGridTextBoxColumn1 = new Infoking.BizPeri.Windows.Control.IKDataGridTextBoxColumn();
			this.ikDataGridTextBoxColumn2 = new Infoking.BizPeri.Windows.Control.IKDataGridTextBoxColumn();
			this.ikDataGridTextBoxColumn3 = new Infoking.BizPeri.Windows.Control.IKDataGridTextBoxColumn();
			this.ikDataGridTextBoxColumn4 = new Infoking.BizPeri.Windows.Control.IKDataGridTextBoxColumn();
			this.ikDataGridTextBoxColumn5 = new Infoking.BizPeri.Windows.Control.IKDataGridTextBoxColumn();
			this.ikDataGridTextBoxColumn6 = new Infoking.BizPeri.Windows.Control.IKDataGridTextBoxColumn();
			this.pnHeadDetail = new Infoking.Common.Windows.Control.IKPanel();
			this.gbNew = new Infoking.Common.Windows.Control.IKGroupBox();
			this.btnCancel = new Infoking.Common.Windows.Control.IKButton();
			this.btnReplace = new Infoking.Common.Windows.Control.IKButton();
			this.txtNewCode = new Infoking.BizPeri.Windows.Control.IKTextButton();
			this.lbNewCode = new Infoking.Common.Windows.Control.IKLabel();
			this.gbOriginal = new Infoking.Common.Windows.Control.IKGroupBox();
			this.btnClear = new Infoking.Common.Windows.Control.IKButton();
			this.btnSearch = new Infoking.Common.Windows.Control.IKButton();
			this.txtCodeOriginal = new Infoking.BizPeri.Windows.Control.IKTextButton();
			this.cbType = new Infoking.BizPeri.Windows.Control.IKComboBoxEx();
			this.lbCodeOriginal = new Infoking.Common.Windows.Control.IKLabel();
			this.lbType = new Infoking.Common.Windows.Control.IKLabel();
			this.lbTitle = new Infoking.BizPeri.Windows.Control.IKGradualLabel(this.components);
			this.pnBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgBasicInfo)).BeginInit();
			this.pnHeadDetail.SuspendLayout();
			this.gbNew.SuspendLayout();
			this.gbOriginal.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnBottom
			// 
			this.pnBottom.AutoScroll = true;
			this.pnBottom.AutoScrollMinSize = new System.Drawing.Size(544, 416);
			this.pnBottom.Controls.Add(this.dgBasicInfo);
			this.pnBottom.Controls.Add(this.pnHeadDetail);
			this.pnBottom.Controls.Add(this.lbTitle);
			this.pnBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnBottom.Location = new System.Drawing.Point(0, 0);
			this.pnBottom.Name = "pnBottom";
			this.pnBottom.Size = new System.Drawing.Size(592, 433);
			this.pnBottom.TabIndex = 0;
			// 
			// dgBasicInfo
			// 
			this.dgBasicInfo.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgBasicInfo.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(142)), ((System.Byte)(187)), ((System.Byte)(242)));
			this.dgBasicInfo.CaptionFont = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.dgBasicInfo.CaptionForeColor = System.Drawing.Color.White;
			this.dgBasicInfo.CaptionText = "资料查找结果";
			this.dgBasicInfo.DataMember = "";
			this.dgBasicInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgBasicInfo.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgBasicInfo.Location = new System.Drawing.Point(0, 184);
			this.dgBasicInfo.Name = "dgBasicInfo";
			this.dgBasicInfo.NoMember = null;
			this.dgBasicInfo.ReadOnly = true;
			this.dgBasicInfo.RowBeginIndex = 1;
			this.dgBasicInfo.RowHeaderCheck = true;
			this.dgBasicInfo.ShowRowIndex = true;
			this.dgBasicInfo.Size = new System.Drawing.Size(592, 249);
			this.dgBasicInfo.TabIndex = 1;
			this.dgBasicInfo.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																									this.ikDataGridTableStyle1});
			// 
			// ikDataGridTableStyle1
			// 
			this.ikDataGridTableStyle1.DataGrid = this.dgBasicInfo;
			this.ikDataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																													this.ikDataGridTextBoxColumn1,
																													this.ikDataGridTextBoxColumn2,
																													this.ikDataGridTextBoxColumn3,
																													this.ikDataGridTextBoxColumn4,
																													this.ikDataGridTextBoxColumn5,
																													this.ikDataGridTextBoxColumn6});
			this.ikDataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.ikDataGridTableStyle1.MappingName = "BasicInfo";
			// 
			// ikDataGridTextBoxColumn1
			// 
			this.ikDataGridTextBoxColumn1.Format = "";
			this.ikDataGridTextBoxColumn1.FormatInfo = null;
			this.ikDataGridTextBoxColumn1.HeaderText = "编码";
			this.ikDataGridTextBoxColumn1.MappingName = "Code";
			this.ikDataGridTextBoxColumn1.Width = 75;
			// 
			// ikDataGridTextBoxColumn2
			// 
			this.ikDataGridTextBoxColumn2.Format = "";
			this.ikDataGridTextBoxColumn2.FormatInfo = null;
			this.ikDataGridTextBoxColumn2.HeaderText = "名称";
			this.ikDataGridTextBoxColumn2.MappingName = "Name";
			this.ikDataGridTextBoxColumn2.Width = 75;
			// 
			// ikDataGridTextBoxColumn3
			// 
			this.ikDataGridTextBoxColumn3.Format = "";
			this.ikDataGridTextBoxColumn3.FormatInfo = null;
			this.ikDataGridTextBoxColumn3.HeaderText = "建档日期";
			this.ikDataGridTextBoxColumn3.MappingName = "CreateDate";
			this.ikDataGridTextBoxColumn3.Width = 85;
			// 
			// ikDataGridTextBoxColumn4
			// 
			this.ikDataGridTextBoxColumn4.Format = "";
			this.ikDataGridTextBoxColumn4.FormatInfo = null;
			this.ikDataGridTextBoxColumn4.HeaderText = "建档人";
			this.ikDataGridTextBoxColumn4.MappingName = "Creator";
			this.ikDataGridTextBoxColumn4.Width = 75;
			// 
			// ikDataGridTextBoxColumn5
			// 
			this.ikDataGridTextBoxColumn5.Format = "";
			this.ikDataGridTextBoxColumn5.FormatInfo = null;
			this.ikDataGridTextBoxColumn5.HeaderText = "暂停日期";
			this.ikDataGridTextBoxColumn5.MappingName = "SuspendDate";
			this.ikDataGridTextBoxColumn5.NullText = "";
			this.ikDataGridTextBoxColumn5.Width = 85;
			// 
			// ikDataGridTextBoxColumn6
			// 
			this.ikDataGridTextBoxColumn6.Format = "";
			this.ikDataGridTextBoxColumn6.FormatInfo = null;
			this.ikDataGridTextBoxColumn6.HeaderText = "备注";
			this.ikDataGridTextBoxColumn6.MappingName = "Remark";
			this.ikDataGridTextBoxColumn6.NullText = "";
			this.ikDataGridTextBoxColumn6.Width = 200;
			// 
			// pnHeadDetail
			// 
			this.pnHeadDetail.Controls.Add(this.gbNew);
			this.pnHeadDetail.Controls.Add(this.gbOriginal);
			this.pnHeadDetail.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnHeadDetail.Location = new System.Drawing.Point(0, 28);
			this.pnHeadDetail.Name = "pnHeadDetail";
			this.pnHeadDetail.Size = new System.Drawing.Size(592, 156);
			this.pnHeadDetail.TabIndex = 1;
			// 
			// gbNew
			// 
			this.gbNew.BackColor = System.Drawing.Color.Lavender;
			this.gbNew.Controls.Add(this.btnCancel);
			this.gbNew.Controls.Add(this.btnReplace);
			this.gbNew.Controls.Add(this.txtNewCode);
			this.gbNew.Controls.Add(this.lbNewCode);
			this.gbNew.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbNew.Location = new System.Drawing.Point(0, 92);
			this.gbNew.Name = "gbNew";
			this.gbNew.Size = new System.Drawing.Size(592, 76);
			this.gbNew.TabIndex = 1;
			this.gbNew.TabStop = false;
			this.gbNew.Text = "新编码";
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(408, 28);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnReplace
			// 
			this.btnReplace.BackColor = System.Drawing.SystemColors.Control;
			this.btnReplace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnReplace.Location = new System.Drawing.Point(344, 28);
			this.btnReplace.Name = "btnReplace";
			this.btnReplace.Size = new System.Drawing.Size(64, 23);
			this.btnReplace.TabIndex = 2;
			this.btnReplace.Text = "替换";
			this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
			// 
			// txtNewCode
			// 
			this.txtNewCode.ButtonVisible = false;
			this.txtNewCode.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.txtNewCode.Location = new System.Drawing.Point(92, 28);
			this.txtNewCode.Name = "txtNewCode";
			this.txtNewCode.ReadOnly = false;
			this.txtNewCode.Size = new System.Drawing.Size(152, 23);
			this.txtNewCode.TabIndex = 1;
			// 
			// lbNewCode
			// 
			this.lbNewCode.Location = new System.Drawing.Point(12, 28);
			this.lbNewCode.Name = "lbNewCode";
			this.lbNewCode.Size = new System.Drawing.Size(80, 23);
			this.lbNewCode.TabIndex = 0;
			this.lbNewCode.Text = "新编码：";
			this.lbNewCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// gbOriginal
			// 
			this.gbOriginal.BackColor = System.Drawing.Color.Lavender;
			this.gbOriginal.Controls.Add(this.btnClear);
			this.gbOriginal.Controls.Add(this.btnSearch);
			this.gbOriginal.Controls.Add(this.txtCodeOriginal);
			this.gbOriginal.Controls.Add(this.cbType);
			this.gbOriginal.Controls.Add(this.lbCodeOriginal);
			this.gbOriginal.Controls.Add(this.lbType);
			this.gbOriginal.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbOriginal.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbOriginal.Location = new System.Drawing.Point(0, 0);
			this.gbOriginal.Name = "gbOriginal";
			this.gbOriginal.Size = new System.Drawing.Size(592, 92);
			this.gbOriginal.TabIndex = 0;
			this.gbOriginal.TabStop = false;
			this.gbOriginal.Text = "原编码";
			// 
			// btnClear
			// 
			this.btnClear.BackColor = System.Drawing.SystemColors.Control;
			this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClear.Location = new System.Drawing.Point(408, 56);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(64, 23);
			this.btnClear.TabIndex = 5;
			this.btnClear.Text = "清空";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnSearch
			// 
			this.btnSearch.BackColor = System.Drawing.SystemColors.Control;
			this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSearch.Location = new System.Drawing.Point(344, 56);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(64, 23);
			this.btnSearch.TabIndex = 4;
			this.btnSearch.Text = "查找";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// txtCodeOriginal
			// 
			this.txtCodeOriginal.ButtonVisible = false;
			this.txtCodeOriginal.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.txtCodeOriginal.Location = new System.Drawing.Point(344, 24);
			this.txtCodeOriginal.Name = "txtCodeOriginal";
			this.txtCodeOriginal.ReadOnly = false;
			this.txtCodeOriginal.Size = new System.Drawing.Size(148, 23);
			this.txtCodeOriginal.TabIndex = 3;
			// 
			// cbType
			// 
			this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbType.Items.AddRange(new object[] {
														"供应商",
														"运输商",
														"客户",
														"产品"});
			this.cbType.Location = new System.Drawing.Point(92, 24);
			this.cbType.Name = "cbType";
			this.cbType.Size = new System.Drawing.Size(148, 23);
			this.cbType.TabIndex = 1;
			// 
			// lbCodeOriginal
			// 
			this.lbCodeOriginal.Location = new System.Drawing.Point(264, 24);
			this.lbCodeOriginal.Name = "lbCodeOriginal";
			this.lbCodeOriginal.Size = new System.Drawing.Size(80, 23);
			this.lbCodeOriginal.TabIndex = 2;
			this.lbCodeOriginal.Text = "编码：";
			this.lbCodeOriginal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbType
			// 
			this.lbType.Location = new System.Drawing.Point(12, 24);
			this.lbType.Name = "lbType";
			this.lbType.Size = new System.Drawing.Size(88, 23);
			this.lbType.TabIndex = 0;
			this.lbType.Text = "资料类型：";
			this.lbType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbTitle
			// 
			this.lbTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbTitle.EndColor = System.Drawing.Color.White;
			this.lbTitle.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbTitle.ForeColor = System.Drawing.Color.White;
			this.lbTitle.Location = new System.Drawing.Point(0, 0);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new System.Drawing.Size(592, 28);
			this.lbTitle.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(10)), ((System.Byte)(108)), ((System.Byte)(206)));
			this.lbTitle.TabIndex = 0;
			this.lbTitle.Text = "资料编码维护";
			this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FrmDataCodeMaintain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 18);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(592, 433);
			this.Controls.Add(this.pnBottom);
			this.Font = new System.Drawing.Font("SimSun", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FrmDataCodeMaintain";
			this.ShowInTaskbar = false;
			this.Text = "资料编码维护";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.pnBottom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgBasicInfo)).EndInit();
			this.pnHeadDetail.ResumeLayout(false);
			this.gbNew.ResumeLayout(false);
			this.gbOriginal.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 资料文件，在程序目录下。
		/// </summary>
		private static readonly string dataFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BasicData.xml");

		/// <summary>
		/// Loads the whole XML file on every call and returns its table named BasicInfo, which the
		/// grid's table style maps by that same name.
		/// </summary>
		private DataTable ReadBasicInfo()
		{
			DataSet dsData = new DataSet();
			dsData.ReadXml(dataFile);
			return dsData.Tables["BasicInfo"];
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			if(this.cbType.SelectedIndex < 0)
			{
				MessageBox.Show(this, "请选择资料类型！", this.Text);
				return;
			}
			DataTable dtBasicInfo = this.ReadBasicInfo();
			// Select() returns an array of rows, so rows can be deleted inside the loop. Type must
			// equal the combo text exactly, while Code only has to contain the typed text,
			// compared ordinally; an empty code box keeps every row of the type.
			foreach(DataRow row in dtBasicInfo.Select())
			{
				if(!row["Type"].Equals(this.cbType.Text) || row["Code"].ToString().IndexOf(this.txtCodeOriginal.Text, StringComparison.Ordinal) < 0)
				{
					row.Delete();
				}
			}
			// Accepting the deletions removes those rows from the table, so only matches are
			// shown.
			dtBasicInfo.AcceptChanges();
			this.dgBasicInfo.DataSource = dtBasicInfo;
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			this.txtCodeOriginal.Text = "";
			// Index -1 leaves no type selected, so the next search asks for one again.
			this.cbType.SelectedIndex = -1;
			this.dgBasicInfo.DataSource = null;
		}

		private void btnReplace_Click(object sender, System.EventArgs e)
		{
			// The count comes from the grid's binding, so an empty search result is caught here
			// too.
			if(this.dgBasicInfo.DataSource == null || this.BindingContext[this.dgBasicInfo.DataSource].Count == 0)
			{
				MessageBox.Show(this, "没有可替换的资料！", this.Text);
				return;
			}
			string newCode = this.txtNewCode.Text;
			if(newCode.Length == 0)
			{
				MessageBox.Show(this, "请输入新编码！", this.Text);
				return;
			}
			CurrencyManager cmBasicInfo = (CurrencyManager)this.BindingContext[this.dgBasicInfo.DataSource];
			DataRow current = ((DataRowView)cmBasicInfo.Current).Row;
			DataTable dtBasicInfo = this.ReadBasicInfo();
			DataRow target = null;
			// Among rows of the selected type, the row with the current code becomes the target.
			// Any other row already holding newCode stops the replace before anything is written;
			// for example, renaming A to B when B exists shows the message.
			foreach(DataRow row in dtBasicInfo.Rows)
			{
				if(row["Type"].Equals(current["Type"]))
				{
					if(row["Code"].Equals(current["Code"]))
					{
						target = row;
					}
					else if(row["Code"].Equals(newCode))
					{
						MessageBox.Show(this, "该类型中已有编码为 " + newCode + " 的资料！", this.Text);
						return;
					}
				}
			}
			target["Code"] = newCode;
			// The file is saved before the bound row is changed, so the grid changes only after
			// the write.
			dtBasicInfo.DataSet.WriteXml(dataFile);
			current["Code"] = newCode;
			// 刷新后当前单元格的编辑框也显示新编码。
			cmBasicInfo.Refresh();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Only the new-code box is cleared; the search result and grid selection stay.
			this.txtNewCode.Text = "";
		}
	}
}
