/*
 * Declares the single lookup through which callers fetch a named view as a DataTable.
 */
using System.Data;

namespace GalraBex.Core.Interfaces
{
    public interface IDataAccess
    {
        DataTable GetView(string name);
    }
}
