/*
 * IProfile is a stock object that carries a list of chart lines, and IPrognosis holds the settings
 * and fitted parameters (with their errors) for a prognosis.
 */
using System;
using System.Collections.Generic;
using CUtil;

namespace CStock
{
    public interface IProfile : IStockObjectBase
    {
        IList<ChartLine> ChartLine { get; set; }
    }

    public interface IPrognosis
    {
        DateTime Date { get; set; }
        DateTime DateIndex { get; set; }
        int NumberOfColors { get; set; }
        int ValuesFromPast { get; set; }
        int ExtrapolationInterval { get; set; }
        double Alpha { get; set; }
        double Beta { get; set; }
        double AlphaError { get; set; }
        double BetaError { get; set; }
        double Signal { get; set; }
        /// <summary>
        /// Both prognosis methods take an integer date index, not a DateTime, and return a double.
        /// </summary>
        double PrognosisStandard(int dateIndex);
        double PrognosisAdvanced(int dateIndex);
    }
}
