using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;

namespace TestCases.UI.Menus
{
	/// <summary>
	/// EForms.MenuItem is owner-drawn: unless it measures its own text (and shortcut text) the
	/// menus come out blank.
	/// </summary>
	[TestFixture] public class OwnerDrawMenuItemTest
	{
		private class MeasuredItem : EForms.MenuItem
		{
			public Size Measure()
			{
				using (Bitmap bitmap = new Bitmap(1, 1))
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					MeasureItemEventArgs e = new MeasureItemEventArgs(g, 0);
					OnMeasureItem(e);
					return new Size(e.ItemWidth, e.ItemHeight);
				}
			}
		}

		[Test] public void Measure_TextAndShortcut()
		{
			MeasuredItem plain = new MeasuredItem();
			plain.Text = "&Save to Excel";
			MeasuredItem withShortcut = new MeasuredItem();
			withShortcut.Text = "&Save to Excel";
			withShortcut.ShortcutText = "Ctrl+S";
			MeasuredItem separator = new MeasuredItem();
			separator.Text = "-";
			new EForms.ContextMenu().MenuItems.AddRange(new MenuItem[] { plain, withShortcut, separator });

			Assert.IsTrue(plain.OwnerDraw);
			Size textSize = TextRenderer.MeasureText("Save to Excel", SystemInformation.MenuFont);
			Size plainSize = plain.Measure();
			Assert.Greater(plainSize.Width, textSize.Width);
			Assert.GreaterOrEqual(plainSize.Height, SystemInformation.MenuFont.Height);
			Assert.Greater(withShortcut.Measure().Width, plainSize.Width);
			Assert.Less(separator.Measure().Height, plainSize.Height);
		}
	}
}
