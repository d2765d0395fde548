/*
 * Archive-specific queries that the unit of work reaches by casting its generic repository:
 * archive support per report type, group lookup and the all-archived check.
 */
using System.Collections.Generic;
using InspectionArchiveManagerLib.DAL.Interfaces.ModelInterfaces;

namespace InspectionArchiveManagerLib.DAL.Interfaces.RepositoryInterfaces
{
    interface IInspectionArchiveRepository
    {
        bool ReportTypeHasArchive(long reporttypeId);
        IEnumerable<IInspection> GetInspectionsFromSameGroup(IInspection inspectionToCompare,
                                                                    bool withArchivedInspections);
        bool AreAllArchived();
    }
}
