using System.Data;

namespace GalraBex.Core.Interfaces
{
    /// <summary>
    /// Source of named views as DataTables; the reporting builders read their input tables through
    /// this.
    /// </summary>
    public interface IDataAccess
    {
        DataTable GetView(string name);
    }
}
