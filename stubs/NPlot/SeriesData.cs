// Part of the NPlot stand-in (the NPlot plotting library is not served here): reads the data a plot
// was given (arrays, ArrayLists or DataTable columns) as numbers. Dates become DateTime ticks, as on
// NPlot's DateTimeAxis.
using System;
using System.Collections;
using System.Data;

namespace NPlot
{
    internal static class SeriesData
    {
        /// <summary>
        /// The values of a list as doubles; dates as ticks when datesAsTicks, DBNull as NaN.
        /// </summary>
        internal static double[] ToDoubles(IList list, bool datesAsTicks)
        {
            if (list == null)
                return new double[0];
            double[] r = new double[list.Count];
            for (int i = 0; i < list.Count; i++)
                r[i] = ToDouble(list[i]);
            return r;
        }

        internal static double ToDouble(object o)
        {
            if (o == null || o is DBNull)
                return double.NaN;
            if (o is DateTime)
                return ((DateTime)o).Ticks;
            return Convert.ToDouble(o);
        }

        /// <summary>
        /// The column of a DataTable (or DataView) data source as a list.
        /// </summary>
        internal static IList Column(object dataSource, object columnName)
        {
            DataTable dt = dataSource as DataTable;
            if (dt == null && dataSource is DataView)
                dt = ((DataView)dataSource).Table;
            if (dt == null || columnName == null)
                return null;
            string col = columnName.ToString();
            ArrayList l = new ArrayList();
            foreach (DataRow dr in dt.Rows)
                l.Add(dr[col]);
            return l;
        }

        /// <summary>
        /// The ordinate list of a sequence plot: a list as given, or 0..n-1 when no abscissa is given.
        /// </summary>
        internal static IList AbscissaOrIndex(object abscissa, int count)
        {
            IList l = abscissa as IList;
            if (l != null)
                return l;
            ArrayList r = new ArrayList();
            for (int i = 0; i < count; i++)
                r.Add((double)i);
            return r;
        }
    }
}
