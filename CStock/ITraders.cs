/*
 * Typed collection of traders with add, remove and lookup by index or ID, and its own serialize
 * and deserialize.
 */
namespace CStock
{
    public interface ITraders : CStock.IStockObjectCollection
    {
        new CStock.ITrader this[int index] { get; set; }
        CStock.ITrader this[string myID] { get; }
        int Add(object obj);
        void Remove(object obj);
        int IndexOf(object obj);
        bool Serialize();
        bool DeSerialize();
    }
}
