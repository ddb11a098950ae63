/*
 * Tests the resistor calculator end to end by showing a real Form1 for each test, clicking its
 * band radio buttons and colour buttons, and reading back the value text box, the error label and
 * the pixels the picture box puts on screen. The constructor builds and shows a fresh form and
 * Dispose removes it. Parallel runs are off, so only one form is on screen while pixels are
 * copied. Dialogs a click opens are found by a timer and handed to a callback, which reads them
 * and then closes them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace resistor
{
	/// <summary>
	/// Drives a real, shown Form1 through its controls, as a user does.
	/// </summary>
	public class Form1Tests : IDisposable
	{
		private Form1 form;

		public Form1Tests()
		{
			form = new Form1();
			form.Show();
			// Pumping messages lets the form finish its first layout and paint before any control
			// is found or the screen is read.
			Application.DoEvents();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		private T Find<T>(string name) where T : Control
		{
			// Searches nested controls too; a name that matches nothing throws
			// IndexOutOfRangeException.
			return (T)form.Controls.Find(name, true)[0];
		}

		private void Check(string radio)
		{
			Find<RadioButton>(radio).PerformClick();
			Application.DoEvents();
		}

		private void Press(string button)
		{
			Find<Button>(button).PerformClick();
			Application.DoEvents();
		}

		/// <summary>Sets band 1, 2, ... to the colour of button btn0-btn12 given for it.</summary>
		private void SetBands(params int[] colours)
		{
			// The band's radio button is selected before its colour is pressed, so colours[0] goes
			// to band 1; SetBands(1, 0, 2, 10) sets bands 1 to 4 to btn1, btn0, btn2 and btn10.
			for(int i = 0; i < colours.Length; i++)
			{
				Check("rdoColor" + (i + 1));
				Press("btn" + colours[i]);
			}
		}

		private string Value()
		{
			// An untouched form yields "|", and a 1k gold-tolerance resistor yields "1k|±5%".
			return Find<TextBox>("textBox1").Text + "|" + Find<Label>("labelErr").Text;
		}

		/// <summary>What the screen shows of the resistor picture.</summary>
		private Bitmap Picture()
		{
			PictureBox pict = Find<PictureBox>("pictBox1");
			pict.Refresh();
			Application.DoEvents();
			Bitmap bmp = new Bitmap(pict.ClientSize.Width, pict.ClientSize.Height);
			using(Graphics g = Graphics.FromImage(bmp))
			{
				// Pixels come from the screen, not from the control's image, so the form must be
				// shown and uncovered.
				g.CopyFromScreen(pict.PointToScreen(Point.Empty), Point.Empty, bmp.Size);
			}
			return bmp;
		}

		private static int Band(Bitmap bmp, int band)
		{
			// Band i is sampled at x = 35 + 20·i, y = 50, so band 3 is read at x = 95.
			return bmp.GetPixel(band * 20 + 35, 50).ToArgb();
		}

		/// <summary>True when something is written in the strip above the band.</summary>
		private static bool HasName(Bitmap bmp, int band)
		{
			// Scans a 20 by 12 pixel strip above the band; any pixel darker than brightness 0.5
			// counts as text.
			for(int x = band * 20 + 30; x < band * 20 + 50; x++)
			{
				for(int y = 10; y < 22; y++)
				{
					if(bmp.GetPixel(x, y).GetBrightness() < 0.5)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// While the returned timer runs, hands each modal dialog that opens to handle, which
		/// closes it, so that no test hangs.
		/// </summary>
		private Timer OnDialog(Action<Form> handle)
		{
			// A Windows Forms timer ticks on the UI thread, so it also runs inside a dialog's
			// message loop while PerformClick is still waiting.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += (s, e) =>
			{
				// ToArray copies the list first, because closing a dialog changes
				// Application.OpenForms.
				foreach(Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToArray())
				{
					handle(dialog);
				}
			};
			timer.Start();
			// Disposing the timer at the end of a using block stops it.
			return timer;
		}

		[Fact]
		public void StartShowsFourBandModeAndAnEmptyResistor()
		{
			Assert.Equal("Resistor", form.Text);
			Assert.True(Find<RadioButton>("rdoL4").Checked);
			Assert.Equal(new[] { true, true, true, true, false },
				Enumerable.Range(1, 5).Select(i => Find<RadioButton>("rdoColor" + i).Enabled));
			Assert.Equal("黒 茶 赤 橙 黄 緑 青 紫 灰 白 金 銀 -".Split(' '),
				Enumerable.Range(0, 13).Select(i => Find<Button>("btn" + i).Text));
			Assert.Equal("|", Value());
			using(Bitmap bmp = Picture())
			{
				// Bisque at each band position means no band is coloured yet.
				Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(Color.Bisque.ToArgb(), Band(bmp, i)));
			}
		}

		[Fact]
		public void ColourButtonSetsAndUnsetsTheSelectedBand()
		{
			Check("rdoColor2");
			Press("btn10");
			using(Bitmap bmp = Picture())
			{
				Assert.Equal(Color.Gold.ToArgb(), Band(bmp, 1));
				Assert.True(HasName(bmp, 1));
				Assert.Equal(Color.Bisque.ToArgb(), Band(bmp, 0));
				Assert.False(HasName(bmp, 0));
			}
			// btn12 returns the selected band to the background and removes its name.
			Press("btn12");
			using(Bitmap bmp = Picture())
			{
				Assert.Equal(Color.Bisque.ToArgb(), Band(bmp, 1));
				Assert.False(HasName(bmp, 1));
			}
		}

		/// <summary>
		/// Band 3 sets the multiplier: btn2 makes 10×100 = 1k, btn10 makes 10×0.1 = 1, and btn11
		/// makes 0.1. An unset band 2 leaves both fields empty, and no fourth band gives ±20%.
		/// </summary>
		[Theory]
		[InlineData(false, new[] { 1, 0, 2, 10 }, "1k|±5%")]
		[InlineData(true, new[] { 1, 0, 0, 1, 1 }, "1k|±1%")]
		[InlineData(false, new[] { 1, 0, 5, 10 }, "1M|±5%")]
		[InlineData(false, new[] { 1, 0, 10, 10 }, "1|±5%")]
		[InlineData(false, new[] { 1, 0, 11, 10 }, "0.1|±5%")]
		[InlineData(false, new[] { 1, 12, 2, 10 }, "|")]
		[InlineData(false, new[] { 1, 0, 2 }, "1k|±20%")]
		public void BandsGiveValueAndTolerance(bool fiveBands, int[] colours, string expected)
		{
			if(fiveBands)
			{
				Check("rdoL5");
			}
			SetBands(colours);
			Assert.Equal(expected, Value());
		}

		[Fact]
		public void ToleranceBandRefusesColoursWithoutTolerance()
		{
			var texts = new List<string>();
			SetBands(1, 0, 2, 10);
			using(OnDialog(dialog =>
			{
				// Reflection captures the private string fields of the dialog, which hold its
				// message, before it is closed.
				texts.AddRange(dialog.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
					.Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(dialog)));
				dialog.Close();
			}))
			{
				Press("btn0");
				Assert.Contains("この色は、誤差指定できません", texts);
				// The refused colour leaves the value and band 4's gold unchanged.
				Assert.Equal("1k|±5%", Value());
				using(Bitmap bmp = Picture())
				{
					Assert.Equal(Color.Gold.ToArgb(), Band(bmp, 3));
				}

				// In five-band mode band 4 is the multiplier and takes black; band 5 refuses yellow.
				texts.Clear();
				Check("rdoL5");
				SetBands(1, 0, 0, 0, 1);
				// Digits 1, 0, 0 with a btn0 multiplier of ×1 give 100, so band 4 opens no dialog.
				Assert.Empty(texts);
				Press("btn4");
				Assert.Contains("この色は、誤差指定できません", texts);
				Assert.Equal("100|±1%", Value());
			}
		}

		[Fact]
		public void BackToFourBandsUnsetsBandFive()
		{
			Check("rdoL5");
			Assert.True(Find<RadioButton>("rdoColor5").Enabled);
			SetBands(1, 0, 0, 1, 1);
			Assert.Equal("1k|±1%", Value());
			Check("rdoL4");
			Assert.False(Find<RadioButton>("rdoColor5").Enabled);
			// Bands 1, 0 and a ×1 multiplier give 10; band 4's btn0 is now read as a digit and
			// ignored, band 1's tolerance stays ±1%, and band 5 is cleared.
			Assert.Equal("10|±1%", Value());
			using(Bitmap bmp = Picture())
			{
				Assert.Equal(Color.Bisque.ToArgb(), Band(bmp, 4));
			}
		}

		[Fact]
		public void VersionLinkOpensTheAboutBox()
		{
			string[] shown = null;
			bool forced = false;
			using(OnDialog(about =>
			{
				// The first tick reads label1 to label4 and presses OK; a later tick finds the box
				// still open and closes it.
				if(shown == null)
				{
					shown = Enumerable.Range(1, 4)
						.Select(i => string.Concat(about.Controls.Find("label" + i, false).Select(c => c.Text))).ToArray();
					foreach(Button ok in about.Controls.Find("buttonOK", false))
					{
						ok.PerformClick();
					}
				}
				else
				{
					// OK did not close it: close it here so that the test does not hang.
					forced = true;
					about.Close();
				}
			}))
			{
				// A mouse press and release on the link's text, as a click delivers them.
				LinkLabel link = Find<LinkLabel>("linkLabelVersion");
				// OnMouseDown and OnMouseUp at point (5, 5) give the link a left click; a modal
				// box it opens returns control here only once the timer closes it.
				MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
				foreach(string handler in new[] { "OnMouseDown", "OnMouseUp" })
				{
					typeof(LinkLabel).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
						.Invoke(link, new object[] { press });
				}
			}
			Assert.Equal(new[] { "Resistor", "Version 1.0", "Resistor colour-code calculator",
				"Copyright © the Resistor developers" }, shown);
			Assert.False(forced);
		}
	}
}
