using CSettingsUI;

namespace TestCases.UI.SettingsUI
{
	/// <summary>
	/// The options dialog laid out from a new Settings object's categorised properties.
	/// </summary>
	public class SettingsTestForm : PropertyConverterForm
	{
		public SettingsTestForm()
		{
			// The converter is not stored; its bindings keep it reachable.
			new PropertyConverter(new Settings(), this);
		}
	}
}
