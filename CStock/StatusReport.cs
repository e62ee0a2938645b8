/*
 * Named subclass of DataTable that adds no members of its own.
 */
using System.Data;
namespace CStock
{
	public class StatusReport : DataTable
	{
		public StatusReport()
		{
		}
	}
}
