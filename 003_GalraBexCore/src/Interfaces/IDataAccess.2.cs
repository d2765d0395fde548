using System.Data;

namespace GalraBex.Core.Interfaces
{
    public interface IDataAccess
    {
        /// <summary>
        /// Returns the named view as a DataTable.
        /// </summary>
        DataTable GetView(string name);
    }
}
