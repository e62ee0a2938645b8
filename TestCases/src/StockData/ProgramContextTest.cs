/*
 * Tests creating, configuring, opening and saving program contexts through the inherited
 * programContext field. Several tests replace that field with a context from ProgramFactory or
 * CStock.ProgramContext.CreateProgramContext before working on it. Tests tagged Modal can be
 * picked or left out by category. Save_ProgramContext resets the path from the configuration first
 * and then requires Serialize to return true.
 */
namespace TestCases.StockData
{
	using System;
	using System.IO;
	using CStock;
	using CUtil;
	using CUtil.Excel;
	using NUnit.Framework;

	[TestFixture] public class ProgramContextTest : ProgramContext_TestCases
	{
		/// <summary>
		/// Gives outside code read access to the inherited context field.
		/// </summary>
		public IProgramContext ProgramContext {
			get { return programContext; }
		}

		[Test] public void CREATE_new_ProgramContext_And_SAVE()
		{
			// create and save new
			ProgramFactory progFactory = new ProgramFactory();
			// The result of Create_TestData is not checked. The factory's context replaces the
			// field before it is saved.
			progFactory.Create_TestData();
			programContext = progFactory.ProgramContext;
			Save_ProgramContext();
		}

		[Test] public void ConfigurationTest()
		{
			// The same label is passed to WriteCurrentTime and GetTimeSpanMilliseconds, so the
			// logged span covers the configuration steps between them.
			programContext.Logfile.WriteCurrentTime("ConfigurationTest");
			programContext.GetOrCreateConfiguration(false);
			IConfiguration configuration = programContext.Configuration;
			Assert.IsNotNull(configuration);

			Assert.IsTrue(programContext.Configuration.ResetPathFromConfiguration());

			double timeSpan = programContext.Logfile.GetTimeSpanMilliseconds("ConfigurationTest");
			System.Diagnostics.Debug.WriteLine("TimeSpan for ConfigurationTest: " + timeSpan.ToString());
		} 

		[Test, Category("Modal")] public void CreateNewProgramContext_Test()
		{
			// create new ProgramContext
			string id = "Test";
			// With id Test, the path becomes the application base directory, then Data, then Test.
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
				"Data", id);
			programContext = CStock.ProgramContext.CreateProgramContext (path, id, false);
		}

		[Test] public void ProgramContext_OpenOrCreate_Last()
		{
			// A new context is created first, and then the last saved one is opened into it.
			programContext = CStock.ProgramContext.CreateProgramContext(false);
			programContext.OpenLastSaved();
		}

		[Test, Category("Modal")] public void ProgramContext_OpenOrCreate_Default() 
		{
			programContext = CStock.ProgramContext.CreateProgramContext(false);
			var id = "Default";
			programContext.ProgramContext_OpenOrCreate(id, false);
		}

		[Test, Category("Modal")] public void ProgramContext_OpenOrCreate_NewTest()
		{
			programContext = CStock.ProgramContext.CreateProgramContext(false);
			var id = "NewTest";
			programContext.ProgramContext_OpenOrCreate(id, false);
		}
		
		[Test] public void CreateAndSave_NewProgramContext()
		{
			// Gives the current context a new path and the ID test2, so the save goes there.
			string path = CStock.ProgramContext.PathBin;
			programContext.SetNewPath_ID(path, "test2");

			Save_ProgramContext();
		}

		void Save_ProgramContext() 
		{
			// The path must be reset before Serialize, which has to return true.
			programContext.ResetPathFromConfiguration();
			Assert.IsTrue(programContext.Serialize());
		}
	}
}
