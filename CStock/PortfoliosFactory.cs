/*
 * Builds a Portfolios collection with ID "Default" and exposes it through the base Factory,
 * keeping the typed portfolios field in step with stockObjectBase after deserialization.
 */
using System.Xml.Serialization;

namespace CStock
{
    [XmlRoot()]
    public class PortfoliosFactory : Factory, IPortfolioFactory
    {
        IPortfolios portfolios;

        public IPortfolios Portfolios
        {
            get
            {
                return this.portfolios;
            }
        }

        public PortfoliosFactory()
            :base()
        {
            this.portfolios = new Portfolios();
            this.portfolios.ID = "Default";
			this.stockObjectBase = this.portfolios as StockObjectBase;
        }

        public override bool Create_TestData()
        {
            // The base check passes because the constructor already set the ID; its result is not
            // used.
            base.Create_TestData();
            return this.portfolios.Create_TestData();
        }

        public static bool AddTestData(int i)
        {
        
            return true;
        }
        public override bool DeSerialize()
        {
            if (base.DeSerialize())
            {
                // Re-reads the base object, which deserialization may have replaced, so Portfolios
                // returns the loaded instance.
                this.portfolios = this.stockObjectBase as IPortfolios;
                return true;
            }
            return false;
        }
    }
}
