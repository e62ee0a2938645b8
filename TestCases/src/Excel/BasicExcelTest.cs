/*
 * Copies Excel data into XML files: a workbook is read with ExcelReader and a table is handed to
 * ExcelWriter, whose calls run as CreateFile, GenerateWorksheet, CloseFile. NUnit builds one
 * fixture instance, so the writer and reader made in the constructor are shared by all its tests.
 */
namespace TestCases.Excel
{
    using System.Data;

    using CStock;
    using CUtil;
    using CUtil.Excel;

    using NUnit.Framework;

    using TestCases.StockData;

    [TestFixture]
    public class BasicExcelTest : ProgramContext_TestCases
    {
        ExcelWriter excelWriter;

        ExcelReader excelReader;

        public BasicExcelTest()
        {
            this.excelWriter = new ExcelWriter();
            this.excelReader = new ExcelReader();
        }

        public void WriteDataTableInExcel()
        {
            DataTable table = new DataTable("StatusReport");

            table.Columns.Add("Index");
            table.Columns.Add("Date");

            DataRow dr = table.NewRow();
            dr[0] = "1";
            dr[1] = "12.12.12";
            table.Rows.Add(dr);
            excelWriter.CreateFile(programContext.Path + @"\test.xml");
            excelWriter.GenerateWorksheet(table, "Test");
            excelWriter.CloseFile();
        }

        [Test]
        public void WriteExcel()
        {
            string readPath = this.programContext.Path + @"\A_Simulation_01.xls";
            // When the workbook can't be read, the test writes nothing and ends without a check.
            if (this.excelReader.ReadExcelFile_SetDataSet(readPath))
            {
                // Only the first table of the read data set is written out.
                DataTable opeAssets = this.excelReader.DataSetExcel.Tables[0];

                this.excelWriter.CreateFile(this.programContext.Path + @"\REsult.xml");
                this.excelWriter.GenerateWorksheet(opeAssets, "Test");
                this.excelWriter.CloseFile();
            }
        }
    }
}
