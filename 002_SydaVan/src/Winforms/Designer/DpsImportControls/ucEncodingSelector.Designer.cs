using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
	public class ucEncodingSelector : UserControl
	{
		public delegate void CodingChanged(EncodingInfo newCoding);

		public delegate void CodingChanging(int newCodepage, ref bool cancel);

		private EncodingInfo[] availableCodings;

		private CodingChanged changed;

		private CodingChanging changing;

		private IContainer components;

		private CheckBoxX chkShowAll;

		private ComboBoxEx cboCodingSelector;

		private bool isFirstLoad = true;

		private EncodingInfo[] allCodings = Encoding.GetEncodings();

		public ucEncodingSelector()
		{
			InitializeComponent();
		}

		private void BuildAvailableCodings()
		{
			List<int> list = new List<int>();
			list.Add(850);
			list.Add(1047);
			list.Add(1252);
			list.Add(1200);
			list.Add(858);
			list.Add(12000);
			list.Add(852);
			list.Add(65000);
			list.Add(12001);
			list.Add(1201);
			list.Add(1250);
			list.Add(65001);
			List<EncodingInfo> list2 = new List<EncodingInfo>();
			EncodingInfo[] codings = allCodings;
			for (int j = 0; j < codings.Length; j++)
			{
				EncodingInfo encodingInfo = codings[j];
				if (list.IndexOf(encodingInfo.CodePage) != -1)
				{
					list2.Add(encodingInfo);
				}
			}
			availableCodings = list2.ToArray();
		}

		private void EnsureLoaded()
		{
			if (isFirstLoad)
			{
				isFirstLoad = false;
				allCodings = Encoding.GetEncodings();
				BuildAvailableCodings();
				cboCodingSelector.InitializeControl(availableCodings);
			}
		}

		private void ucEncodingSelector_Load(object sender, EventArgs e)
		{
			EnsureLoaded();
		}

		internal void SelectEncoding(Encoding encoding)
		{
			EnsureLoaded();
			int num = 0;
			foreach (object item in cboCodingSelector.Items)
			{
				if (((EncodingInfo)item).CodePage == encoding.CodePage)
				{
					cboCodingSelector.SelectedIndex = num;
					break;
				}
				num++;
			}
			if (num > cboCodingSelector.Items.Count)
			{
				throw new KeyNotFoundException(string.Format("Not encoding type with code page {0} could be found", encoding.CodePage));
			}
		}

		public CodingChanged Changed
		{
			get
			{
				return changed;
			}
			set
			{
				changed = value;
			}
		}

		private void chkShowAll_Click(object sender, EventArgs e)
		{
			if (chkShowAll.Checked)
			{
				cboCodingSelector.InitializeControl(allCodings);
			}
			else
			{
				cboCodingSelector.InitializeControl(availableCodings);
			}
		}

		private void cboCodingSelector_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (changed != null)
			{
				EncodingInfo newCoding = (EncodingInfo)(sender as ComboBoxEx).SelectedItem;
				changed(newCoding);
			}
		}

		public CodingChanging Changing
		{
			get
			{
				return changing;
			}
			set
			{
				changing = value;
			}
		}

		private void cboCodingSelector_BeforeNodeSelectionCommit(object sender, AdvTreeNodeCancelEventArgs e)
		{
			Node node = e.Node;
			if (node != null && changing != null)
			{
				bool cancel = false;
				try
				{
					int newCodepage = int.Parse(e.Node.Cells[0].Text);
					changing(newCodepage, ref cancel);
					if (cancel)
					{
						e.Cancel = true;
					}
				}
				catch
				{
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			chkShowAll = new CheckBoxX();
			cboCodingSelector = new ComboBoxEx();
			SuspendLayout();
			chkShowAll.BackgroundStyle.CornerType = eCornerType.Square;
			chkShowAll.Location = new Point(407, 2);
			chkShowAll.Name = "chkShowAll";
			chkShowAll.Size = new Size(40, 23);
			chkShowAll.Style = eDotNetBarStyle.StyleManagerControlled;
			chkShowAll.TabIndex = 8;
			chkShowAll.Text = "All";
			chkShowAll.Click += chkShowAll_Click;
			cboCodingSelector.DrawMode = DrawMode.OwnerDrawFixed;
			cboCodingSelector.DropDownHeight = 250;
			cboCodingSelector.DropDownStyle = ComboBoxStyle.DropDownList;
			cboCodingSelector.FormattingEnabled = true;
			cboCodingSelector.ItemHeight = 14;
			cboCodingSelector.Location = new Point(4, 3);
			cboCodingSelector.Name = "cboCodingSelector";
			cboCodingSelector.Size = new Size(394, 20);
			cboCodingSelector.Style = eDotNetBarStyle.StyleManagerControlled;
			cboCodingSelector.TabIndex = 7;
			cboCodingSelector.SelectedIndexChanged += cboCodingSelector_SelectedIndexChanged;
			cboCodingSelector.BeforeNodeSelectionCommit += cboCodingSelector_BeforeNodeSelectionCommit;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.Transparent;
			Controls.Add(chkShowAll);
			Controls.Add(cboCodingSelector);
			Name = "ucEncodingSelector";
			Size = new Size(450, 26);
			Load += ucEncodingSelector_Load;
			ResumeLayout(false);
		}
	}
}
