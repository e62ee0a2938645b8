using System.Windows.Forms;

namespace CStock
{
    /// <summary>
    /// Contract for the stock tree view: fill it from the program context, refresh all or one
    /// portfolio and share, select and delete nodes.
    /// </summary>
    public interface ITreeViewStock
    {
        void FillTreeFromProgramContext();
        bool DeleteSelectedNode();
        void Refresh();
        void Refresh(string portfolio, string share);
        void InitTree(bool stockMarketType);
        bool Select_SubNode(string strText);
        bool Select_MainNode(string strText);
        void UpdatePortfolioNode(IPortfolio portf);
    }
}
