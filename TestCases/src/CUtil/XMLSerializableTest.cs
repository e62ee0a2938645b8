using System;
using System.IO;
using CStock;
using CUtil;
using NUnit.Framework;

namespace TestCases.CUtilTests
{
	/// <summary>
	/// The persistence rule every stored object rests on: saved as &lt;Path&gt;\&lt;ID&gt;.xml and read back,
	/// and the change event with the old and new value.
	/// </summary>
	[TestFixture]
	public class XMLSerializableTest
	{
		[Test] public void Serialize_DeSerialize_And_ObjectChanged()
		{
			string dir = Path.Combine(Path.GetTempPath(), "galrinix_xml_" + Guid.NewGuid().ToString("N"));
			IndicatorComposed ind = new IndicatorComposed();
			ind.ID = "Composed1";
			ind.Path = dir;
			ind.IsGlobal = true;
			IndicatorElement el = new IndicatorElement();
			el.IndicatorOrShare = "RSI";
			ind.IndicatorElements.Add(el);
			Assert.IsTrue(ind.Serialize());
			Assert.IsTrue(File.Exists(Path.Combine(dir, "Composed1.xml")));

			object o = null;
			Assert.IsTrue(new IndicatorComposed { ID = "Composed1", Path = dir }.DeSerialize(ref o));
			IndicatorComposed back = (IndicatorComposed)o;
			Assert.IsTrue(back.IsGlobal);
			Assert.AreEqual("RSI", back.IndicatorElements[0].IndicatorOrShare);
			Directory.Delete(dir, true);

			DataItem di = new DataItem();
			di.Symbol = "OLD";
			ObjectChangedEventArgs args = null;
			di.ObjectChanged += (s, e) => args = e;
			di.Symbol = "NEW";
			Assert.IsNotNull(args);
			Assert.AreEqual("OLD", args.OldValue);
			Assert.AreEqual("NEW", args.NewValue);
		}
	}
}
