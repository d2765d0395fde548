/*
 * Commit hook the unit of work reaches by cast; the flag decides whether the cache refreshes.
 */
namespace InspectionArchiveManagerLib.DAL.Interfaces.RepositoryInterfaces
{
    internal interface IInternalRepository
    {
        bool InternalCommit(bool doCacheUpdate);
    }
}
