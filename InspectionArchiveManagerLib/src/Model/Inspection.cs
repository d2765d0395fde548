/*
 * Data holder for an inspection that can turn itself into the parameter list for the archive
 * stored procedure. ConvertToDataSet builds a DataSet named "ParameterList" with one table named
 * after the procedure. That table has an input column for the inspection id and a return-value
 * column, and a single row holding InspectionId and 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrerex.Library.DataCacheUtility;
using InspectionArchiveManagerLib.DAL.Interfaces.ModelInterfaces;

namespace InspectionArchiveManagerLib.Model
{
    public class Inspection : IInspection
    {
        /// <summary>
        /// Value placed in the return-value column before the procedure runs.
        /// </summary>
        private const int _returnCodeValue = 0;
        /// <summary>
        /// Rebuilt on each ConvertToDataSet call; the field holds only the most recent table.
        /// </summary>
        private DataTable _table;
        private int ReturnCodeValue
        {
            get { return _returnCodeValue;}
        }

        #region IInspection Members

        public bool NonClosedFup { get; set; }
        public bool IsDirty { get; set; }
        public long InspectionId { get; set; }
        public IReportType InspectionReportType { get; set; }
        public long Lrn { get; set; }
        public string ShipDescription { get; set; }
        public int TemplateID { get; set; }
        public string TemplateDescription { get; set; }
        public DateTime InspectionDate { get; set; }
        public string Port { get; set; }
        public int OpenObservations { get; set; }
        public bool IsArchived { get; set; }

        public DataSet ConvertToDataSet()
        {
            // A new DataSet is made on every call, so each procedure call gets its own parameter
            // list.
            return new DataSet("ParameterList") { Tables = { ConvertInspectionToDataTable() } };
        }

        #endregion

        private DataTable ConvertInspectionToDataTable()
        {
            _table = CreateTable();
            _table = CreateTableColumns(_table);
            _table = CreateTableRows(_table);
            return _table;
        }

        private DataTable CreateTable()
        {
            return new DataTable{TableName = "prz_update_inspection_archive"};
        }

        private DataTable CreateTableColumns(DataTable table)
        {
            var generator = new DataColumnGenerator();
            // Rows are added by position in CreateTableRows, so the column order here must match
            // the value order there.
            table.Columns.Add(generator.CreateColumn(new SqlParameter("Inspection_ID", SqlDbType.BigInt), ParameterDirection.Input));
            table.Columns.Add(generator.CreateColumn(new SqlParameter("ReturnCodeValue", SqlDbType.BigInt), ParameterDirection.ReturnValue));
            return table;
        }

        private DataTable CreateTableRows(DataTable table)
        {
            table.Rows.Add(InspectionId, ReturnCodeValue);
            return table;
        }
    }
}
