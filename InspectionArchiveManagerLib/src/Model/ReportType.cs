/*
 * Plain IReportType implementation; the shown code sets only ID and description, leaving
 * HasArchive false.
 */
using InspectionArchiveManagerLib.DAL.Interfaces.ModelInterfaces;

namespace InspectionArchiveManagerLib.Model
{
    public class ReportType : IReportType
    {
        #region IReportType Members

        public int ReportTypeID { get; set; }

        public string ReportTypeDescription { get; set; }

        public bool HasArchive { get; set; }

        #endregion
    }
}
