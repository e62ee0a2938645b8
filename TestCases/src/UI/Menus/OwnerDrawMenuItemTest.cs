/*
 * Checks the owner-drawn measuring and drawing of EForms.MenuItem by calling its protected
 * OnMeasureItem and OnDrawItem through a nested subclass, with no menu shown. The items are first
 * added to an EForms.ContextMenu, and their measured sizes are compared with TextRenderer's size
 * of the bare text and with the menu font height.
 */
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
				// A 1x1 bitmap only supplies a Graphics to measure with; the item writes its size
				// into the ItemWidth and ItemHeight of the event args.
				using (Bitmap bitmap = new Bitmap(1, 1))
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					MeasureItemEventArgs e = new MeasureItemEventArgs(g, 0);
					OnMeasureItem(e);
					return new Size(e.ItemWidth, e.ItemHeight);
				}
			}

			public void Draw(Graphics g)
			{
				OnDrawItem(new DrawItemEventArgs(g, SystemInformation.MenuFont, new Rectangle(0, 0, 100, 20), 0, DrawItemState.None));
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
			// A "-" text marks a separator, which must measure lower than a text item.
			Assert.Less(separator.Measure().Height, plainSize.Height);
		}

		[Test] public void Draw_HiddenItemDrawsNothing()
		{
			MeasuredItem hidden = new MeasuredItem();
			hidden.Text = "Test";
			hidden.Visible = false;
			new EForms.ContextMenu().MenuItems.Add(hidden);
			using (Bitmap bitmap = new Bitmap(100, 20))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.White);
					hidden.Draw(g);
				}
				// Every pixel must still be the white from the Clear call.
				for (int x = 0; x < bitmap.Width; x++)
					for (int y = 0; y < bitmap.Height; y++)
						Assert.AreEqual(Color.White.ToArgb(), bitmap.GetPixel(x, y).ToArgb(), "Mono asks a hidden item to draw: it draws nothing");
			}
		}
	}
}
