/*
 * Models a trading portfolio: a collection of data items (each with a held count and quote data),
 * a cash balance and a log of trade events, saved through the inherited Serialize after the
 * directory is reset from ProgramContext configuration. The value and performance getters
 * recompute sums over items with a positive Number before returning, so each read reflects the
 * items' current values. TradeShares looks up the close quote for a date and checks cash, then
 * RaiseTradeEvent debits money and logs a TradeEvent. Shares and Events turn the ArrayList-backed
 * collections into typed arrays for XmlSerializer. Contract is a separate holder of security
 * contract fields with a QuoteWeb.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Collections;
using System.Xml.Serialization;
using CUtil;

using CIndicators;
using System.Data;


namespace CStock
{
	/// <summary>
	/// XmlSerializer writes the public read/write properties not marked XmlIgnore, such as Money,
	/// Shares and Events; the private fields are saved only through them.
	/// </summary>
	[XmlRoot()]
	public class Portfolio :
		StockObjectBase, IPortfolio
	{
		#region Members
		
		[ XmlIgnore]
		public const string defaultPortfolioName				= "DefaultPortfolio";
		
		private		string			ownerID;
		[ XmlIgnore]
		protected	IDataItems	dataItems;
		/// <summary>
		/// TradeEvent objects in the order added: buys and sells from RaiseTradeEvent and transfers
		/// from TansferedMoney.
		/// </summary>
		private		ArrayList		tradeEvents;
		/// <summary>
		/// Cached total rewritten by CalculateValue_SharesBonds; it includes cash only for a
		/// trade-simulation portfolio.
		/// </summary>
		private		double			value_Total				= (double) 0.0;
		/// <summary>
		/// Sum of the held items' initial values, set only by CalculateValue_Initial.
		/// </summary>
		private		double			value_Initial			= (double) 0.0;
		private		double	        transferredMoney		= (double) 0.0; // positive: monet transfered in; negative: money transferred out
		/// <summary>
		/// Cash; RaiseTradeEvent subtracts trade costs (negative for sells, so sells add cash) and
		/// TansferedMoney adds transfers.
		/// </summary>
		private		double			money					= (double) 0.0; // cash
		/// <summary>
		/// Last percentage computed by Performance or Performance_TradeSimulation; both getters
		/// overwrite it.
		/// </summary>
		private		double			performance				= (double) 0.0;
		/// <summary>
		/// When true, ResetTradings and Reset_Empty return false without changing anything.
		/// </summary>
		private		bool			writeProtect			= (bool) false;
		private		double			value_Shares				= (double) 0.0;
		private		string			symbol;
		private		string			url_excelSheet;
		private		string			url_overview;
		private		string			uRL_excelSheet_CommaSeparator	= ";" ;
		private		bool			fetchIntradayQuotes		= true;
		private		bool			fetchDailyQuotes		= false;
		private IDataItem dataItem_selected;
		/// <summary>
		/// Supplies performance outside productional mode.
		/// </summary>
		private ITradeStep tradeStepPortfolio;
		private bool tradeSimulationPortfolio=false;
		private double			value_Bonds				= (double) 0.0;
		/// <summary>
		/// StockType - True for stock portfolios, false for bond portfolios
		/// </summary>
		private bool			stockTypePortfolio		= false;
		/// <summary>
		/// CustomPortfolio - True for portfolios made by the user
		/// </summary>
		private bool			customPortfolio			= false;
		[ XmlIgnore]
		protected DataTable dataTable;
		[XmlIgnore]
		protected DataSet dataSet;
		[ XmlIgnore]
		protected string shortFileName;
		#endregion
		
		#region Contructor
		// constructor
		public Portfolio() 
		{
			// Path comes first; ProgramContext.Instance must already be initialized, otherwise
			// path stays unset and a debug assertion fires.
			this.ResetPathFromConfiguration();
			this.dataItems				= new DataItems();
			this.tradeEvents			= new ArrayList();
			this.tradeStepPortfolio		= new TradeStep( this);
			// The trade step gets this portfolio and is initialized here, before any
			// non-productional Performance read uses it.
			this.tradeStepPortfolio.Init(false, TradeMoneyType.AllMoney, 0.0);
			
		}
		/// <summary>
		/// Points path at the configured portfolio directory; returns true even when no
		/// ProgramContext exists and path is left unchanged.
		/// </summary>
		public override bool ResetPathFromConfiguration()
		{
			ProgramContext programContext	= ProgramContext.Instance;
			System.Diagnostics.Debug.Assert( programContext != null, "Initialize ProgramContext first ...");
			if ( programContext != null)
				this.path							= programContext.Configuration.Directories.PortfolioPath;
			
			return true;
		}
		
		public override bool Serialize()
		{
			// Path is refreshed before every save so a changed configuration directory takes
			// effect.
			this.ResetPathFromConfiguration();
			return base.Serialize ();
		}
		#endregion
		/// <summary>
		///  A simulation portfolio,
		/// </summary>
		[Category ("Trade_Advanced") ]
		public bool TradeSimulationPortfolio
		{
			get
			{
				return tradeSimulationPortfolio;
			}

			set
			{
				tradeSimulationPortfolio	= value;
			}
		}
		/// <summary>
		/// Shares its field with StockTypePortfolio; this one is left out of XML and raises a
		/// "SerializePortfolio" change event, while StockTypePortfolio is the silent serialized
		/// setter XmlSerializer uses on load.
		/// </summary>
		[XmlIgnore]
		[Category ("Trade_Advanced") ]
		public bool StockType
		{
			get
			{
				return stockTypePortfolio;
			}

			set
			{
				stockTypePortfolio	= value;
				RaiseObjectChangedEvent( this, "SerializePortfolio", null, value);
			}
		}
		[Browsable(false)]
		public bool StockTypePortfolio
		{
			get
			{
				return stockTypePortfolio;
			}

			set
			{
				stockTypePortfolio	= value;
			}
		}
		/// <summary>
		/// A portfolio made by the user; the main window shows it in the custom portfolio tree
		/// </summary>
		[Browsable(false)]
		public bool CustomPortfolio
		{
			get
			{
				return customPortfolio;
			}

			set
			{
				customPortfolio	= value;
			}
		}
		/// <summary>
		/// Renaming deletes the XML file named after the old ID in path, sets the new ID, calls
		/// Serialize when it is non-null and raises an "ID" change event. Example: renaming A to B
		/// deletes path\A.xml and then saves with ID B.
		/// </summary>
		[XmlIgnore]
		[Category ("ExchangeData")]
		public string PortfolioName 
		{
			get{ return this.iD ; }
			set 
			{
				object oldVal				= iD;
				
				string oldFileName			= this.iD.ToString() ;

				iD		= value;
				iD.Replace( " ", "_");

		
				// delete old file
				iD	= value;
				// File.Delete does nothing when the file does not exist.
				string oldFinalFileName		= path + "\\" + oldFileName + ".xml";
				System.Diagnostics.Debug.WriteLine("Deleting Portfolio : " + oldFinalFileName);
				File.Delete( oldFinalFileName);
				if ( iD != null)
				{
					Serialize();
				}
				
				RaiseObjectChangedEvent( this, "ID", oldVal, value);
			}
		}
		
		/// <summary>
		/// Read-only view of money; the Money property carries it in XML.
		/// </summary>
		[XmlIgnore]
		[Category ("2. Performance Advanced") ]
		public double Cash
		{
			get { return money; }
		}
		/// <summary>
		/// Recomputes, then returns the summed current value of held items, shares and bonds
		/// together, without cash.
		/// </summary>
		[DisplayName("Value - Current")]
		[Category("2. Performance Advanced") ]
		[XmlIgnore]
		public double Value_Current
		{
			get { 
				this.CalculateValue_SharesBonds();
				return FormatNumbers.FormatFloatWithTwoDigits( value_Shares); }
		}
		/// <summary>
		/// Gain of holdings over the last computed value_Initial, which this getter does not
		/// recompute. Example: holdings 1200 and initial 1000 give 200.
		/// </summary>
		[XmlIgnore]
		[Category("1. Quick Overview") ]
		[DisplayName ("-Value Balance" ) ]
		public double Value_Balance
		{
			get { 
				this.CalculateValue_SharesBonds();
				double valBal				= FormatNumbers.FormatDoubleWithTwoDigits( Convert.ToDouble( this.value_Shares - this.value_Initial) );
				
				return  valBal; }
		}
		/// <summary>
		/// Uses the cached value_Total without recomputing, so cash is included only if the last
		/// recompute was for a simulation portfolio.
		/// </summary>
		[DisplayName ("Value - Balance TradeSimulation" ) ]
		[XmlIgnore]
		[Category("Trade_Advanced") ]
		public double Value_Balance_TradeSimulation
		{
			get { 
				return FormatNumbers.FormatFloatWithTwoDigits( this.value_Total - this.value_Initial );
			}
		}
		
		
		/// <summary>
		/// Recomputes the initial value of held items before returning it.
		/// </summary>
		[XmlIgnore]
		[Category("2. Performance Advanced") ]
		[DisplayName ("Value - Initial" ) ]
		public double Value_Initial
		{
			get { 
				this.CalculateValue_Initial();
				return FormatNumbers.FormatFloatWithTwoDigits( this.value_Initial ); 
			}
		}
		
		/// <summary>
		/// The getter recomputes and returns the holdings value; the setter writes value_Total,
		/// which the next CalculateValue_SharesBonds overwrites.
		/// </summary>
		[Browsable(false)]
		[Category("2. Performance Advanced") ]
		public double Value_Total
		{
			get { 
				this.CalculateValue_SharesBonds();
				return FormatNumbers.FormatFloatWithTwoDigits( this.value_Shares ); 
			}
			set { 
				this.value_Total	= value;
			}
		}
		
		/// <summary>
		/// The part of the holdings value from items whose DataClass is BondType.
		/// </summary>
		[Browsable(false)]
		public double Value_Bonds
		{
			get 
			{ 
				this.CalculateValue_SharesBonds();
				return value_Bonds; 
			}
		}
		/// <summary>
		/// Recomputes and returns value_Total: holdings plus cash for simulation portfolios,
		/// holdings only otherwise.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public double Value_TotalUpdate
		{
			get { 
				this.CalculateValue_SharesBonds();
				return this.value_Total; 
			}
			set { 
				this.value_Total		= value;
			}
		}
		[Category ("Trade_Advanced") ]
		[Browsable(false)]
		public bool WriteProtect
		{
			get {return this.writeProtect ; }
			set{ this.writeProtect = value ; }
		}
		
		[Browsable(false)]
		public double Money
		{
			get {return this.money ; }
			set{ this.money = value ; }
		}
		
		
		[Browsable(false)]
		[XmlIgnore]
		public string OwnerID
		{
			get {return this.ownerID ; }
			set{ this.ownerID = value ; }
		}

		/// <summary>
		/// In productional mode gives the percentage gain of holdings over value_Initial, or 0 when
		/// value_Initial is 0 or holdings stay 0 after a recompute; otherwise takes the trade
		/// step's figure. Example: initial 1000, holdings 1100 gives 10. value_Initial is used as
		/// last computed.
		/// </summary>
		[Category("1. Quick Overview")]
		[DisplayName("Performance %")]
		public double Performance
		{
			get
			{
				if ( ProgramContext.Instance.Configuration.ProgramMode == ProgramModes.Productional)
				{
					if ( this.value_Initial == 0 ) return 0;
					// Recomputes only when the cached holdings value is zero; a nonzero cached
					// value is used as it stands.
					if ( this.value_Shares == 0 ) CalculateValue_SharesBonds();
					if ( this.value_Shares == 0 ) return 0;

					double	performanceV;

					// Both branches compute the same ratio and differ only in the rounding helper.
					if ( this.tradeSimulationPortfolio)
					{
						performanceV		= (this.value_Shares - this.value_Initial )  * (double) (100.0) / this.value_Initial;
						this.performance	= FormatNumbers.FormatFloatWithTwoDigits( performanceV);
					}
					else
					{
						performanceV		= Convert.ToDouble( this.value_Shares - this.value_Initial)  * (double) (100.0) / this.value_Initial;
						this.performance	= FormatNumbers.FormatDoubleWithTwoDigits( Convert.ToDouble( performanceV));
					}

				}
				else
				{
					this.performance		= this.tradeStepPortfolio.CalculatePerformance();
					this.performance		= FormatNumbers.FormatDoubleWithTwoDigits( this.performance);
				}					

				return this.performance;
			}
		}
		/// <summary>
		/// Forwards to the base implementation unchanged.
		/// </summary>
		public override void RaiseObjectChangedEvent(
			object sender,
			string propName, 
			object oldVal,
			object newVal)
		{
			base.RaiseObjectChangedEvent( sender, propName, oldVal, newVal);
			
		}

		/// <summary>
		/// Saves every item's DataClass; a failed save only asserts in debug builds, and the method
		/// returns true regardless.
		/// </summary>
		public bool Serialize_DataClasses()
		{

			for ( int i = 0; i < this.dataItems.Count; i ++ )
			{
				IDataItem dci	= (IDataItem) this.dataItems[ i ];
					bool serialized	= dci.DataClass.Serialize();
					Debug.Assert( serialized );
				
			}
			return true;
		}

		/// <summary>
		/// Like Performance, but measures value_Total, which holds cash for simulation portfolios,
		/// against value_Initial. Example: initial 1000, total 1050 gives 5. It also overwrites the
		/// shared performance cache.
		/// </summary>
		[DisplayName("Performance Trade Simulation")]
		[Category("Trade_Advanced") ]
		public double Performance_TradeSimulation
		{
			get
			{
				if ( ProgramContext.Instance.Configuration.ProgramMode == ProgramModes.Productional)
				{
					if ( this.value_Initial == 0 ) return (double) 0.0;
					if ( this.value_Shares == 0 ) CalculateValue_SharesBonds();
					if ( this.value_Shares == 0 ) return (double) 0.0;

					double	performanceV;

					performanceV		= (this.value_Total - this.value_Initial ) * (double) (100.0) / this.value_Initial;
					this.performance	= FormatNumbers.FormatFloatWithTwoDigits( performanceV);


				}
				else
				{
					this.performance		= this.tradeStepPortfolio.CalculatePerformance();
					this.performance		= FormatNumbers.FormatDoubleWithTwoDigits( this.performance);
				}		
			
				

				return 	Convert.ToDouble( this.performance) ;
			}
		}
		/// <summary>
		/// Each set stores the value, adds it to cash and logs a MoneyTransfer event dated at the
		/// configured DateMax. Setting 500 twice adds 1000 to money; setting 0 logs an event
		/// without changing cash.
		/// </summary>
		[DisplayName("Money - Transferred")]
		[XmlIgnore]
		[Category ("Trade_Advanced") ]
		public double TansferedMoney
		{
			get 
			{
				return transferredMoney;
			}

			set 
			{
				object oldVal	= this.transferredMoney;
				
				this.transferredMoney	=  value;
				this.money		+= this.transferredMoney;

				TradeEvent tradeEvent		= new TradeEvent();
				tradeEvent.Date				= ProgramContext.Instance.Configuration.Dates.DateMax;
				tradeEvent.Money			= (double) value;
				tradeEvent.ShareName			= TradeEventEnum.MoneyTransfer.ToString();
				tradeEvent.ShareID			= TradeEventEnum.MoneyTransfer.ToString();
				tradeEvent.Number			= 0;
				this.tradeEvents.Add( tradeEvent);

				this.RaiseObjectChangedEvent( this, "TransferedMoney", oldVal, value);
			}
		}

		/// <summary>
		/// Left out of XML; Shares carries the items.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public IDataItems DataItems
		{
			get { return dataItems ; } 
			set
			{
				dataItems = value;
			}
		} 

		/// <summary>
		/// Copies the items into a typed array for XmlSerializer. Returns null when there are no
		/// items or when the copy throws, such as when an element is not a DataItem. The setter
		/// clears the items and adds each element, passing this portfolio.
		/// </summary>
		[Browsable(false)]
		public DataItem[] Shares
		{
			get
			{
				try
				{
					if( this.dataItems.Count	> 0)
					{
						object[] arrayTemp		= this.dataItems.ToArray();
						int arrayCount			= arrayTemp.Length;
						DataItem[] array		= new DataItem[arrayCount];
				
						Array.Copy( arrayTemp, array, arrayCount);
						return array;

						}
					else
					{
						return null;
					}
				}
				catch( Exception error)
				{
					Debug.WriteLine("Portfolio - Error creating ItemTypeArray " + error.Message);
				}
				return null;
			} 
			set
			{
				if ( this.dataItems == null)
					this.dataItems		= new DataItems();

					this.dataItems.Items.Clear();
					DataItem[] dci		= value;
					for ( int i = 0; i < dci.GetLength(0); i ++ )
					{
						this.dataItems.Add( dci[ i ], this);
					}

			} 
		}

		/// <summary>
		/// Left out of XML; Events carries the log.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public ArrayList TradeEvents
		{
			get { return tradeEvents ; } 
			set
			{
				tradeEvents = value;
			}
		} 

		[Category("Web Data")]
		public bool FetchIntradayQuotes
		{
			get{ return this.fetchIntradayQuotes ; }
			set
			{
				this.fetchIntradayQuotes = value ;
				RaiseObjectChangedEvent(this, "FetchIntradayQuotes", this.fetchIntradayQuotes, value);
			}
		}
		[Category("Web Data")]
		public bool FetchDailyQuotes
		{
			get{ return this.fetchDailyQuotes ; }
			set
			{
				this.fetchDailyQuotes = value;
				RaiseObjectChangedEvent(this, "FetchDailyQuotes", this.fetchDailyQuotes, value);
			}
		}
		#region Public Methodes

		/// <summary>
		/// Orders portfolios by ID string; obj must be a Portfolio or the cast throws.
		/// </summary>
		public int CompareTo( [XmlIgnore] object obj)
		{
			Portfolio	portfolio	= (Portfolio) obj;
			return this.iD.CompareTo( portfolio.iD);
		}

		/// <summary>
		/// Hash is taken from Name, while CompareTo compares iD.
		/// </summary>
		public override int GetHashCode()
		{
				return ( "Portfolio" + this.Name).GetHashCode();
		}

			

		/// <summary>
		/// Moves sharePath\oldName to sharePath\newName when the old directory exists, creating the
		/// target's parent first if the target is missing; DirectoryInfo.MoveTo throws if the
		/// target already exists.
		/// </summary>
		public void RenamePortfolioDirectory( string oldName, string newName, string sharePath)
		{
			DirectoryInfo	portDirInfo		= new DirectoryInfo( sharePath +"\\" + oldName);
			DirectoryInfo	portDirInfoNew		= new DirectoryInfo( sharePath +"\\" + newName);
			if ( portDirInfo.Exists)
			{
				if ( !portDirInfoNew.Exists)
				{
					portDirInfoNew.Parent.Create();		
				}
				portDirInfo.MoveTo( sharePath + "\\" + newName ) ;
			}
		}
		

		/// <summary>
		/// Removes the first item whose DataClass.ID matches, saves the portfolio and returns true;
		/// returns false when nothing matches.
		/// </summary>
		public bool RemoveDataClassByID( string MyDataClassN) 
		{

			for ( int i = 0; i < this.dataItems.Count; i ++ )
			{
				IDataItem dci	= dataItems[ i ];
				if ( dci.DataClass.ID == MyDataClassN)
				{
					dataItems.Remove( dci);
					this.Serialize();
					return true;
				}
			}
			return false;

		
		}


		/// <summary>
		/// Sets the ID either way, but creates an empty XML file only when none exists; an existing
		/// file is left untouched and false is returned. Dispose releases the handle so later saves
		/// can open the file.
		/// </summary>
		public bool AddNew( string myPortFileName)
		{
			// saveFile
			string path				= this.path + "\\" + myPortFileName + ".xml";

			iD						= myPortFileName;

			if ( !File.Exists( path ))
			{
				File.Create( path).Dispose();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Sets value_Total to holdings plus cash whatever the simulation flag, replacing the
		/// holdings-only total the recompute leaves for non-simulation portfolios.
		/// </summary>
		public void Refresh()
		{
			this.CalculateValue_SharesBonds();
			this.value_Total					= this.value_Shares + this.money;
		}
		
		/// <summary>
		/// Sums Value_Current over items with Number above 0, adds bond items to value_Bonds as
		/// well, and rounds all three totals to two digits. Example: items worth 300 and 700, the
		/// second a bond, give shares 1000, bonds 700, and a total of 1000, or 1000 plus cash in a
		/// simulation portfolio.
		/// </summary>
		private void CalculateValue_SharesBonds()
		{
			this.value_Shares						= (double) 0.0;
			this.value_Bonds						= (double) 0.0;

			for ( int i = 0; i < this.dataItems.Count; i ++ )
			{
				IDataItem dci	= dataItems[ i ] ;
				if ( dci.Number > 0 )
				{
					double value_Sharess	= dci.Value_Current;
					this.value_Shares		+= value_Sharess;
					if ( dci.DataClass.BondType)
						this.value_Bonds	+= value_Sharess;

				}
			}
			if ( this.tradeSimulationPortfolio)
			{
				this.value_Total					= this.value_Shares + this.money;
			}
			else
			{
				this.value_Total					= this.value_Shares ;
			}
			this.value_Total						= FormatNumbers.FormatFloatWithTwoDigits( this.value_Total );
			this.value_Bonds						= FormatNumbers.FormatFloatWithTwoDigits( this.value_Bonds );
			this.value_Shares						= FormatNumbers.FormatFloatWithTwoDigits( this.value_Shares );
			

		}
		/// <summary>
		/// Sums Value_Initial over items with Number above 0 and rounds it to two digits.
		/// </summary>
		private void CalculateValue_Initial()
		{
			this.value_Initial								= (double) 0.0;
			
			for ( int i = 0; i < this.dataItems.Count; i ++ )
			{
				IDataItem dci	= dataItems[ i ] ;
				if ( dci.Number > 0 )
				{
					double value_Initiall			= dci.Value_Initial;
					this.value_Initial	+= value_Initiall;

				}
			}
			this.value_Initial						= FormatNumbers.FormatFloatWithTwoDigits( this.value_Initial );

		}
		
		/// <summary>
		/// Reloads each DataClass through DeSerialize and keeps the object returned in dcOut; a
		/// failed load asserts and keeps the old one. Saves the portfolio afterwards and returns
		/// true.
		/// </summary>
		public bool RefreshShareData()
		{
			for ( int i = 0; i < this.dataItems.Count; i ++ )
			{
				IDataClass dc	= dataItems[ i ].DataClass;
				object dcOut	= dc;
				
				if (!dc.DeSerialize( ref dcOut ) )
					Debug.Assert(false, "Could not read quotes for " +  dc.Name);
				else
					dataItems[ i ].DataClass = dcOut as IDataClass;	// DeSerialize hands the data read back through dcOut
			}
			this.Serialize();
			
			return true;
		}
		/// <summary>
		/// Unless write-protected, zeroes every item's count, sets the transfer to 0 and cash to
		/// 10000, then replaces the event log and saves. The log is replaced after the transfer, so
		/// the MoneyTransfer event that setting the transfer logs is discarded.
		/// </summary>
		public bool ResetTradings()
		{
			if ( this.WriteProtect == false)
			{
				for ( int i = 0; i < this.DataItems.Count; i ++ )
				{
					IDataItem dci	= this.DataItems[ i ];
					dci.Number		= 0;
				}
				this.TansferedMoney	= 0.0;
				this.Money			= (double) 10000.0;						// the start value
				this.tradeEvents	= new ArrayList();
				this.Serialize();

				return true;


			}
			return false;
		}
		/// <summary>
		/// Unless write-protected, removes all items and events, sets cash to 0 and saves.
		/// </summary>
		public bool Reset_Empty()
		{
			if ( this.WriteProtect == false)
			{
				this.tradeEvents		= new ArrayList();
				this.DataItems			= new DataItems();
				this.Money				= 0.0;						// the start value
			this.Serialize();
			
			return true;
			}
			return false;
		}
		
		/// <summary>
		/// Trades the quantity difference at myDate's close. Returns false, with no trade, when the
		/// item has no quotes or none for that date. A buy costing more than cash shows a message,
		/// sets dci.Number back to oldQantity and still returns true. Example: cash 1000, close 30,
		/// delta 40 needs 1200, and 33 (1000/30 rounded) is offered as the maximum. A delta of 0 or
		/// less goes to the sell branch.
		/// </summary>
		public bool TradeShares( IDataItem dci, DateTime myDate, int oldQantity, int newQantity)
		{

			// increase decrease
			int deltaQantity				= newQantity - oldQantity;

			IListQuotes quoteCollection		= dci.DataClass.QuoteCollection;
			if ( quoteCollection == null || quoteCollection.Count < 1 )
				return false;

			if (quoteCollection[ myDate] == null)
				return false;

			// can you buy?
			double close					= quoteCollection[ myDate].CLOSEc;
			double quote					= close;
			double moneyReguired			= deltaQantity * quote;

			
			if ( deltaQantity > 0)  // buy
			{
				if ( moneyReguired > this.Money )	// can not buy the shares		
				{
					double maxToBuyDouble		= this.Money / quote ;
					int maxToBuy				= Convert.ToInt32( System.Math.Round( maxToBuyDouble));
					System.Windows.Forms.MessageBox.Show( "" +  this.Name + " - You cannot buy " + dci.Number.ToString() + " shares of " + dci.DataClass.Name + 
						" ; \n Cash          :  " + this.Money.ToString() + 
						" ; single price : " + quote.ToString() +
						"\n Try buying maximal : " + maxToBuy );
						

					dci.Number	= oldQantity;
				}
				else
				{
					RaiseTradeEvent(dci, deltaQantity, close, moneyReguired, myDate);
				}
			}
			else			// sell
			{
				RaiseTradeEvent(dci, deltaQantity, close, moneyReguired, myDate);
			}


			return true;

		}
		/// <summary>
		/// Sets the item's buy date, subtracts the cost from cash (a negative sell cost adds
		/// proceeds) and logs an event with the quote, cost, share name, ID and signed count.
		/// </summary>
		void RaiseTradeEvent(IDataItem dci, int tradedNumber, double buyQuote, double moneyReguired, DateTime myDate)
		{
			dci.SetBuyDate( myDate);

			this.Money					-= moneyReguired;
			TradeEvent	tradeEvent		= new TradeEvent();
			tradeEvent.Date				= myDate;
			tradeEvent.Quote			= buyQuote;
			tradeEvent.Money			= moneyReguired;
			tradeEvent.ShareName		= dci.DataClass.Name;
			tradeEvent.ShareID			= dci.DataClass.ID;
			tradeEvent.Number			= tradedNumber;
			this.TradeEvents.Add( tradeEvent);
		}

		/// <summary>
		/// Asks each item's DataClass to re-evaluate; the portfolio's own totals are not touched.
		/// </summary>
		public void ReEvaluates()
		{
			for ( int i = 0; i < this.dataItems.Count; i ++ )
			{
				IDataClass dc	= dataItems[ i ].DataClass;
				dc.ReEvaluates();
			}
		}

		/// <summary>
		/// Same array conversion as Shares; returns null when the log is null or empty. The setter
		/// replaces the log's contents with the given events.
		/// </summary>
		[Browsable(false)]
		public TradeEvent[] Events
		{
			get
			{
				try
				{
					if( this.tradeEvents != null && this.tradeEvents.Count > 0)
					{
						object[] arrayTemp		= this.tradeEvents.ToArray();
						int arrayCount			= arrayTemp.Length;
						TradeEvent[] array		= new TradeEvent[arrayCount];
				
						Array.Copy( arrayTemp, array, arrayCount);
						return array;

						}
					else
					{
						return null;
					}
				}
				catch( Exception error)
				{
					Debug.Assert(false, "Portfolio - Error creating ItemTypeArray " , error.Message);
				}
				return null;
			} 
			set
			{
				if (this.tradeEvents == null ) this.tradeEvents = new ArrayList();
					this.tradeEvents.Clear();

					TradeEvent[] arrayOfEvents	= value;
					for ( int i = 0; i < arrayOfEvents.GetLength(0); i ++ )
					{
						this.tradeEvents.Add( arrayOfEvents[ i ] );
					}

				
			}
		}
		#endregion
		/// <summary>
		/// A null trade step is replaced by a new one on the next read.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public ITradeStep TradeStepPortfolio
		{
			get
			{
				if ( this.tradeStepPortfolio == null)
					this.tradeStepPortfolio	= new TradeStep( this);
				return tradeStepPortfolio;
			}
			
			set
			{
				tradeStepPortfolio = value;
			}
		}
		[Browsable(false)]
		[XmlIgnore]
		public IDataItem DataItem_Selected
		{
			get{ return this.dataItem_selected ; }
			set{ this.dataItem_selected = value ; }
		}
		
		
		[Category("ExchangeData")]
		public string Symbol
		{
			get{ return this.symbol ; }
			set{ this.symbol = value ; }
		}
		[Category("ExchangeData")]
		[Browsable(false)]
		public string URL_excelSheet_CommaSeparator
		{
			get{ return this.uRL_excelSheet_CommaSeparator ; }
			set{ this.uRL_excelSheet_CommaSeparator = value ; }
		}
		[Category("ExchangeData")]
		[Browsable(false)]
		public string URL_excelSheet
		{
			get{ return this.url_excelSheet ; }
			set{ this.url_excelSheet = value ; }
		}
		[Browsable(false)]
		[Category("ExchangeData")]
		public string URL_Overview
		{
			get{ return this.url_overview ; }
			set{ this.url_overview = value ; }
		}


		/// <summary>
		/// Matches on the item's ID, not DataClass.ID as RemoveDataClassByID does, and returns its
		/// DataClass or null.
		/// </summary>
		public IDataClass GetShareByID( string name)
		{
			for ( int i = 0; i < this.dataItems.Count; i ++ )
			{
				DataItem dci	= dataItems[ i ] as DataItem;
				if ( dci.ID == name)
				{
					return dci.DataClass;
				}
			}
			return null;
		}

		/// <summary>
		/// Same ID match, returning the item itself or null.
		/// </summary>
		public IDataItem	GetDataItemByID( string name)
		{
			for ( int i = 0; i < this.dataItems.Count; i ++ )
			{
				DataItem dci	= dataItems[ i ] as DataItem;
				if ( dci.ID == name)
				{
					return dci;
				}
			}
			return null;
		}

		/// <summary>
		/// Picks a random price from RandomGenerator.Random(5, 400), computes how many shares cash
		/// buys, and sets money to their cost. Example: cash 10000 at 300 gives 33 shares and money
		/// 9900. The new item is added straight to Items and selected.
		/// </summary>
		public bool Create_TestData( int numberOfValue_Sharess) 
		{
			IDataClassFactory dataClassFactory	=  new DataClassFactory();
			
			double bidAskQuote					= RandomGenerator.Random(5, 400);
			int no_Sharess						= System.Convert.ToInt32( this.money / bidAskQuote);
			this.money							= System.Convert.ToInt32( no_Sharess * bidAskQuote);

			IDataItem dci						= dataClassFactory.Create_NewDataClass_And_TestData( this.ID, bidAskQuote, numberOfValue_Sharess);
			dci.Number							= no_Sharess;
			this.DataItems.Items.Add( dci);

			this.dataItem_selected					= dci ;

			return true;
		}

		#region XML Serialization Additional

		/// <summary>
		/// Built once on first read; later item changes do not appear until it is set to null.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public DataSet DataSet
		{
			get
			{ 
				if ( this.dataSet == null )
					this.dataSet	= this.CreateAndFillDataSet();
				return this.dataSet; 
			}
			set
			{
				this.dataSet	= value;
			}
		}
		#region Private Methodes

		/// <summary>
		/// A fresh DataSet has no tables, so CreateDataSet always supplies the schema. One row is
		/// added per item, with the item's Name in the first column. On an exception the partly
		/// filled set is returned.
		/// </summary>
		private DataSet CreateAndFillDataSet()
		{
			DataSet myDataSet				= new DataSet();
			try
			{
				if ( myDataSet.Tables.Count == 0 )
				{
					myDataSet				= this.CreateDataSet();
				}
						
				DataTable myDataTable	= myDataSet.Tables[ 0 ];
				for ( int i				= 0; i < this.DataItems.Count; i ++ )
				{
					IDataItem dci		= this.DataItems[ i ];
					DataRow	myDataRow		= myDataTable.NewRow();
					myDataTable.Rows.Add( myDataRow);
					myDataRow[ 0 ]						= dci.Name ;
				}

		
				return myDataSet;

			}
			catch( Exception error)
			{
				Debug.Assert(false, "CreateAndFillDataSet - Error creating dataset " , error.Message);
				return myDataSet;
			}

		}

		/// <summary>
		/// Builds a "Portfolio" set holding one "Share" table, whose single column is named after a
		/// new DataItem's Name; the table is also kept in the dataTable field.
		/// </summary>
		protected DataSet CreateDataSet()
		{
			DataSet myDataSet	= null;
			myDataSet						= new DataSet("Portfolio");
			myDataSet.Namespace				= "NetFrameWork";			
			dataTable						= new DataTable( "Share");

			IDataItem dc							= new DataItem();
			string columnName				= dc.Name;
			DataColumn dateColumn			= new DataColumn( columnName);
			dataTable.Columns.Add( dateColumn);
			
			myDataSet.Tables.Add( dataTable);
			return myDataSet;
		}
		#endregion

		#endregion

	}

	/// <summary>
	/// Holds the fields of a security contract together with a QuoteWeb for its quotes.
	/// </summary>
	public class Contract : IContract
	{
		private string localSymbol;
		private string curency;
		private string exchange;
		private string right;
		private double strike;
		private string expiry;
		private string secType;
		private IQuoteWeb quoteWeb;
		
		#region Constructor
		
		/// <summary>
		/// The fields not set here start as null or 0.
		/// </summary>
		public Contract() 
		{
		
			this.QuoteWeb			= new QuoteWeb();
			
			this.QuoteWeb.Symbol	= "SIE";
			this.secType							= "STK";				
			this.exchange							= "IBIS";
		}
		#endregion
		
		#region Property

		public double Strike
		{
			get{ return this.strike ; }
			set{ this.strike = value ; }
		}
		
		
		public string LocalSymbol
		{
			get{ return this.localSymbol ; }
			set{ this.localSymbol = value ; }
		}
		
		
		public string Curency
		{
			get{ return this.curency ; }
			set{ this.curency = value ; }
		}
		
		
		public string Exchange
		{
			get{ return this.exchange ; }
			set{ this.exchange = value ; }
		}
		
		
		public string Right
		{
			get{ return this.right ; }
			set{ this.right = value ; }
		}
		
		
		public string Expiry
		{
			get{ return this.expiry ; }
			set{ this.expiry = value ; }
		}
		
		public string SecType
		{
			get{ return this.secType ; }
			set{ this.secType = value ; }
		}
		
		public IQuoteWeb QuoteWeb
		{
			get{ return this.quoteWeb ; }
			set{ this.quoteWeb = value ; }
		}
		#endregion
	}
}
