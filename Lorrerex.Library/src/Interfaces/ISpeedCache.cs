/*
 * Declares a view-keyed data source returning DataTables through reads, paging and select
 * statements, plus update operations that report success as a bool.
 */
using System.Data;

namespace Lorrerex.Library.Interfaces
{
  public interface ISpeedCache
  {
    /// <summary>
    /// Optional arguments default to empty sort and filter strings, zero top values and null
    /// columns, so callers may pass only sender and view.
    /// </summary>
    DataTable read(object sender,
                   string view,
                   string sortby = "",
                   string filter = "",
                   bool sprog = true,
                   int onlyNTopValues = 0, string[] columns = null,
                   bool doNotMergeDisconnectedChanges = false);

    bool DoDataEntryUpdate(bool background = true,
                bool synchronizationMode = false,
                bool updateReportingAllDeficiency = true);


    bool DoOnlyOnceUpdates(bool asynchron = true);

    DataTable paginate(int startIndex, int pageSize, string view,
      string[] orderByColumns, string filterFromUserInput);

    /// <summary>
    /// SELECT agent, comment from ... is allowed!
    /// Insert is not.
    /// </summary>
    DataTable ExecuteSql(string view, string selectStatement);
  }
}
