/*
 * Contract exposing one column name through a parameterless string method.
 */
namespace GalraBex.Core.Interfaces
{
    public interface IDoubleColumnOperation
    {
        string GetColumnNameForDoubleOperation();
    }
}
