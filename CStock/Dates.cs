/*
 * Holds the date ranges for charts, user trades, simulations, web updates and intraday quotes,
 * each laid out within a reset range. Defaults sets every range to the reset range. The chart,
 * current-chart and user-trade setters clamp against that reset range and raise ObjectChanged with
 * the old value and the requested value. The Silent setters and the simulation, web update and
 * intraday setters only assign.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;


using CUtil;

namespace CStock
{
	public class Dates : StockObjectBase, IDates
	{
		#region private
		static private DateTime DefaultStartDate = new DateTime(1950,1,1);
		/// <summary>
		/// Static, so DateTime.Now is read once, when the type is first initialized; every Dates
		/// object takes that moment as its maximal reset date and as the default maximum of all its
		/// ranges.
		/// </summary>
		static private DateTime DefaultEndDate = DateTime.Now;
		private DateTime dateMaxReset;
		private DateTime dateMinReset;
		private DateTime dateMinChartCurrent;
		private DateTime dateMaxChartCurrent;
		private DateTime dateMinChart;
		private DateTime dateMaxChart;
		private DateTime dateIntraday;
		private DateTime dateMinUserTrade;
		private DateTime dateMaxUserTrade;
		private CUtil.DatePeriods datePeriods;
		private DateTime dateMinSimulation;
		private DateTime dateMaxSimulation;
		private DateTime dateMaxAvailable;
		private DateTime dateMinAvailable;
		private DateTime dateMinWebupdate;
		private DateTime dateMaxWebupdate;
		#endregion
		public Dates() : base()
		{
			Defaults();
		}
		/// <summary>
		/// Called by the constructor; calling it again sends every range back to the reset range,
		/// dropping any values set since. The clamping setters compare against dateMinReset and
		/// dateMaxReset, which are set here.
		/// </summary>
		public void Defaults()
		{
			datePeriods = CUtil.DatePeriods.All;
			dateMinReset= DefaultStartDate;
			dateMaxReset= DefaultEndDate;
			dateMinSimulation = dateMinReset;
			dateMaxSimulation = dateMaxReset;
			dateMinAvailable = dateMinReset;
			dateMaxAvailable = dateMaxReset;
			dateMinUserTrade = dateMinReset;
			dateMaxUserTrade = dateMaxReset;
			dateMinChartCurrent = dateMinReset;
			dateMaxChartCurrent = dateMaxReset;
			dateMinChart = dateMinReset;
			dateMaxChart = dateMaxReset;
			dateIntraday = DateTime.Now;
			dateMaxWebupdate = DateTime.Now;
			dateMinWebupdate = new DateTime(2000,1,1);
		}

		#region Properties
		[XmlIgnore]
		public CUtil.DatePeriods DatePeriods
		{
			get{return datePeriods;}
			set{datePeriods=value;}
		}
		/// <summary>
		/// DateMin and DateMax give the current chart range, not the stored chart range or the
		/// reset range.
		/// </summary>
		[XmlIgnore]
		public DateTime DateMin
		{
			get
			{
				return dateMinChartCurrent;
			}
		}
		[XmlIgnore]
		public DateTime DateMax
		{
			get
			{
				return dateMaxChartCurrent;
			}
		}
		/// <summary>
		/// Returns the minimal date for Webupdate.
		/// </summary>
		public DateTime DateMinWebupdate
		{
			get
			{
				return dateMinWebupdate;
			}
			set
			{
				dateMinWebupdate=value;
			}
		}
		/// <summary>
		/// Returns the maximal date for Webupdate 
		/// </summary>
		public DateTime DateMaxWebupdate
		{
			get
			{
				return dateMaxWebupdate;
			}
			set
			{
				dateMaxWebupdate=value;
			}
		}
		/// <summary>
		/// Returns the minimal reset date
		/// </summary>
		[XmlIgnore]
		public DateTime DateMinReset
		{
			get
			{
				return dateMinReset;
			}
		}
		/// <summary>
		/// Returns the maximal reset date
		/// </summary>
		public DateTime DateMaxReset
		{
			// Has no setter, so XmlSerializer, which writes only read/write properties, leaves it
			// out even without XmlIgnore.
			get
			{
				return dateMaxReset;
			}
		}
		public  DateTime DateMinChart
		{
			get
			{
				return dateMinChart;
			}
			set
			{
				// The stored and the current chart minimum both take the requested value, but only
				// the stored one is raised to the reset minimum below. A value before the reset
				// minimum therefore stays in the current minimum.
				DateTime temp =dateMinChart;
				dateMinChart = value;
				dateMinChartCurrent=value;
				dateMinChartCurrent = value;
		
				if (dateMinChart < dateMinReset) dateMinChart = dateMinReset;
	
				// The event carries the requested value, not the clamped one.
				this.RaiseObjectChangedEvent(this, "DateMinChart", temp,value);
			}
		}
		public  DateTime DateMaxChart
		{
			get
			{
				return dateMaxChart;
			}
			set
			{
				DateTime temp =dateMaxChart;
				dateMaxChart = value;
				// As with the minimum, the current maximum keeps the requested value; only
				// dateMaxChart is capped at the reset maximum.
				dateMaxChartCurrent = value;

				if (dateMaxChart > dateMaxReset) dateMaxChart = dateMaxReset;

				this.RaiseObjectChangedEvent(this, "DateMaxChart", temp,value);
			}
		}
		[XmlIgnore]
		public DateTime DateMinChartCurrent
		{
			get
			{
				return dateMinChartCurrent;
			}
			set
			{
				DateTime temp =dateMinChartCurrent;
				dateMinChartCurrent = value;
				// Only the lower bound is enforced here; a value past the reset maximum is kept.
				if (dateMinChartCurrent < dateMinReset) dateMinChartCurrent = dateMinReset;

				this.RaiseObjectChangedEvent(this, "DateMinChartCurrent", temp,value);
			}
		}
		[XmlIgnore]
		public DateTime DateMinChartCurrentSilent
		{
			get
			{
				return dateMinChartCurrent;
			}
			set
			{
				// Assigns with no clamping and without raising ObjectChanged.
				dateMinChartCurrent = value;
			}
		}

		[XmlIgnore]
		public DateTime DateMinChartSilent
		{
			get
			{
				return dateMinChart;
			}
			set
			{
				// Sets the stored and the current chart minimum together, with no clamp and no
				// event.
				dateMinChart = value;
				dateMinChartCurrent = value;
			}
		}
		[XmlIgnore]
		public DateTime DateMaxChartCurrent
		{
			get
			{
				return dateMaxChartCurrent;
			}
			set
			{
				DateTime temp =dateMaxChartCurrent;
				dateMaxChartCurrent = value;
				// Clamped to both ends of the reset range, upper bound first. A value before the
				// reset minimum ends as the reset minimum, and the event still reports the
				// requested value.
				if (dateMaxChartCurrent > dateMaxReset)				dateMaxChartCurrent = dateMaxReset;
				if (dateMaxChartCurrent < dateMinReset)				dateMaxChartCurrent = dateMinReset;
				this.RaiseObjectChangedEvent(this, "DateMaxChartCurrent", temp,value);
			}
		}
		public DateTime DateMinUserTrade
		{
			get
			{
				return dateMinUserTrade;
			}
			set
			{
				DateTime temp =dateMinUserTrade;
				dateMinUserTrade = value;
				// One-sided clamp: only values before the reset minimum are raised.
				if (dateMinUserTrade < dateMinReset) dateMinUserTrade = dateMinReset;
				this.RaiseObjectChangedEvent(this, "DateMinUserTrade", temp,value);
			}
		}
		public DateTime DateMaxUserTrade
		{
			get
			{
				return dateMaxUserTrade;
			}
			set
			{
				DateTime temp =dateMaxUserTrade;
				dateMaxUserTrade = value;
				// Clamped at both ends, like the current chart maximum.
				if (dateMaxUserTrade > dateMaxReset) dateMaxUserTrade = dateMaxReset;
				if (dateMaxUserTrade < dateMinReset) dateMaxUserTrade = dateMinReset;

				this.RaiseObjectChangedEvent(this, "DateMaxUserTrade", temp,value);
			}
		}
		public DateTime DateMaxSimulation
		{
			get
			{
				return dateMaxSimulation;
			}
			set
			{
				// Simulation dates take any value, with no clamp and no event.
				dateMaxSimulation = value;
			}
		}
		public DateTime DateMinSimulation
		{
			get
			{
				return dateMinSimulation;
			}
			set
			{
				dateMinSimulation = value;
			}
		}
		/// <summary>
		/// The time of intraday charts resp. quotes
		/// </summary>
		public DateTime DateIntraday
		{
			get
			{
				return dateIntraday;
			}
			set
			{
				dateIntraday = value;
			}
		}
		[XmlIgnore]
		public DateTime DateMaxAvailable
		{
			set
			{
				dateMaxAvailable = value;
			}
		}
		[XmlIgnore]
		public DateTime DateMinAvailable
		{
			set
			{
				dateMinAvailable = value;
			}
		}
		#endregion
	}
}
