using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using global::ExcelDataReader;

namespace CUtil.Excel
{
	/// <summary>
	/// Reads an Excel workbook into a DataSet: one DataTable per worksheet, named after the
	/// worksheet. The first row of a sheet holds the column headers: it names the columns and
	/// stays the first row of the table (Rows[0]), the data follows from Rows[1]. The cells keep
	/// the types of the workbook (double, DateTime, bool, string; empty cells DBNull).
	/// Binary workbooks (.xls) and Open XML workbooks (.xlsx) are read with the ExcelDataReader
	/// package, which detects the format by content; XML spreadsheets (SpreadsheetML, the format
	/// ExcelWriter writes) are read here.
	/// </summary>
	public class ExcelDataReader
	{
		private const string spreadsheetNamespace = "urn:schemas-microsoft-com:office:spreadsheet";

		/// <summary>
		/// The workbook read by ReadExcelFile; null before
		/// </summary>
		protected DataSet m_dataSetExcel;

		/// <summary>
		/// Creates the reader
		/// </summary>
		public ExcelDataReader()
		{
		}

		/// <summary>
		/// The workbook read by ReadExcelFile: one table per worksheet
		/// </summary>
		public DataSet DataSetExcel
		{
			get { return m_dataSetExcel; }
		}

		/// <summary>
		/// Reads the workbook into DataSetExcel. False if the file is missing or cannot be read.
		/// </summary>
		public bool ReadExcelFile(string fileName)
		{
			try
			{
				if (String.IsNullOrEmpty(fileName) || !File.Exists(fileName))
				{
					Debug.Assert(false, "Excel file does not exist: " + fileName);
					return false;
				}
				using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					DataSet dataSet;
					if (IsXmlFile(stream))
					{
						dataSet = ReadSpreadsheetML(stream);
					}
					else
					{
						using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
						{
							dataSet = ReadDataSet(reader);
						}
					}
					dataSet.DataSetName = Path.GetFileNameWithoutExtension(fileName);
					m_dataSetExcel = dataSet;
				}
				return true;
			}
			catch (Exception ex)
			{
				Debug.Assert(false, "Error reading Excel file " + fileName, ex.Message);
				return false;
			}
		}

		#region ExcelDataReader package

		private static DataSet ReadDataSet(IExcelDataReader reader)
		{
			DataSet dataSet = new DataSet();
			do
			{
				List<object[]> rows = new List<object[]>();
				int fieldCount = 0;
				while (reader.Read())
				{
					int count = reader.FieldCount;
					object[] values = new object[count];
					for (int i = 0; i < count; i++)
					{
						values[i] = reader.GetValue(i);
					}
					if (count > fieldCount)
						fieldCount = count;
					rows.Add(values);
				}
				AddTable(dataSet, reader.Name, rows, fieldCount);
			}
			while (reader.NextResult());
			return dataSet;
		}

		#endregion

		#region SpreadsheetML

		private static bool IsXmlFile(Stream stream)
		{
			byte[] start = new byte[512];
			int read = stream.Read(start, 0, start.Length);
			stream.Position = 0;
			int pos = 0;
			// skip a byte order mark and white space
			if (read >= 3 && start[0] == 0xEF && start[1] == 0xBB && start[2] == 0xBF)
				pos = 3;
			while (pos < read && (start[pos] == ' ' || start[pos] == '\t' || start[pos] == '\r' || start[pos] == '\n'))
				pos++;
			return pos < read && start[pos] == '<';
		}

		private static DataSet ReadSpreadsheetML(Stream stream)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(stream);
			XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("ss", spreadsheetNamespace);

			DataSet dataSet = new DataSet();
			foreach (XmlElement sheet in doc.SelectNodes("//ss:Worksheet", ns))
			{
				// ExcelWriter writes the sheet name with a leading space
				string sheetName = sheet.GetAttribute("Name", spreadsheetNamespace).Trim();
				List<object[]> rows = new List<object[]>();
				int fieldCount = 0;
				int rowIndex = 0;
				foreach (XmlElement row in sheet.SelectNodes("ss:Table/ss:Row", ns))
				{
					int index = ReadIndex(row, rowIndex);
					while (rowIndex < index - 1)
					{
						rows.Add(new object[0]);
						rowIndex++;
					}
					List<object> values = new List<object>();
					foreach (XmlElement cell in row.SelectNodes("ss:Cell", ns))
					{
						int cellIndex = ReadIndex(cell, values.Count);
						while (values.Count < cellIndex - 1)
							values.Add(null);
						XmlElement data = cell.SelectSingleNode("ss:Data", ns) as XmlElement;
						values.Add(data == null ? null : ReadCellValue(data));
					}
					if (values.Count > fieldCount)
						fieldCount = values.Count;
					rows.Add(values.ToArray());
					rowIndex++;
				}
				AddTable(dataSet, sheetName, rows, fieldCount);
			}
			return dataSet;
		}

		/// <summary>
		/// The 1-based ss:Index of a row or cell, else the one after the previous
		/// </summary>
		private static int ReadIndex(XmlElement element, int countBefore)
		{
			string index = element.GetAttribute("Index", spreadsheetNamespace);
			int result;
			if (!String.IsNullOrEmpty(index) && Int32.TryParse(index, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
				return result;
			return countBefore + 1;
		}

		private static object ReadCellValue(XmlElement data)
		{
			string type = data.GetAttribute("Type", spreadsheetNamespace);
			string text = data.InnerText.Trim();
			if (text.Length == 0)
				return null;
			switch (type)
			{
				case "Number":
					double number;
					if (Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
						return number;
					break;
				case "DateTime":
					DateTime date;
					if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
						return date;
					break;
				case "Boolean":
					return text == "1" || text.ToLowerInvariant() == "true";
			}
			return text;
		}

		#endregion

		/// <summary>
		/// Adds a table named after the sheet; the first row names the columns and stays the
		/// first row.
		/// </summary>
		private static void AddTable(DataSet dataSet, string sheetName, List<object[]> rows, int fieldCount)
		{
			string tableName = String.IsNullOrEmpty(sheetName) ? "Sheet" + (dataSet.Tables.Count + 1).ToString() : sheetName;
			if (dataSet.Tables.Contains(tableName))
				tableName = tableName + "_" + (dataSet.Tables.Count + 1).ToString();
			DataTable table = new DataTable(tableName);

			object[] header = rows.Count > 0 ? rows[0] : new object[0];
			for (int i = 0; i < fieldCount; i++)
			{
				string columnName = null;
				if (i < header.Length && header[i] != null && header[i] != DBNull.Value)
					columnName = Convert.ToString(header[i], CultureInfo.InvariantCulture).Trim();
				if (String.IsNullOrEmpty(columnName) || table.Columns.Contains(columnName))
					columnName = "Column" + i.ToString(CultureInfo.InvariantCulture);
				if (table.Columns.Contains(columnName))
					columnName = columnName + "_" + i.ToString(CultureInfo.InvariantCulture);
				table.Columns.Add(columnName, typeof(object));
			}

			foreach (object[] values in rows)
			{
				DataRow row = table.NewRow();
				for (int i = 0; i < values.Length && i < fieldCount; i++)
				{
					row[i] = values[i] == null ? DBNull.Value : values[i];
				}
				table.Rows.Add(row);
			}
			dataSet.Tables.Add(table);
		}
	}
}
