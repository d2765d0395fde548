/*
 * Identifier, description and archive flag of an inspection's report type.
 */
namespace InspectionArchiveManagerLib.DAL.Interfaces.ModelInterfaces
{
    public interface IReportType
    {
        int ReportTypeID { get; set; }
        string ReportTypeDescription { get; set; }
        bool HasArchive { get; set; }
    }
}
