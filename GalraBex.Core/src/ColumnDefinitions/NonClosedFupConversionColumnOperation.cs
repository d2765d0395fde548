/*
 * Column operation that takes the base ColumnOperation result and remaps it: null or DBNull.Value
 * become null, an integer 0 becomes DBNull.Value, and any other value passes through, so 3 stays
 * 3.
 */
using System;
using System.Data;
using GalraBex.Core.ColumnOperations;

namespace GalraBex.Core.ColumnDefinitions
{
    public class NonClosedFupConversionColumnOperation : ColumnOperation
    {
        public NonClosedFupConversionColumnOperation(DataTable internalTable, string sourceColumn, string destinationColumn, string aliasSourceColumn = null, object defaultNullValue = null)
            : base(internalTable, sourceColumn, destinationColumn, aliasSourceColumn, defaultNullValue)
        {
        }

        public override object ApplyOperation(object rowToUse)
        {
            var baseResult = base.ApplyOperation(rowToUse);
            if (baseResult == null)
            {
                return null;
            }
            if (baseResult == DBNull.Value)
            {
                return null;
            }
            // The unboxing cast requires a boxed int; any other type throws InvalidCastException.
            if ((int)baseResult == 0)
            {
                return DBNull.Value;
            }
            return baseResult;
        }
    }
}
