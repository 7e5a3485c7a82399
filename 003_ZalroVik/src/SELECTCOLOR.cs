/*
 * SelectColor puts the given color in the static CurColor and shows the form modally. A swatch
 * click overwrites CurColor with its color and closes; Cancel closes, so the given color comes
 * back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroVik
{
	public partial class SELECTCOLOR : Form
	{
		private static Color CurColor;

		private MainMenu mainMenu1;

		private Button button9;

		private Button button10;

		private Button button11;

		private Button button12;

		private Button button5;

		private Button button6;

		private Button button7;

		private Button button8;

		private Button button4;

		private Button button3;

		private Button button2;

		private Button button1;

		private Button comCancel;

		private void LoadLanguage()
		{
			base.Text = TUtils.Lang("RENK SEÇ", "SELECT COLOR");
			comCancel.Text = TUtils.Lang("İPTAL", "CANCEL");
		}

		public SELECTCOLOR()
		{
			InitializeComponent();
			LoadLanguage();
			// Centers the form in a fixed 640x480 area, not on the actual screen.
			base.Top = (480 - base.Height) / 2;
			base.Left = (640 - base.Width) / 2;
		}

		public static Color SelectColor(Color Cur)
		{
			CurColor = Cur;
			SELECTCOLOR form = new SELECTCOLOR();
			form.ShowDialog();
			return CurColor;
		}

		private void comCancel_Click_1(object sender, EventArgs e)
		{
			Close();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			// The designer gives every swatch a ForeColor equal to its BackColor, so ForeColor is
			// the shown color.
			CurColor = button.ForeColor;
			Close();
		}
	}
}
