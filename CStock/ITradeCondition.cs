using CUtil;

namespace CStock
{
    /// <summary>
    /// One buy or sell rule made of an indicator, a comparison and a threshold.
    /// </summary>
    public interface ITradeCondition
    {
        string BuyOrSell { get; set; }		// Kaufen oder verkaufen
        string AndOrOr { get; set; }		// UND-/ODER-Verknüpfung
        string IndicatorName { get; set; }	// Indikator (Kurs, EMA, RSI, ...)
        string GreaterOrLess { get; set; }	// Größer oder kleiner (>/<)
        int Period { get; set; }			    // Zeit-Intervall
        int PeriodIndicator2 { get; set; }	// ggf. zweiter für zweiten Schwellenwert
        /// <summary>
        /// Holds either a number or an indicator name, as chosen by ThresholdIsIndicator.
        /// </summary>
        string ThresholdValueOrIndicator { get; set; } // als Zahl oder Indikator
        bool ThresholdIsIndicator { get; set; }         // Schswelle ist als Indikator gegeben
        /// <summary>
        /// Start, end and step define the range scanned for this condition during optimization.
        /// </summary>
        double OptimizeStart { get; set; }          // start optimization range
        double OptimizeEnd { get; set; }            // end optimization range
        double OptimizeStep { get; set; }           // steps in optimization range
        /// <summary>
        /// Returns a copy so that optimization runs can change it without touching the original.
        /// </summary>
        ITradeCondition Copy();
    }
}
