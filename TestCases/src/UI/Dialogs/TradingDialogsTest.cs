/*
 * The tests build the trade-system editor and the indicator builder from the shared ProgramContext
 * without showing them. They find the row controls by type and reach each row's combo and check
 * boxes by control name. Edits are made by setting SelectedItem, Text or Checked, and menu items
 * are clicked by position or by name. Each saved result is then loaded back, the trade system from
 * its template file by path and the composed indicator from IndEvaluator.IndicatorsComposed by ID.
 * Two tests check a single row alone: that edits raise ConditionChanged, and that setting
 * TradeCondition keeps the given object.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CIndicators;
using CStock;
using CTrading;
using CUtil;
using NUnit.Framework;

namespace TestCases.UI.Dialogs
{
	/// <summary>
	/// The trade system editor and the custom indicator builder, created but not shown: rows are
	/// changed through their controls, the dialog's own Save menu writes the file, which is read
	/// back.
	/// </summary>
	[TestFixture] public class TradingDialogsTest
	{
		ProgramContext programContext;

		[SetUp] public void Init()
		{
			programContext = ProgramContext.Instance;
		}

		// the rows (user controls of type T) of a dialog, in the order they were added
		static List<T> Rows<T>(Control dialog) where T : Control
		{
			List<T> rows = new List<T>();
			// Only direct children of the dialog are searched, in Controls order. A row placed
			// inside another container would not be found.
			foreach (Control c in dialog.Controls)
				if (c is T)
					rows.Add((T)c);
			return rows;
		}

		static ComboBox Combo(Control row, string name)
		{
			// The control is found by its Name key within the row.
			return (ComboBox)row.Controls[name];
		}

		[Test] public void DialogTradeSystem_ChangeRowsAndSave()
		{
			const string id = "DialogTS";
			TradeSystemFactory tsf = new TradeSystemFactory();
			tsf.Create(id);
			tsf.Create_TestData();
			Assert.IsTrue(tsf.Serialize());
			// The dialog edits the simulation's trade system, as the final AreSame checks, so
			// DialogTS is set here first.
			Assert.IsTrue(((TradeSimulation)programContext.TradeEconomy.TradeSimulation).SetTradeSystem(id));

			DialogTradeSystem dialog = new DialogTradeSystem(programContext);
			List<ConditionTradeSystem> rows = Rows<ConditionTradeSystem>(dialog);
			// The two rows come from the test data of the factory.
			Assert.AreEqual(2, rows.Count);
			Combo(rows[0], "comboBoxGreaterOrLess").SelectedItem = "<=";
			Combo(rows[0], "comboBoxThresholdValueOrIndicator").Text = "25";
			MenuItem menu = dialog.Menu.MenuItems[0];
			menu.MenuItems[4].PerformClick();   // Add Trade Condition
			rows = Rows<ConditionTradeSystem>(dialog);
			Assert.AreEqual(3, rows.Count);
			Combo(rows[2], "comboBoxBuyOrSell").SelectedItem = "Sell";
			menu.MenuItems[2].PerformClick();   // Save

			// The saved template is read back from TradeSystemsTemplatesPath under the ID with
			// .xml.
			ITradeSystem saved = TradeSystem.GetTradeSystemTemplate(programContext.Configuration.Directories.TradeSystemsTemplatesPath + "\\" + id + ".xml");
			// Row 0 is the only buy condition, and it carries the two edits made above.
			Assert.AreEqual(1, saved.BuyConditions.Length);
			Assert.AreEqual("<=", saved.BuyConditions[0].GreaterOrLess);
			Assert.AreEqual("25", saved.BuyConditions[0].ThresholdValueOrIndicator);
			// The added row, switched to Sell, makes the second sell condition.
			Assert.AreEqual(2, saved.SellConditionsCollection.Count);
			// A new row's indicator starts as the first available indicator name.
			Assert.AreEqual(IndEvaluator.IndicatorsAvailableNames[0], ((ITradeCondition)saved.SellConditionsCollection[1]).IndicatorName);
			Assert.AreSame(dialog.TradeSystem, programContext.TradeEconomy.TradeSimulation.TradeSystem);
			dialog.Dispose();
		}

		[Test] public void ConditionTradeSystem_EditRaisesConditionChanged()
		{
			ConditionTradeSystem row = new ConditionTradeSystem(1, new TradeCondition());
			int changed = 0;
			// The row was built with index 1, and the event must report it as e.Index.
			row.ConditionChanged += delegate(object sender, ConditionChangedEvent e) { Assert.AreEqual(1, e.Index); changed++; };
			Combo(row, "comboBoxGreaterOrLess").SelectedItem = "<";
			// Greater is used rather than an exact count, so more than one event for one edit
			// still passes.
			Assert.Greater(changed, 0, "a new comparison is told");
			int before = changed;
			((CheckBox)row.Controls["checkBoxIsIndicator"]).Checked = true;
			Assert.Greater(changed, before, "a threshold indicator is told");
		}

		[Test] public void ConditionTradeSystem_SetConditionIsShownAndKept()
		{
			ConditionTradeSystem row = new ConditionTradeSystem(0, new TradeCondition());
			TradeCondition set = new TradeCondition();
			set.BuyOrSell = "Sell";
			set.ThresholdValueOrIndicator = "30";
			// The setter must keep the given object and show its values without writing the row's
			// old values into it.
			row.TradeCondition = set;
			Assert.AreEqual("Sell", Combo(row, "comboBoxBuyOrSell").Text);
			Assert.AreSame(set, row.TradeCondition);
			Assert.AreEqual("Sell", set.BuyOrSell, "not overwritten by the old condition's values");
			Assert.AreEqual("30", set.ThresholdValueOrIndicator);
		}

		[Test] public void DialogIndicatorBuilder_HeldIndicatorChangedAndSaved()
		{
			IndicatorComposed held = new IndicatorComposed();
			held.IsGlobal = true;
			IndicatorElement e = new IndicatorElement();
			e.IndicatorOrShare = "RSI";
			e.IndicatorInterval = 14;
			held.IndicatorElements.Add(e);
			e = new IndicatorElement();
			e.OperatorString = "-";
			e.IndicatorOrShare = "MovingAverageExponential";
			e.IndicatorInterval = 10;
			held.IndicatorElements.Add(e);
			// The dialog opens with the context's held indicator, here RSI 14 minus EMA 10, one
			// row per element.
			programContext.IndicatorComposed = held;

			DialogIndicatorBuilder dialog = new DialogIndicatorBuilder(programContext);
			List<ConditionIndicatorBuilder> rows = Rows<ConditionIndicatorBuilder>(dialog);
			Assert.AreEqual(2, rows.Count);
			Combo(rows[1], "comboBoxOperator").SelectedItem = "*";
			Combo(rows[1], "comboBoxIndicatorInterval").SelectedItem = "20";
			// The menu strip is found among the dialog's children like the rows, and its first
			// item's drop-down holds the named commands.
			ToolStripMenuItem menu = (ToolStripMenuItem)Rows<MenuStrip>(dialog)[0].Items[0];
			menu.DropDownItems["menuSave"].PerformClick();

			IndicatorComposed saved = null;
			// When IDs repeat, the last match is kept.
			foreach (IndicatorComposed ic in IndEvaluator.IndicatorsComposed)
				if (ic.ID == held.ID)
					saved = ic;
			Assert.IsNotNull(saved);
			Assert.IsTrue(saved.IsGlobal);
			Assert.AreEqual(2, saved.IndicatorElements.Count);
			Assert.AreEqual("RSI", saved.IndicatorElements[0].IndicatorOrShare);
			Assert.AreEqual("*", saved.IndicatorElements[1].OperatorString);
			Assert.AreEqual(20, saved.IndicatorElements[1].IndicatorInterval);

			// a new indicator's first element is the first row again
			menu.DropDownItems["menuCreateNew"].PerformClick();
			menu.DropDownItems["menuAddElement"].PerformClick();
			rows = Rows<ConditionIndicatorBuilder>(dialog);
			Assert.AreEqual(1, rows.Count);
			// A single row of a new indicator sits 50 pixels below the top of the client area.
			Assert.AreEqual(dialog.ClientRectangle.Top + 50, rows[0].Top);
			dialog.Dispose();
		}
	}
}
