/*
 * Returns a named view as a DataTable by asking the injected cache to read it, passing this
 * instance and fixed arguments.
 */
using System.Data;
using Lorrerex.Library.Interfaces;
using GalraBex.Core.Interfaces;

namespace GalraBex.Core
{
    public class DataAccess : IDataAccess
    {
        private readonly ISpeedCache _cache;

        public DataAccess(ISpeedCache cache)
        {
            _cache = cache;
        }

        public DataTable GetView(string name)
        {
            return _cache.read(this, name, null, null, true, 0, null, false);
        }
    }
}
