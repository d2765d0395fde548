/*
 * Builds a reference inspection from the constructor arguments and answers archive questions about
 * its group: the inspections that share its report type, template and LRN. Every call goes through
 * a unit of work over the archive repository. Callers fetch the group, pass chosen inspections to
 * SetIsArchived to queue them, and then call Commit to run the stored procedure. AreAllClosed
 * checks the in-memory IsArchived flags of the list returned by the most recent group fetch.
 * ManageOpenObservations hands an inspection with open observations to a mass close-out workflow
 * and reports whether they all ended up closed.
 */
using System.Collections.Generic;
using Lorrerex.Library.Interfaces;
using InspectionArchiveManagerLib.DAL;
using InspectionArchiveManagerLib.DAL.Interfaces;
using InspectionArchiveManagerLib.DAL.Interfaces.ModelInterfaces;
using InspectionArchiveManagerLib.DAL.Interfaces.RepositoryInterfaces;
using InspectionArchiveManagerLib.Model;

namespace InspectionArchiveManagerLib.Controller
{
    public class InspectionArchiveController
    {
        /// <summary>
        /// Reference inspection built in the constructor. Only Lrn, InspectionId, TemplateID and
        /// the report type are set, and the first three of these besides InspectionId drive the
        /// group filter.
        /// </summary>
        private IInspection _baseInspection;
        private readonly IUnitOfWork _unitOfWork;

        public InspectionArchiveController(ISpeedCache datacache, ISqlAccess sqlacc, int templateID, long lrn, long inspectionID, string reportTypeDesc, int reportTypeID)
        {
            _unitOfWork = new UnitOfWork(datacache, sqlacc);
            
            ConvertInformationInInspection(templateID, lrn, inspectionID, reportTypeDesc, reportTypeID);
        }

        public bool InspectionReportTypeHasArchive(int reporttypeId)
        {
            // The generic repository is cast to its archive interface to reach the report-type
            // query, and the int argument widens to long.
            return ((IInspectionArchiveRepository) _unitOfWork.InspectionArchiveRepository).ReportTypeHasArchive(reporttypeId);
        }

        public IEnumerable<IInspection> GetAllInspectionsByGroup()
        {
            return _unitOfWork.GetAllInspectionsFromSameGroup(_baseInspection);
        }

        public IEnumerable<IInspection> GetAllNotArchivedInspectionsByGroup()
        {
            return _unitOfWork.GetNotArchivedInspectionFromSameGroup(_baseInspection);
        }

        public bool Commit()
        {
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Sets the flag on the given instance and only queues it. Nothing reaches the database
        /// until Commit, and the method returns true regardless.
        /// </summary>
        public bool SetIsArchived(IInspection inspection)
        {
            inspection.IsArchived = true;

            _unitOfWork.InspectionArchiveRepository.Add(inspection);
            return true;
        }

        private void ConvertInformationInInspection(int templateID, long lrn, long inspectionID, string reportTypeDesc, int reportTypeID)
        {
            _baseInspection = new Inspection
            {
                Lrn = lrn,
                InspectionId = inspectionID,
                TemplateID = templateID,
                InspectionReportType =
                    new ReportType
                    {
                        ReportTypeDescription = reportTypeDesc,
                        ReportTypeID = reportTypeID
                    }
            };
        }

        /// <summary>
        /// Returns true at once when the inspection has no open observations. Otherwise the result
        /// is whatever AllObservationsClosed reports after the workflow is started with the id and
        /// the open count.
        /// </summary>
        public bool ManageOpenObservations(IInspection inspection, IMassCloseOutManager massCloseOutManager)
        {
            if (inspection.OpenObservations > 0)
            {
                massCloseOutManager.StartWorkflow((int)inspection.InspectionId, false, false, inspection.OpenObservations);

                return massCloseOutManager.AllObservationsClosed();
            }

            return true;
        }

        /// <summary>
        /// True when no inspection in the last fetched group has IsArchived false. Before any fetch
        /// the repository list is empty, so this also returns true.
        /// </summary>
        public bool AreAllClosed()
        {
            return _unitOfWork.AreAllArchived();
        }
    }
}
