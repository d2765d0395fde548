/*
 * Contract for turning one row object into a column value.
 */
namespace GalraBex.Core.Interfaces
{
    public interface IColumnOperation
    {
        object ApplyOperation(object rowToUse);
    }
}
