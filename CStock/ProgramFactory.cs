/*
 * Creates a program context and exposes it through the base Factory. It can attach test
 * trade-economy data to the context, wipe and recreate the context's storage directory, and
 * re-read the context after deserialization.
 */
using System.Xml.Serialization;
using System.IO;
using CUtil;


namespace CStock
{
    [XmlRoot()]
    public class ProgramFactory : Factory, IProgramFactory
    {
        IProgramContext programContext;

        #region ProgramFactory Member

        public IProgramContext ProgramContext
        {
            get
            {
                return this.programContext;
            }
        }
        #endregion

        public ProgramFactory() :base()
        {
            // The new context becomes the factory's base object, so the inherited Serialize and
            // DeSerialize act on it.
            this.programContext = CStock.ProgramContext.CreateProgramContext(true);
			this.stockObjectBase = this.programContext as StockObjectBase;
        }

        public override bool Create_TestData()
        {
            TradeEconomyFactory tef = new TradeEconomyFactory();
            tef.Create_TestData();
            if (this.programContext != null)
                this.programContext.TradeEconomy = tef.StockObjectBase as ITradeEconomy;
            
            return true;
        }



        public bool DeleteOldOne()
        {
            string myPath = (this.programContext as IXMLSerializable).Path;
            try
            {
                // Any failure, such as a missing directory, is swallowed, so the directory is
                // still recreated empty.
                Directory.Delete(myPath, true);
            }
            catch { }
            Directory.CreateDirectory(myPath);
            return true;
        }

        public static bool AddTestData(int i)
        {
            return true;
        }

        public override bool DeSerialize()
        {
            if (base.DeSerialize())
            {
                this.programContext = this.stockObjectBase as IProgramContext;
                return true;
            }
            return false;
        }
    }
}
