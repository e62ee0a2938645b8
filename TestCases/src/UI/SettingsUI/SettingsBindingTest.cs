/*
 * Checks that the settings UI built by PropertyConverter on a shown PropertyConverterForm passes
 * each changed value through the object's <Property>Validating method. Options supplies two int
 * properties in the category Numbers\Int. The test finds their NumericUpDown controls by name,
 * reads the form's private error provider by reflection, then sets values and checks which ones
 * reach the object.
 */
using System.Reflection;
using System.Windows.Forms;
using CSettingsUI;
using NUnit.Framework;

namespace TestCases.UI.SettingsUI
{
	/// <summary>
	/// The settings UI built by PropertyConverter on a (non-modal) PropertyConverterForm: a changed
	/// value passes the object's &lt;Property&gt;Validating method before it is set.
	/// </summary>
	[TestFixture] public class SettingsBindingTest
	{
		/// <summary>
		/// Values above 12 are refused with a message; Fixed refuses every change silently (null).
		/// </summary>
		public class Options
		{
			private int count;
			private int fixedValue = 3;

			[System.ComponentModel.Category("Numbers\\Int")]
			public int Count { get { return count; } set { count = value; } }
			/// <summary>
			/// An empty string accepts the value; any other text refuses it and is expected to show
			/// as the control's error text.
			/// </summary>
			public string CountValidating(int newValue) { return newValue > 12 ? "too big" : string.Empty; }

			[System.ComponentModel.Category("Numbers\\Int")]
			public int Fixed { get { return fixedValue; } set { fixedValue = value; } }
			/// <summary>
			/// Null refuses the change but leaves no error text, as the test checks.
			/// </summary>
			public string FixedValidating(int newValue) { return null; }
		}

		private static Control Find(Control parent, string name)
		{
			foreach (Control c in parent.Controls)
			{
				// Depth-first: a control's own name is tested before its children are searched,
				// and null comes back when nothing matches.
				Control found = c.Name == name ? c : Find(c, name);
				if (found != null)
					return found;
			}
			return null;
		}

		[Test] public void ChangedValue_PassesValidating()
		{
			Options options = new Options();
			PropertyConverterForm form = new PropertyConverterForm();
			new PropertyConverter(options, form);
			form.Show();
			try
			{
				NumericUpDown count = (NumericUpDown)Find(form, "Count");
				NumericUpDown fixedValue = (NumericUpDown)Find(form, "Fixed");
				PELSALIA.Windows.Forms.PropertyPane page = (PELSALIA.Windows.Forms.PropertyPane)count.Parent;
				Assert.AreEqual("Int", page.Text);
				// The first part of the category path becomes the parent node of the pane.
				Assert.AreEqual("Numbers", page.PaneNode.Parent.Text);
				Assert.AreEqual(3m, fixedValue.Value);

				ErrorProvider errors = (ErrorProvider)typeof(PropertyConverterForm)
					.GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				count.Value = 7;
				Assert.AreEqual(7, options.Count);
				count.Value = 13;
				Assert.AreEqual(7, options.Count);
				Assert.AreEqual("too big", errors.GetError(count));
				count.Value = 12;
				Assert.AreEqual(12, options.Count);
				Assert.AreEqual(string.Empty, errors.GetError(count));

				fixedValue.Value = 5;
				Assert.AreEqual(3, options.Fixed);
				Assert.AreEqual(string.Empty, errors.GetError(fixedValue));
			}
			finally
			{
				form.Close();
			}
		}
	}
}
