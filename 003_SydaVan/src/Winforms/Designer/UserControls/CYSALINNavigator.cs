/*
 * Lets a user step through the records of a CysalinDataReader with First, Last, Previous and Next
 * buttons, or jump to a key typed into the text box. Each move asks the reader for a record,
 * writes the reader's current key into the text box and raises Navigated with that key and the
 * record. A reader must be set through SetTheFileReader or OpenDataFileReader before navigating.
 * The key handlers share suppressKeyPress: KeyDown decides whether to block a key, and KeyPress
 * then drops its character.
 */
using SydaVan.LL.Doc;
using SydaVan.LL.JAR;
using SydaVan.LL.kbCsv;
using SydaVan.LL.PostLUP;
using SydaVan.LL.Ran.Alg;
using SydaVan.LL.SortMessages;
using SydaVan.LL.TSBdataReader;
using SydaVan.LL.Verification;
using SydaVan.MergeOSandPDC.WildCards;
using SydaVan.SwiftSort.Updates;
using SydaVan.Winforms.Core;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.UserControls
{
	public class CYSALINNavigator : UserControl
	{
		private CysalinDataReader fileReader;

		private DataRecord currentRecord;

		/// <summary>
		/// Set in KeyDown and read in the KeyPress that follows for the same key, since KeyPress
		/// only sees the character and not the key code.
		/// </summary>
		private bool suppressKeyPress;

		private IContainer components;

		private TextBoxX TextBox1;

		private LabelX GoTo;

		private ButtonX bPrev;

		private ButtonX bNext;

		private ButtonX bLast;

		private ButtonX bFirst;

		public virtual DataRecord CurrentRecord => currentRecord;

		public event NavigatedEventHandler Navigated;

		public CYSALINNavigator()
		{
			InitializeComponent();
		}

		protected virtual void OnNavigatedEvent(CYSALINNavigatedEventArgs e)
		{
			NavigatedEventHandler navigatedEvent = Navigated;
			if (navigatedEvent != null)
			{
				navigatedEvent(this, e);
			}
		}

		public void SetTheFileReader(CysalinDataReader textReader)
		{
			fileReader = textReader;
		}

		public CysalinDataReader GetTheFileReader()
		{
			return fileReader;
		}

		public void OpenDataFileReader(string filePath, string xmlDefinition)
		{
			// The definition is Base64-decoded and deserialized into settings before the reader is
			// built, and any earlier reader is replaced.
			fileReader = new CysalinDataReader(filePath, TsSettings.Create(ClExportImportSettings.Deserialize(ClSerializingFunctions.Base64Decode(xmlDefinition)), 0));
		}

		public void GoFirst()
		{
			MoveFirst(null, null);
		}

		private void MoveFirst(object sender, EventArgs e)
		{
			currentRecord = fileReader.GetFirstRecord();
			if (currentRecord == null)
			{
				MessageBox.Show(ClErrors.drp());
			}
			else
			{
				TextBoxX textBoxX = TextBox1;
				long num = fileReader.GetCurrentKey();
				textBoxX.Text = num.ToString();
			}
			// Navigated fires even when no first record was found, carrying a null record.
			OnNavigatedEvent(new CYSALINNavigatedEventArgs(fileReader.GetCurrentKey(), currentRecord));
		}

		private void MoveNext(object sender, EventArgs e)
		{
			currentRecord = fileReader.GetNextRecord();
			TextBoxX textBoxX = TextBox1;
			long num = fileReader.GetCurrentKey();
			textBoxX.Text = num.ToString();
			OnNavigatedEvent(new CYSALINNavigatedEventArgs(fileReader.GetCurrentKey(), currentRecord));
		}

		private void MovePrevious(object sender, EventArgs e)
		{
			long curKey = fileReader.GetCurrentKey();
			// Keys count from 1, so at key 1 there is no previous record. From key 5 this asks for
			// key 4; at key 1 or below it returns without raising Navigated.
			if (curKey <= 1)
			{
				MessageBox.Show(ClErrors.drp());
				return;
			}
			currentRecord = fileReader.GetRecordByKey(curKey - 1);
			if (currentRecord == null)
			{
				MessageBox.Show(ClErrors.drp());
				return;
			}
			TextBoxX textBoxX = TextBox1;
			long num = fileReader.GetCurrentKey();
			textBoxX.Text = num.ToString();
			OnNavigatedEvent(new CYSALINNavigatedEventArgs(fileReader.GetCurrentKey(), currentRecord));
		}

		private DataRecord GoToRecord(long k)
		{
			currentRecord = fileReader.GetRecordByKey(k);
			// The reader may settle on a key other than the one asked for, and that actual key is
			// shown and then written into the text box.
			if (fileReader.GetCurrentKey() != k)
			{
				long currentKey = fileReader.GetCurrentKey();
				MessageBox.Show("Current Key: " + currentKey.ToString());
			}
			TextBoxX textBoxX = TextBox1;
			long num = fileReader.GetCurrentKey();
			textBoxX.Text = num.ToString();
			return currentRecord;
		}

		private void MoveLast(object sender, EventArgs e)
		{
			if (fileReader != null)
			{
				currentRecord = fileReader.GetLastRecord();
				TextBoxX textBoxX = TextBox1;
				long num = fileReader.GetCurrentKey();
				textBoxX.Text = num.ToString();
				OnNavigatedEvent(new CYSALINNavigatedEventArgs(fileReader.GetCurrentKey(), currentRecord));
			}
		}

		private void TextBox1_KeyDown(object sender, KeyEventArgs e)
		{
			suppressKeyPress = false;
			Keys keyCode = e.KeyCode;
			// Digit keys on the main row and on the keypad are each a contiguous range of Keys
			// values, so two range checks cover all twenty.
			bool isDigit = keyCode >= Keys.D0 && keyCode <= Keys.D9;
			bool isNumPadDigit = keyCode >= Keys.NumPad0 && keyCode <= Keys.NumPad9;
			if (!isDigit && !isNumPadDigit && keyCode != Keys.Back)
			{
				suppressKeyPress = true;
			}
			// Shift with a digit key types a symbol on common layouts, so it is blocked even
			// though the key code is a digit.
			if (Control.ModifierKeys == Keys.Shift)
			{
				suppressKeyPress = true;
			}
		}

		private void TextBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (suppressKeyPress)
			{
				e.Handled = true;
			}
		}

		private void TextBox1_KeyUp(object sender, KeyEventArgs e)
		{
			long k = default(long);
			// Navigation waits for Enter to be released, so the text box already holds the full
			// number.
			if (e.KeyCode == Keys.Return)
			{
				// Only digits and Backspace get through, yet empty or very long text is not a valid
				// key, so nothing happens.
				if (!long.TryParse(TextBox1.Text, out k))
				{
					return;
				}
				currentRecord = GoToRecord(k);
				// The event carries the reader's actual key, which may differ from the typed k.
				OnNavigatedEvent(new CYSALINNavigatedEventArgs(fileReader.GetCurrentKey(), currentRecord));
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
		/// Each button's Click is wired to its Move handler. PreventEnterBeep stops the beep when
		/// Enter is pressed in the go-to box.
		/// </summary>
		private void InitializeComponent()
		{
			TextBox1 = new TextBoxX();
			GoTo = new LabelX();
			bPrev = new ButtonX();
			bNext = new ButtonX();
			bLast = new ButtonX();
			bFirst = new ButtonX();
			SuspendLayout();
			TextBox1.PreventEnterBeep = true;
			TextBox1.Border.Class = "TextBoxBorder";
			TextBox1.Border.CornerType = eCornerType.Square;
			TextBox1.Location = new Point(278, 11);
			TextBox1.Name = "TextBox1";
			TextBox1.Size = new Size(86, 20);
			TextBox1.TabIndex = 5;
			TextBox1.KeyDown += TextBox1_KeyDown;
			TextBox1.KeyPress += TextBox1_KeyPress;
			TextBox1.KeyUp += TextBox1_KeyUp;
			GoTo.BackgroundStyle.Class = "";
			GoTo.BackgroundStyle.CornerType = eCornerType.Square;
			GoTo.Location = new Point(230, 11);
			GoTo.Name = "GoTo";
			GoTo.Size = new Size(42, 23);
			GoTo.TabIndex = 4;
			GoTo.Text = "Go To";
			bPrev.AccessibleRole = AccessibleRole.PushButton;
			bPrev.ColorTable = eButtonColor.OrangeWithBackground;
			bPrev.Image = LL.Os.Windows.icePross.akjx();
			bPrev.ImageFixedSize = new Size(36, 36);
			bPrev.Location = new Point(171, 3);
			bPrev.Name = "bPrev";
			bPrev.Size = new Size(36, 36);
			bPrev.Style = eDotNetBarStyle.StyleManagerControlled;
			bPrev.TabIndex = 3;
			bPrev.Tooltip = "Previous";
			bPrev.Click += MovePrevious;
			bNext.AccessibleRole = AccessibleRole.PushButton;
			bNext.ColorTable = eButtonColor.OrangeWithBackground;
			bNext.Image = LL.Os.Windows.icePullUp.akjz();
			bNext.ImageFixedSize = new Size(36, 36);
			bNext.Location = new Point(119, 3);
			bNext.Name = "bNext";
			bNext.Size = new Size(36, 36);
			bNext.Style = eDotNetBarStyle.StyleManagerControlled;
			bNext.TabIndex = 2;
			bNext.Tooltip = "Next";
			bNext.Click += MoveNext;
			bLast.AccessibleRole = AccessibleRole.PushButton;
			bLast.ColorTable = eButtonColor.OrangeWithBackground;
			bLast.Image = LL.Os.Windows.icePushUp.akjy();
			bLast.ImageFixedSize = new Size(36, 36);
			bLast.Location = new Point(65, 3);
			bLast.Name = "bLast";
			bLast.Size = new Size(36, 36);
			bLast.Style = eDotNetBarStyle.StyleManagerControlled;
			bLast.TabIndex = 1;
			bLast.Tooltip = "Last";
			bLast.Click += MoveLast;
			bFirst.AccessibleRole = AccessibleRole.PushButton;
			bFirst.ColorTable = eButtonColor.OrangeWithBackground;
			bFirst.Image = LL.Os.Windows.icePullDown.akjn();
			bFirst.ImageFixedSize = new Size(36, 36);
			bFirst.Location = new Point(12, 3);
			bFirst.Name = "bFirst";
			bFirst.Size = new Size(36, 36);
			bFirst.Style = eDotNetBarStyle.StyleManagerControlled;
			bFirst.TabIndex = 0;
			bFirst.Tooltip = "First";
			bFirst.Click += MoveFirst;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(TextBox1);
			base.Controls.Add(GoTo);
			base.Controls.Add(bPrev);
			base.Controls.Add(bNext);
			base.Controls.Add(bLast);
			base.Controls.Add(bFirst);
			base.Name = "CYSALINNavigator";
			base.Size = new Size(378, 44);
			ResumeLayout(false);
		}
	}
}
