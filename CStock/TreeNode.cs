/*
 * Contracts for tree nodes that carry a portfolio or data item, link to their portfolio and share
 * nodes, and can be serialized; the info part names the base type, portfolio and item.
 */
using System.Runtime.Serialization;

namespace CStock
{
    public interface ITreeNode : ISerializable
    {
        ITreeNodeInfo TreeNodeInfo { get; }
        string TreeNodeBase { get; }
        /// <summary>
        /// Typed as object, so callers must test which kind it holds.
        /// </summary>
        object PortfolioOrDataItem { get; }
        ITreeNode PortfolioTreeNode { get; }
        ITreeNode ShareTreeNode { get; }
    }

    public interface ITreeNodeInfo
    {
        string BaseType { get; }
        string DataItemName { get; }
        string PortfolioName { get; }
        object PortfolioOrDataItem { get; set; }
    }

}
