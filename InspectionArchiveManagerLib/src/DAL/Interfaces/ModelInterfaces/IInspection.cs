/*
 * Inspection fields read from the report view, plus IsArchived and IsDirty, which mark the archive
 * state and a successful archive write; ConvertToDataSet yields the procedure call.
 */
using System;
using System.Data;

namespace InspectionArchiveManagerLib.DAL.Interfaces.ModelInterfaces
{
    public interface IInspection
    {
        bool NonClosedFup { get; set; }
        bool IsDirty { get; set; }
        long InspectionId { get; set; }
        IReportType InspectionReportType { get; set; }
        long Lrn { get; set; }
        string ShipDescription { get; set; }
        int TemplateID { get; set; }
        string TemplateDescription { get; set; }
        DateTime InspectionDate { get; set; }
        string Port { get; set; }
        int OpenObservations { get; set; }
        bool IsArchived { get; set; }
        DataSet ConvertToDataSet();
    }
}
