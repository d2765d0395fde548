/*
 * Contract the controller works through: it exposes the inspection repository, commits queued
 * changes, and runs group queries with or without archived inspections.
 */
using System;
using System.Collections.Generic;
using InspectionArchiveManagerLib.DAL.Interfaces.ModelInterfaces;
using InspectionArchiveManagerLib.DAL.Interfaces.RepositoryInterfaces;
using InspectionArchiveManagerLib.Model;

namespace InspectionArchiveManagerLib.DAL.Interfaces
{
    public interface IUnitOfWork : IDisposable
    {
        IRepository<IInspection> InspectionArchiveRepository { get; }
        bool Commit();
        Inspection GetInspectionByID(int id);
        IEnumerable<IInspection> GetNotArchivedInspectionFromSameGroup(IInspection inspection);
        IEnumerable<IInspection> GetAllInspectionsFromSameGroup(IInspection inspection);
        bool AreAllArchived();
    }
}
