/*
 * Returns the first operation's result for a row, and falls back to the second operation on the
 * same row when that result's text is empty. The second operation is evaluated only in that case.
 */
using GalraBex.Core.Interfaces;

namespace GalraBex.Core.ColumnOperations
{
    public class CoalescColumnOperation : IColumnOperation
    {
        private readonly IColumnOperation _sourceColumnOperation;
        private readonly IColumnOperation _sourceColumnOperation2;
        public CoalescColumnOperation(IColumnOperation sourceColumnOperation, IColumnOperation sourceColumnOperation2)
        {
            _sourceColumnOperation = sourceColumnOperation;
            _sourceColumnOperation2 = sourceColumnOperation2;
        }
        public object ApplyOperation(object rowToUse)
        {
            var r = _sourceColumnOperation.ApplyOperation(rowToUse);

            // DBNull.Value's ToString is empty, so a DBNull result also falls through to the
            // second operation.
            return string.IsNullOrEmpty(r.ToString()) ? _sourceColumnOperation2.ApplyOperation(rowToUse) : r;
        }
    }
}
