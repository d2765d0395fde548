/*
 * Ignores the row and returns the value given at construction, so every row gets the same
 * constant.
 */
using GalraBex.Core.Interfaces;

namespace GalraBex.Core.ColumnOperations
{
    public class GetWhatYouWantOperation : IColumnOperation
    {
        private readonly object _value;
        public GetWhatYouWantOperation(object value)
        {
            _value = value;
        }
        public object ApplyOperation(object rowToUse)
        {
            return _value;
        }
    }
}
