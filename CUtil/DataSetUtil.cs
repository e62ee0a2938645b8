/*
 * Adds two placeholder rows to the first table of a DataSet, with text such as "Value 0-1" for row
 * 0, column 1; a null DataSet or one with no tables is left untouched.
 */
namespace CUtil
{
	using System;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Data;

	/// <summary>
	/// Summary description for DataSetUtil.
	/// </summary>
	public class DataSetUtil
	{
		public DataSetUtil()
		{
		}

		public static void FillDataSet(DataSet parDataSet)
		{
			if (parDataSet != null)
			{
				if (parDataSet.Tables != null && parDataSet.Tables.Count > 0)
				{
					DataTable dt1 = parDataSet.Tables[0];
					for (int i = 0; i < 2; i++)
					{
						DataRow dr1 = dt1.NewRow();
						for (int j = 0; j < dr1.ItemArray.Length; j++)
							try
							{
								// A column that rejects text, such as an Int32 column, logs the
								// failure and keeps its default value, and the row is still added.
								dr1[j] = "Value " + i.ToString() + "-" + j.ToString();
							}
							catch (Exception ex)
							{
								System.Diagnostics.Debug.WriteLine(
									"Error setting DataRowValue ["
									+ i + "," + j
									+ "]: " + ex.Message);
							}

						dt1.Rows.Add(dr1);
					}
				}
			}
		}
	}
}
