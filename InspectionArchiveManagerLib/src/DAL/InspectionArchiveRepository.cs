/*
 * Reads inspections and their open-observation counts from a cache using filter strings, and
 * archives queued inspections through one stored-procedure call each. GetInspectionsFromSameGroup
 * replaces _entitiesFromSource on every call, and AreAllArchived checks that list. Add puts
 * inspections into _entitiesToApply. InternalCommit then executes each queued entry, removes the
 * ones whose call succeeded (marked by IsDirty), and asks the cache to refresh when the queue was
 * non-empty. Entries whose call failed stay queued and are executed again by the next commit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Lorrerex.Library.DataCacheUtility;
using Lorrerex.Library.Interfaces;
using InspectionArchiveManagerLib.DAL.Interfaces.ModelInterfaces;
using InspectionArchiveManagerLib.DAL.Interfaces.RepositoryInterfaces;
using InspectionArchiveManagerLib.Helper;
using InspectionArchiveManagerLib.Model;

namespace InspectionArchiveManagerLib.DAL
{
    public class InspectionArchiveRepository : IRepository<IInspection>, IInternalRepository, IInspectionArchiveRepository
    {
        #region Fields

        /// <summary>
        /// Cache used by every read here; the repository passes itself as the first argument of
        /// each read call.
        /// </summary>
        private readonly ISpeedCache _dataArchiveCache;
        /// <summary>
        /// Queue filled by Add and drained by InternalCommit; only entries with a successful
        /// procedure call leave it.
        /// </summary>
        private readonly List<IInspection> _entitiesToApply;
        /// <summary>
        /// Result of the latest group query; it is replaced on each query, never appended to.
        /// </summary>
        private List<IInspection> _entitiesFromSource;
        private readonly ISqlAccess _sqlAccess;

        #endregion

        public InspectionArchiveRepository(ISpeedCache archiveCache, ISqlAccess sqlAccess)
        {
            _dataArchiveCache = archiveCache;
            _sqlAccess = sqlAccess;
            _entitiesToApply = new List<IInspection>();
            _entitiesFromSource = new List<IInspection>();
        }


        #region IInspectionArchiveRepository Members

        /// <summary>
        /// The filter already demands HasArchive = 1, so any returned row yields true through its
        /// HasArchive value. No rows, or no HasArchive column, gives false. Example: id 7 gives the
        /// filter "Type_ID = 7 AND HasArchive = 1".
        /// </summary>
        public bool ReportTypeHasArchive(long reporttypeId)
        {
            DataTable result = _dataArchiveCache.read(this, "vw_report_types", "", string.Format("Type_ID = {0} AND HasArchive = {1}", reporttypeId.ToString(CultureInfo.InvariantCulture), 1));
            if (result.Rows != null && result.Rows.Count > 0 && result.Columns.Contains("HasArchive"))
            {
                return Convert.ToBoolean(result.Rows[0]["HasArchive"]);
            }
            return false;
        }

        public IEnumerable<IInspection> GetInspectionsFromSameGroup(IInspection inspectionToCompare,
                                                                    bool withArchivedInspections)
        {
            // The list is reset before the null check, so a null argument also clears the previous
            // group, and AreAllArchived then returns true.
            _entitiesFromSource = new List<IInspection>();

            if (inspectionToCompare == null)
            {
                return _entitiesFromSource;
            }

            DataTable inspectiondatatable = ReceiveInspectionDataTableFromCache(inspectionToCompare,
                                                                                withArchivedInspections);

            CreateInspectionsAndAddToList(_entitiesFromSource, inspectiondatatable);

            return _entitiesFromSource;
        }

        public bool AreAllArchived()
        {
            // An empty list counts as fully archived.
            return _entitiesFromSource.FindAll(insp => !insp.IsArchived).Count == 0;
        }

        #endregion

        #region IInternalRepository Members

        public bool InternalCommit(bool doCacheUpdate)
        {
            bool success;

            // success is false when any procedure call failed or nothing was queued.
            var listHasArchivable = ExecuteStoredProcedure(out success);

            // ExecuteStoredProcedure marks only successful entries dirty, so this keeps the failed
            // ones queued for the next commit.
            _entitiesToApply.RemoveAll(insp => insp.IsDirty);

            // The refresh depends only on the queue having held entries, not on every call
            // succeeding.
            UpdateCacheIfNecessary(doCacheUpdate, listHasArchivable);

            return success;
        }

        #endregion

        #region IRepository<IInspection> Members

        public IInspection GetById(int id)
        {
            // Returns null when the view has no row for the id.
            DataSet result = _sqlAccess.MakeWebSql("SELECT * FROM vw_reports WHERE REPORT_ID=" + id);

            if (result != null && result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0)
            {
                return NewInspectionFromTableRow(result.Tables[0].Rows[0]);
            }
            return null;
        }

        public IEnumerable<IInspection> GetAll()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Duplicates are not checked, so the same inspection added twice is executed twice on
        /// commit.
        /// </summary>
        public void Add(IInspection entity)
        {
            _entitiesToApply.Add(entity);
        }

        public void Remove(IInspection entity)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region private Methods

        private void UpdateCacheIfNecessary(bool doCacheUpdate, bool listHasArchivable)
        {
            if (listHasArchivable & doCacheUpdate)
            {
                _dataArchiveCache.DoDataEntryUpdate(false, false, true);
            }
        }

        /// <summary>
        /// success starts true only for a non-empty queue, so an empty queue reports false. A
        /// failed call sets it false, but the loop still runs the remaining entries. Example: three
        /// queued entries where the second fails gives success false and listHasArchivable true,
        /// with the first and third marked dirty.
        /// </summary>
        private bool ExecuteStoredProcedure(out bool success)
        {
            bool listHasArchivable = false;
            success = _entitiesToApply.Count > 0;

            foreach (var inspection in _entitiesToApply)
            {
                listHasArchivable = true;
                DataSet storedProc = inspection.ConvertToDataSet();
                if (_sqlAccess.ExecuteStoredProcedure(ref storedProc))
                {
                    inspection.IsDirty = true;
                }
                else
                    success = false;
            }

            return listHasArchivable;
        }

        private void CreateInspectionsAndAddToList(ICollection<IInspection> inspList, DataTable inspDatatable)
        {
            // Each row costs one extra cache read for its open observations.
            if (inspDatatable != null && inspDatatable.Rows.Count > 0)
            {
                for (int i = 0; i < inspDatatable.Rows.Count; i++)
                {
                    IInspection inspection = NewInspectionFromTableRow(inspDatatable.Rows[i]);
                    DataTable observationsTable = ReceiveOpenObservations(inspection);
                    inspection = AddOpenObservations(inspection, observationsTable);
                    inspList.Add(inspection);
                }
            }
        }

        /// <summary>
        /// The two filters differ only in the trailing isArchived=0 clause, and both sort by
        /// isArchived ascending so unarchived rows come first. Example: type 3, template 12 and LRN
        /// 9001 give "Report_Type_ID=3 AND Template_ID =12 AND LRN = 9001 AND deletedate IS NULL".
        /// </summary>
        private DataTable ReceiveInspectionDataTableFromCache(IInspection inspectionToCompare,
                                                              bool withArchivedInspections)
        {
            DataTable result;
            if (withArchivedInspections)
            {
                string tmpfilter = "Report_Type_ID=" + inspectionToCompare.InspectionReportType.ReportTypeID +
                                   " AND Template_ID =" + inspectionToCompare.TemplateID + " AND LRN = " +
                                   inspectionToCompare.Lrn + " AND deletedate IS NULL";

                result = _dataArchiveCache.read(this, "vw_reports", "isArchived asc", tmpfilter);
            }
            else
            {
                string tmpfilter = "Report_Type_ID=" + inspectionToCompare.InspectionReportType.ReportTypeID +
                                   " AND Template_ID =" + inspectionToCompare.TemplateID + " AND LRN = " +
                                   inspectionToCompare.Lrn + " AND deletedate IS NULL AND isArchived=0";

                result = _dataArchiveCache.read(this, "vw_reports", "isArchived asc", tmpfilter);
            }
            return result;
        }

        private DataTable ReceiveOpenObservations(IInspection Insp)
        {
            // An observation counts as open when it belongs to the report, has a non-zero fup and
            // has no close-out date.
            string residualfilter = String.Format("REPORT_ID = {0} and fup <> 0 and Close_out_date is Null",
                                                  Insp.InspectionId);

            return _dataArchiveCache.read(this, "vw_all_observations", "", residualfilter);
        }

        private IInspection AddOpenObservations(IInspection Insp, DataTable ObsDatatable)
        {
            // With no rows, OpenObservations is left unchanged, so a freshly built inspection
            // keeps 0.
            if (ObsDatatable != null && ObsDatatable.Rows.Count > 0)
            {
                Insp.OpenObservations = ObsDatatable.Rows.Count;
            }
            return Insp;
        }

        /// <summary>
        /// Every column goes through SaveConverter, so null or wrongly typed values become -1, "",
        /// false or the default DateTime instead of throwing. A column missing from the row still
        /// throws from the row indexer. IsDirty starts false so the object is not taken as already
        /// committed.
        /// </summary>
        private static IInspection NewInspectionFromTableRow(DataRow row)
        {
            return new Inspection
                       {
                           InspectionId = SaveConverter.ConvertObjectToInt64(row["REPORT_ID"]),

                           InspectionReportType = new ReportType
                                                      {
                                                          ReportTypeID =
                                                              SaveConverter.ConvertObjectToInt(
                                                                  row["Report_Type_ID"]),
                                                          ReportTypeDescription =
                                                              SaveConverter.ConvertObjectToString(
                                                                  row["Report_Type"])
                                                      },

                           Lrn = SaveConverter.ConvertObjectToInt64(row["LRN"]),
                           ShipDescription = SaveConverter.ConvertObjectToString(row["Ship_Name"]),
                           IsDirty = false,
                           TemplateID = SaveConverter.ConvertObjectToInt(row["template_id"]),
                           TemplateDescription = SaveConverter.ConvertObjectToString(row["TEMPLATE"]),
                           InspectionDate = SaveConverter.ConvertObjectToDateTime(row["INSPECTION_DATE"]),
                           Port = SaveConverter.ConvertObjectToString(row["INSPECTION_PORT"]),
                           NonClosedFup = SaveConverter.ConvertObjectToBool(row["non_closed_fup"]),
                           IsArchived = SaveConverter.ConvertObjectToBool(row["isArchived"])
                       };
        }

        #endregion
    }
}
