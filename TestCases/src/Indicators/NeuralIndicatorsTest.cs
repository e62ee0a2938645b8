namespace TestCases.Indicators
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using CNeural;
	using CStock;
	using NUnit.Framework;

	/// <summary>
	/// The neural networks: the program's test network and the neural indicators trained on a
	/// share's quotes.
	/// </summary>
	[TestFixture] public class NeuralIndicatorsTest
	{
		/// <summary>
		/// As the menu runs it: the simple network, then the back-propagation network trained on
		/// the OR patterns and simulated.
		/// </summary>
		[Test] public void NetworkNeuralTest()
		{
			TestNeuronalNetwork neuralTest = new TestNeuronalNetwork(ProgramContext.Instance);
			neuralTest.TrainNetworkNeural();
			neuralTest.SimulateTest();
			NetworkBackPropagation network = neuralTest.NetworkNeural;
			Assert.IsFalse(network.IsLearning);
			Assert.Less((double)network.GetSimulationResults()[0], 0.2);

			network.SimulateNetwork(new NeuralPattern(new ArrayList { 1.0, 0.0 }, new ArrayList { 1.0 }));
			Assert.Greater((double)network.GetSimulationResults()[0], 0.8);
		}

		/// <summary>A pattern file that cannot be read gives no list.</summary>
		[Test] public void PatternList_LoadBadFile()
		{
			string file = System.IO.Path.GetTempFileName();
			System.IO.File.WriteAllText(file, "<patterns number=\"1\" inputs=\"1\" outputs=\"1\"><pattern><input>x</input></pattern></patterns>");
			Assert.IsNull(NeuralPatternList.Load(file));
			System.IO.File.Delete(file);
		}

		/// <summary>A copy takes the pattern's ID, and a later pattern still gets a new one.</summary>
		[Test] public void Pattern_CopyKeepsIDsUnique()
		{
			NNPattern first = new NNPattern(), second = new NNPattern(), third = new NNPattern();
			second.Copy(first);
			Assert.AreEqual(first.PatternID, second.PatternID);
			Assert.Greater(new NNPattern().PatternID, third.PatternID);
		}

		/// <summary>
		/// On quotes rising 3 % a day, NeuralOHLC predicts a rise after its window of 21 days
		/// (the close a day later, raised by 20 %); NeuralSignal, trained on the sign of AResult
		/// (the rise to come), gives a positive signal where that sign is positive. Each value
		/// has the date of its quote.
		/// </summary>
		[Test] public void NeuralIndicatorsOnRisingQuotes()
		{
			IDataClass dc = IndicatorJobsTest.NewShare("NeuralShare", 40, i => 100 * Math.Pow(1.03, i));
			IIndicator neuralOHLC = dc.CreateIndicator("NeuralOHLC_5");
			IIndicator neuralSignal = dc.CreateIndicator("NeuralSignal_5");
			IList<double> ohlc = neuralOHLC.ValuesFloat;
			IList<double> signal = neuralSignal.ValuesFloat;
			IList<double> aresult = dc.CreateIndicator("AResult_5").ValuesFloat;
			Assert.AreEqual(dc.SeriesTime, neuralOHLC.ValuesDateTime);
			Assert.AreEqual(dc.SeriesTime, neuralSignal.ValuesDateTime);
			for (int i = 22; i < 40; i++)
				Assert.AreEqual(1.2 * 100 * Math.Pow(1.03, i), ohlc[i], 1e-3, "NeuralOHLC " + i);
			for (int i = 21; i < 40; i++)
				if (aresult[i - 1] > 0)
					Assert.Greater(signal[i], 0.5, "NeuralSignal " + i);
		}
	}
}
