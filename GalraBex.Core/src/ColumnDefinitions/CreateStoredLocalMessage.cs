/*
 * Column operation that returns a row's Inspector_Comment value, replacing a comment equal to
 * "stored local." in any letter case with the message given at construction; a null row, a missing
 * column or a null value yields DBNull.Value.
 */
using System;

namespace GalraBex.Core.ColumnDefinitions
{
    public class CreateStoredLocalMessage : Interfaces.IColumnOperation
    {
        private readonly string _message;
        public CreateStoredLocalMessage(string message)
        {
            _message = message;
        }
        public object ApplyOperation(object rowToUse)
        {
            if (rowToUse == null)
            {
                return DBNull.Value;
            }
            var row = (System.Data.DataRow)rowToUse;
            if (!row.Table.Columns.Contains("Inspector_Comment"))
            {
                return DBNull.Value;
            }
            var content = row["Inspector_Comment"];
            if (content == null || content == DBNull.Value)
            {
                return DBNull.Value;
            }
            // A non-string value in the column makes this cast throw InvalidCastException.
            var contentString = (string) content;
            if (contentString.ToLower() == "stored local.")
            {
                return _message;
            }
            return contentString;
        }
    }
}
