/*
 * Holds chart-display settings and a list of operator strings for an indicator, and exposes that
 * list as a string array for XML serialization.
 */
using System.Collections.Generic;
using System.Linq;
using CUtil;
using CStock;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections;

namespace CIndicators
{
    public class IndicatorEvaluator : StockObjectBase
    {
        protected bool showOnChart;
        protected int canShowOnChart;
        protected IList<string> operators;

        public IndicatorEvaluator()
        {
            operators = new List<string>();
        }

        public bool ShowOnChart
        {
            get { return showOnChart; }
            set { showOnChart = value; }
        }

        public int CanShowOnChart
        {
            get { return canShowOnChart; }
            set { canShowOnChart = value; }
        }

        /// <summary>
        /// The serializer skips this IList, and OperatorsSerializable carries the same content in
        /// its place.
        /// </summary>
        [XmlIgnore]
        public IList<string> Operators
        {
            get { return operators; }
            set { operators = value;}
        }

        public string[] OperatorsSerializable
        {
            get
            {
                // The getter returns null when the list is empty, and also when operators has been
                // replaced through Operators with an IList that is not a List<string>.
                List<string> o = operators as List<string>;
                if (o != null && o.Count > 0)
                {
                    string[] oper = o.ToArray();
                    return oper;
                }
                else return null;
            }
            set
            {
                // The setter clears and refills the existing list instead of swapping it, so a
                // reference obtained earlier from Operators sees the deserialized content.
                operators.Clear();
                for (int i = 0; i < value.Length; i++)
                {
                    operators.Add(value[i]);
                }
            }
        }
    }

}
