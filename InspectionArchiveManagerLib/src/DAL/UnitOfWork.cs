/*
 * Wraps one InspectionArchiveRepository built from the given cache and SQL access, and forwards
 * each call to it. Each call casts the repository field to its archive or internal interface. The
 * two group queries differ only in the archived flag they pass, and Commit always asks for a cache
 * refresh. Dispose does nothing.
 */
using System;
using System.Collections.Generic;
using Lorrerex.Library.Interfaces;
using InspectionArchiveManagerLib.DAL.Interfaces;
using InspectionArchiveManagerLib.DAL.Interfaces.ModelInterfaces;
using InspectionArchiveManagerLib.DAL.Interfaces.RepositoryInterfaces;
using InspectionArchiveManagerLib.Model;

namespace InspectionArchiveManagerLib.DAL
{
    internal class UnitOfWork : IUnitOfWork
    {
        /// <summary>
        /// Typed as IRepository but always an InspectionArchiveRepository, which the casts below
        /// rely on; any other implementation would make them throw InvalidCastException.
        /// </summary>
        private readonly IRepository<IInspection> _inspectionArchiveRepository;

        public UnitOfWork(ISpeedCache datacache, ISqlAccess sqlacc)
        {
            _inspectionArchiveRepository = new InspectionArchiveRepository(datacache,sqlacc);
        }

        #region IUnitOfWork Members

        public void Dispose()
        {
        }

        public IRepository<IInspection> InspectionArchiveRepository
        {
            get { return _inspectionArchiveRepository; }
        }

        public bool Commit()
        {
            // Passing true means the cache refresh runs whenever the queue held entries, even if
            // some procedure calls failed.
            return ((IInternalRepository) _inspectionArchiveRepository).InternalCommit(true);
        }

        public Inspection GetInspectionByID(int id)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IInspection> GetNotArchivedInspectionFromSameGroup(IInspection inspection)
        {
            return ((IInspectionArchiveRepository) _inspectionArchiveRepository).GetInspectionsFromSameGroup(
                inspection, false);
        }

        public IEnumerable<IInspection> GetAllInspectionsFromSameGroup(IInspection inspection)
        {
            return ((IInspectionArchiveRepository) _inspectionArchiveRepository).GetInspectionsFromSameGroup(
                inspection, true);
        }

        public bool AreAllArchived()
        {
            return ((IInspectionArchiveRepository)_inspectionArchiveRepository).AreAllArchived();
        }

        #endregion
    }
}
