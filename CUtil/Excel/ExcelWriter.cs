/*
 * Writes a workbook in the XML Spreadsheet (SpreadsheetML) text format that Excel opens, with one
 * worksheet per DataTable. The calls must come in order: CreateFile opens the shared StreamWriter
 * and writes the declaration, document properties and styles. GenerateWorksheet may then run any
 * number of times, and each run appends one complete Worksheet. CloseFile writes the closing
 * Workbook tag and closes the stream.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Diagnostics;

namespace CUtil.Excel
{
	public class ExcelWriter
	{
		/// <summary>
		/// Set by CreateFile; until then it is null, and the other two methods throw
		/// NullReferenceException.
		/// </summary>
		private StreamWriter streamWriter;
		/// <summary>
		/// Added on top of the newline that WriteLine already writes, so the output has blank lines
		/// between elements, which XML ignores.
		/// </summary>
		private string crlf = "\r\n";

		public ExcelWriter()
		{
		}

		public bool CloseFile()
		{
			// Must come after the last worksheet; the method always returns true, and write or
			// close failures reach the caller.
			streamWriter.WriteLine("</Workbook>" + crlf);
			streamWriter.Close();
			return true;
		}

		/* init properties */
		public bool CreateFile(string fileName)
		{
			FileInfo fi = new FileInfo(fileName);

			streamWriter = null;
			try
			{
				streamWriter = fi.CreateText();
			}
			catch (Exception ex)
			{
				// On failure, the user sees a message, the file is deleted and recreated empty,
				// and false is returned without the header below. An exception from Delete or from
				// the second CreateText reaches the caller.
				MessageBox.Show("File is in use " + fileName + " ; " +
					ex.Message);
				System.IO.File.Delete(fileName);
				streamWriter = fi.CreateText();
				return false;
			}

			// The title puts DateTime.Now text inside CDATA, so that text needs no escaping.
			streamWriter.WriteLine("<?xml version=\"1.0\"?>" + crlf +
				"<?mso-application progid=\"Excel.Sheet\"?>" + crlf +
				"<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"" + crlf +
				"xmlns:o=\"urn:schemas-microsoft-com:office:office\"" + crlf +
				"xmlns:x=\"urn:schemas-microsoft-com:office:excel\"" + crlf +
				"xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"" + crlf +
				"xmlns:html=\"http://www.w3.org/TR/REC-html40\">" + crlf +
				"<DocumentProperties xmlns=\"urn:schemas-microsoft-com:office:office\">" +
				"<Author>Pat</Author>" + crlf +
				"<LastAuthor>Pat</LastAuthor>" + crlf +
				"<Company>Pat.example</Company>" + crlf +
				"<Title><![CDATA[Pats " + DateTime.Now.ToString() + "]]></Title>" + crlf +
				"<Subject>Pricing Report</Subject>" + crlf +
				"<Version>11.6408</Version>" + crlf +
				"</DocumentProperties>");

			streamWriter.WriteLine("<OfficeDocumentSettings xmlns=\"urn:schemas-microsoft-com:office:office\">"
				+ crlf +
				"<DownloadComponents/>" + crlf +
				"</OfficeDocumentSettings>" + crlf +
				"<ExcelWorkbook xmlns=\"urn:schemas-microsoft-com:office:excel\">" + crlf +
				"</ExcelWorkbook>");

			// GenerateWorksheet uses these style IDs: BoldAndUnderline for the header row, s26 for
			// columns 2 to 5, and Date for columns 6 and 7.
			streamWriter.WriteLine("<Styles>" + crlf +
				"  <Style ss:ID=\"Default\" ss:Name=\"Normal\">" + crlf +
				"    <Alignment ss:Vertical=\"Bottom\"/>" + crlf +
				"    <Borders/>" + crlf +
				"    <Font/>" + crlf +
				"    <Interior/>" + crlf +
				"    <NumberFormat/>" + crlf +
				"    <Protection/>" + crlf +
				"  </Style>" + crlf +
				"  <Style ss:ID=\"BoldAndUnderline\">" + crlf +
				"    <Font x:Family=\"Swiss\" ss:Bold=\"1\" ss:Underline=\"Single\"/>" + crlf +
				"  </Style>" + crlf +
				"  <Style ss:ID=\"s26\">" + crlf +
				"    <Alignment ss:Horizontal=\"Right\" ss:Vertical=\"Bottom\"/>" + crlf +
				"    <NumberFormat ss:Format=\"&quot;$&quot;#,##0.00\"/>" + crlf +
				"  </Style>" + crlf +
				"  <Style ss:ID=\"Date\">" + crlf +
				// see http://support.microsoft.com/kb/245049/en-us
				"    <NumberFormat ss:Format=\"[$-409]m/d/yy\\ h:mm\\ AM/PM;@\"/>" + crlf +
				"  </Style>" + crlf +
				"</Styles>" + crlf);

			return true;
		}

		/* generatesWorkSheet from DataTable
		 */
		public bool GenerateWorksheet(DataTable dataTable, string worksheetName)
		{
			int i;
			DataRow row;
			int j;

			// Debug.Assert fires only in debug builds; release builds rely on the check below,
			// which writes nothing and returns false.
			Debug.Assert(!(dataTable == null), "DataTable is null");
			if (dataTable == null)
				return false;

			// The sheet name is escaped and written with a leading space, so a quote or an
			// ampersand in worksheetName does not break the XML.
			streamWriter.WriteLine("<Worksheet ss:Name=\" "
				+ System.Security.SecurityElement.Escape(worksheetName) + "\">" + crlf +
				"<Table x:FullColumns=\"1\"" + crlf +
				"x:FullRows=\"1\" ss:DefaultColumnWidth=\"48.905660377358487\"" + crlf +
				"ss:DefaultRowHeight=\"12.90566037735849\">" + crlf);

			// widths of each column
			streamWriter.WriteLine("<Column ss:Index=\"1\" ss:Width=\"100\"/>");
			// Widths and styles are fixed for the first seven columns whatever the table holds;
			// any later column gets the Table default width and no column style.
			streamWriter.WriteLine("<Column ss:Index=\"2\" ss:Width=\"100\" ss:StyleID=\"s26\"/>");
			streamWriter.WriteLine("<Column ss:Index=\"3\" ss:Width=\"100\" ss:StyleID=\"s26\"/>");
			streamWriter.WriteLine("<Column ss:Index=\"4\" ss:Width=\"100\" ss:StyleID=\"s26\"/>");
			streamWriter.WriteLine("<Column ss:Index=\"5\" ss:Width=\"100\" ss:StyleID=\"s26\"/>");
			streamWriter.WriteLine("<Column ss:Index=\"6\" ss:Width=\"100\" ss:StyleID=\"Date\"/>");
			streamWriter.WriteLine("<Column ss:Index=\"7\" ss:Width=\"100\" ss:StyleID=\"Date\"/>");

			try
			{
				// The headers come from the ColumnNames in the DataTable
				streamWriter.WriteLine("<Row ss:StyleID=\"BoldAndUnderline\">");
				for (i = 0; i < dataTable.Columns.Count; i++)
				{
					streamWriter.WriteLine("<Cell><Data ss:Type=\"String\">");
					streamWriter.WriteLine(System.Security.SecurityElement.Escape(dataTable.Columns[i].ColumnName));
					streamWriter.WriteLine("</Data></Cell>");
				}
				streamWriter.WriteLine("</Row>" + crlf);
			}
			catch (Exception ex)
			{
				// A header failure is reported, and writing carries on with the data rows.
				Debug.Assert(false, "Error writing Excel columns: " + ex.Message);
			}

			// for each row in the dataTable
			for (i = 0; i < dataTable.Rows.Count; i++)
			{
				streamWriter.WriteLine("<Row>");
				row = dataTable.Rows[i];
				// for each cell in the row
				for (j = 0; j < row.ItemArray.GetLength(0); j++)
				{
					streamWriter.WriteLine("<Cell><Data ss:Type=\"String\">");
					streamWriter.WriteLine(System.Security.SecurityElement.Escape(row[j].ToString()));
					streamWriter.WriteLine("</Data></Cell>");
				}
				streamWriter.WriteLine("</Row>" + crlf);
			}

			streamWriter.WriteLine("</Table>" + crlf);
			streamWriter.WriteLine("<WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\">" + crlf +
				"<Selected/>" + crlf +
				"<Panes>" + crlf +
				"<Pane>" + crlf +
				"<Number>3</Number>" + crlf +
				"<ActiveRow>1</ActiveRow>" + crlf +
				"</Pane>" + crlf +
				"</Panes>" + crlf +
				"<ProtectObjects>False</ProtectObjects>" + crlf +
				"<ProtectScenarios>False</ProtectScenarios>" + crlf +
				"</WorksheetOptions>" + crlf +
				"</Worksheet>");

			// Returns true whenever the table is not null; an exception while writing rows is not
			// caught and reaches the caller.
			return true;
		}
	}
}
