/*
 * Lets the user pick a text encoding from a drop-down that lists either a fixed set of common code
 * pages or every encoding the runtime reports, switched by a check box. The lists are built once,
 * on Load or on the first SelectEncoding call, whichever comes first. SelectEncoding then selects
 * the entry whose code page matches. Choosing an entry passes its EncodingInfo to the Changed
 * callback, and before a drop-down node is selected the Changing callback may veto its code page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
	public class ucEncodingSelector : UserControl
	{
		public delegate void CodingChanged(EncodingInfo newCoding);

		public delegate void CodingChanging(int newCodepage, ref bool cancel);

		/// <summary>
		/// Stays true until fillCodings first runs, so the lists are loaded only once.
		/// </summary>
		private bool _showWindowsStandards = true;

		protected EncodingInfo[] _fullCodings = Encoding.GetEncodings();

		/// <summary>
		/// Subset of _fullCodings limited to the code pages listed in setupWindowsCodings.
		/// </summary>
		protected EncodingInfo[] _windowsCodings;

		private ComboBoxEx comboBoxExCodings;

		private CheckBoxX checkBoxLimitToWindows;

		private IContainer components;

		public CodingChanged Changed { get; set; }

		public CodingChanging Changing { get; set; }

		public ucEncodingSelector()
		{
			InitializeComponent();
		}

		private void setupWindowsCodings()
		{
			EncodingInfo[] encodingInfoArray = null;
			// Entries keep the order of _fullCodings, and a listed code page the runtime does not
			// report is simply absent, so the result has at most 12 entries.
			List<int> codePages = new List<int>
			{
				850,
				852,
				858,
				1047,
				1200,
				1201,
				1250,
				1252,
				12000,
				12001,
				65000,
				65001
			};
			List<EncodingInfo> list = new List<EncodingInfo>();
			EncodingInfo[] fullCodings = _fullCodings;
			for (int i = 0; i < fullCodings.Length; i++)
			{
				EncodingInfo codingItm = fullCodings[i];
				if (codePages.IndexOf(codingItm.CodePage) != -1)
				{
					list.Add(codingItm);
				}
			}
			encodingInfoArray = list.ToArray();
			_windowsCodings = encodingInfoArray;
		}

		private void fillCodings()
		{
			if (_showWindowsStandards)
			{
				// Cleared before loading, so later calls from Load or SelectEncoding return at
				// once. The filtered list is what is shown first.
				_showWindowsStandards = false;
				_fullCodings = Encoding.GetEncodings();
				setupWindowsCodings();
				comboBoxExCodings.DataSource = _windowsCodings;
			}
		}

		private void ucEncodingSelector_Load(object sender, EventArgs e)
		{
			fillCodings();
		}

		internal void SelectEncoding(Encoding enc)
		{
			// Makes sure the list is bound even if this is called before Load.
			fillCodings();
			int num = 0;
			IEnumerator enumerator = comboBoxExCodings.Items.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					// Matches by code page rather than name, and the first match is selected,
					// which stops the scan.
					if (((EncodingInfo)enumerator.Current).CodePage == enc.CodePage)
					{
						comboBoxExCodings.SelectedIndex = num;
						break;
					}
					num++;
				}
			}
			finally
			{
				if (enumerator is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			if (num > comboBoxExCodings.Items.Count)
			{
				throw new InvalidOperationException(string.Format("Der Codeseitenstring zum übergebenen Encoding (Cp {0}) wurde in die Liste nicht gefunden.", enc.CodePage));
			}
		}

		private void checkBoxLimitToWindows_CheckedChanged(object sender, EventArgs e)
		{
			// Checked shows every encoding, unchecked the filtered subset.
			if (checkBoxLimitToWindows.Checked)
			{
				comboBoxExCodings.DataSource = _fullCodings;
			}
			else
			{
				comboBoxExCodings.DataSource = _windowsCodings;
			}
		}

		private void comboBoxExCodings_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Changed != null)
			{
				// The selected item is the bound EncodingInfo itself.
				EncodingInfo newCoding = (EncodingInfo)(sender as ComboBoxEx).SelectedItem;
				Changed(newCoding);
			}
		}

		private void node_BeforeSelect(object sender, AdvTreeNodeCancelEventArgs e)
		{
			if (e.Node == null || Changing == null)
			{
				return;
			}
			bool cancel = false;
			try
			{
				// The first cell's text is read as the code page number. A non-numeric value
				// throws, the catch below swallows it, and the selection goes ahead.
				int newCodePageInfo = Convert.ToInt32(e.Node.Cells[0].Text);
				// cancel is passed by reference, so the handler can veto the new code page.
				Changing(newCodePageInfo, ref cancel);
				if (cancel)
				{
					e.Cancel = true;
				}
			}
			catch
			{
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

		/// <summary>
		/// Binds display and value to EncodingInfo.Name and wires the check box, combo and Load
		/// handlers.
		/// </summary>
		private void InitializeComponent()
		{
			checkBoxLimitToWindows = new DevComponents.DotNetBar.Controls.CheckBoxX();
			comboBoxExCodings = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			SuspendLayout();
			checkBoxLimitToWindows.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			checkBoxLimitToWindows.Location = new System.Drawing.Point(407, 2);
			checkBoxLimitToWindows.Name = "checkBoxLimitToWindows";
			checkBoxLimitToWindows.Size = new System.Drawing.Size(40, 23);
			checkBoxLimitToWindows.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			checkBoxLimitToWindows.TabIndex = 8;
			checkBoxLimitToWindows.Tag = "more options 2";
			checkBoxLimitToWindows.CheckedChanged += new System.EventHandler(checkBoxLimitToWindows_CheckedChanged);
			comboBoxExCodings.DisplayMember = "Name";
			comboBoxExCodings.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			comboBoxExCodings.DropDownColumns = "";
			comboBoxExCodings.DropDownColumnsHeaders = "";
			comboBoxExCodings.DropDownHeight = 250;
			comboBoxExCodings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxExCodings.FormattingEnabled = true;
			comboBoxExCodings.IntegralHeight = false;
			comboBoxExCodings.ItemHeight = 14;
			comboBoxExCodings.Location = new System.Drawing.Point(4, 3);
			comboBoxExCodings.Name = "comboBoxExCodings";
			comboBoxExCodings.Size = new System.Drawing.Size(394, 20);
			comboBoxExCodings.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			comboBoxExCodings.TabIndex = 7;
			comboBoxExCodings.ValueMember = "Name";
			comboBoxExCodings.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(node_BeforeSelect);
			comboBoxExCodings.SelectedIndexChanged += new System.EventHandler(comboBoxExCodings_SelectedIndexChanged);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.Transparent;
			base.Controls.Add(checkBoxLimitToWindows);
			base.Controls.Add(comboBoxExCodings);
			base.Name = "ucEncodingSelector";
			base.Size = new System.Drawing.Size(450, 26);
			base.Load += new System.EventHandler(ucEncodingSelector_Load);
			ResumeLayout(false);
		}
	}
}
