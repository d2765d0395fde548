/*
 * Fills and maintains DataTables row by row from source rows, using a dictionary of column
 * operations keyed by target column name. Every write goes through ApplyColumOperationsToTable: an
 * operation registered for the column wins, otherwise a same-named source value is copied,
 * otherwise DBNull is stored. The update methods find existing rows by an import id string with
 * Rows.Find, so the target table needs that string as its primary key. Rows whose import id ends
 * in "-0" are placeholders for reports with no other rows; UpdateDataTable drops a report's
 * placeholder before merging, and CreateObservationEmptyEntries rebuilds all placeholders from the
 * inspection table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GalraBex.Core.ColumnOperations;
using GalraBex.Core.Interfaces;

namespace GalraBex.Core
{
    public class SQLMachine
    {
        /// <summary>
        /// Built from the report_id and observation_id column names; its result on a source row is
        /// the key used to find that row's counterpart in the target table.
        /// </summary>
        private readonly ImportIdColumnOperation _importIdOperation;

        public SQLMachine()
        {
            _importIdOperation = new ImportIdColumnOperation("report_id", "observation_id");        
        }

        /// <summary>
        /// Appends one new row to outputDataTable per input row, filling every output column, and
        /// returns that same outputDataTable instance; an empty input leaves it unchanged.
        /// </summary>
        public DataTable CreateFullFeaturedDataTable(DataTable inputDataTable, DataTable outputDataTable, Dictionary<string, IColumnOperation> columnOperations)
        {
            foreach (DataRow inputDataRow in inputDataTable.Rows)
            {
                DataRow newDataRow = outputDataTable.NewRow();
                foreach (DataColumn outputDataTableColumn in outputDataTable.Columns)
                {
                    ApplyColumOperationsToTable(columnOperations, outputDataTableColumn, inputDataRow, newDataRow);
                }
                outputDataTable.Rows.Add(newDataRow);
            }

            return outputDataTable;
        }

        public void UpdateDataTableUsingSpecificColumns(ref DataTable currentDataTable, DataRow rowWithNewInformations, Dictionary<string, IColumnOperation> columnOperations, DataColumn[] specificColumns)
        {
            var importIdString = _importIdOperation.ApplyOperation(rowWithNewInformations) as string;

            // Rows.Find searches the primary key, so currentDataTable must have a single-column
            // key holding this import id; Find throws if the table has no primary key.
            var foundDataRow = currentDataTable.Rows.Find(importIdString);

            var newDataRowForCurrentDataTable = foundDataRow ?? currentDataTable.NewRow();

            // The source row must have a deletedate column; any non-null value counts as deleted,
            // so an existing row is removed and a missing one is simply not created.
            var deletedate = rowWithNewInformations["deletedate"];

            if (deletedate != null && deletedate != DBNull.Value)
            {
                if (foundDataRow != null)
                {
                    currentDataTable.Rows.Remove(newDataRowForCurrentDataTable);
                }
            }
            else
            {
                // Only the listed columns are written: on an existing row the other columns keep
                // their values, on a new row they keep their column defaults.
                foreach (var currentDataTableColumn in specificColumns)
                {
                    ApplyColumOperationsToTable(columnOperations, currentDataTableColumn, rowWithNewInformations, newDataRowForCurrentDataTable);
                }

                // A found row was edited in place and already belongs to the table, and adding it
                // a second time would throw.
                if (foundDataRow == null)
                {
                    currentDataTable.Rows.Add(newDataRowForCurrentDataTable);
                }
            }
        }

        public void UpdateDataTable(ref DataTable currentDataTable, DataRow rowWithNewInformations, Dictionary<string, IColumnOperation> columnOperations)
        {           
            // Builds this report's placeholder key, e.g. report_id 42 gives "42-0", and removes
            // that row so it does not remain beside the merged row.
            var newImportIdForReportsWithoutObservations = Convert.ToString(rowWithNewInformations["report_id"]) + "-0";
            var foundDataRowForReportsWithoutObservations = currentDataTable.Rows.Find(newImportIdForReportsWithoutObservations);

            if (foundDataRowForReportsWithoutObservations != null)
            {
                currentDataTable.Rows.Remove(foundDataRowForReportsWithoutObservations);
            }

            var currentDataTableColumnCollection = currentDataTable.Columns;
           
            // The column collection is copied into an array so that every target column can be
            // handed to the column-specific update.
            var currentDataTableColumns = new DataColumn[currentDataTableColumnCollection.Count];
            currentDataTableColumnCollection.CopyTo(currentDataTableColumns, 0);

            UpdateDataTableUsingSpecificColumns(ref currentDataTable, rowWithNewInformations, columnOperations, currentDataTableColumns);
        }

        /// <summary>
        /// Only column.ColumnName is used, so the column object may come from any table as long as
        /// the target row has a column of that name. Example: with no operation for "Ship_Name", a
        /// source row holding Ship_Name has its value copied; without that source column the target
        /// gets DBNull, as it does when an operation returns null.
        /// </summary>
        public void ApplyColumOperationsToTable(Dictionary<string, IColumnOperation> columnOperations, DataColumn column, DataRow row, DataRow newRowForFullFeaturedDataTable)
        {
            IColumnOperation columnDefinition = FindColumnDefinitionForThisColumn(column, columnOperations);

            object columnValue = DBNull.Value;
            if (columnDefinition != null)
            {
                columnValue = columnDefinition.ApplyOperation(row);
            }
            else if (row.Table.Columns.Contains(column.ColumnName))
            {
                columnValue = row[column.ColumnName];
            }

            newRowForFullFeaturedDataTable[column.ColumnName] = columnValue ?? DBNull.Value;
        }

        /// <summary>
        /// Returns the operation registered under the column's name, or null when there is none.
        /// </summary>
        private static IColumnOperation FindColumnDefinitionForThisColumn(DataColumn column, Dictionary<string, IColumnOperation> columnOperations)
        {
            if (!columnOperations.ContainsKey(column.ColumnName))
            {
                return null;
            }
            return columnOperations[column.ColumnName];
        }

        /// <summary>
        /// Example: with rows for report 5 plus a "7-0" row, and inspections 5, 7 and 9, the "7-0"
        /// row is removed and new rows are built from inspections 7 and 9, while report 5 gets
        /// none. REPORT_ID is unboxed with a (long) cast in both tables, so it must hold non-null
        /// long values.
        /// </summary>
        public void CreateObservationEmptyEntries(DataTable allInspectionsDataTable, ref DataTable reportingAllDeficiencyTable, Dictionary<string, IColumnOperation> columnOperations)
        {
            // Serves as a set of report ids that have non-placeholder rows; only the keys are
            // read.
            Dictionary<long, bool> reportIdDictionary = new Dictionary<long, bool>();
            var dataRowsToRemove = new List<DataRow>();

            foreach (DataRow actualReportingAllDeficiencyRow in reportingAllDeficiencyTable.Rows)
            {
                var importIdString = actualReportingAllDeficiencyRow["import_id"].ToString();
                if (importIdString.EndsWith("-0") == false)
                {
                    var actualReportId = (long)actualReportingAllDeficiencyRow["REPORT_ID"];
                    if (reportIdDictionary.ContainsKey(actualReportId) == false)
                    {
                        reportIdDictionary[actualReportId] = true;
                    }                
                }
                else
                {
                    // Removal waits for a second loop because removing from Rows while enumerating
                    // it throws.
                    dataRowsToRemove.Add(actualReportingAllDeficiencyRow);
                }
            }
            foreach (var dataRowToRemove in dataRowsToRemove)
            {
                reportingAllDeficiencyTable.Rows.Remove(dataRowToRemove);
            }
            foreach (DataRow actualInspectionsRow in allInspectionsDataTable.Rows)
            {
                if (reportIdDictionary.ContainsKey((long)actualInspectionsRow["REPORT_ID"]) == false)
                {
                    var newDataRowForReportingAllDeficiencyTable = reportingAllDeficiencyTable.NewRow();
                    foreach (DataColumn reportingAllDeficiencyColumn in reportingAllDeficiencyTable.Columns)
                    {
                        ApplyColumOperationsToTable(columnOperations, reportingAllDeficiencyColumn, actualInspectionsRow, newDataRowForReportingAllDeficiencyTable);
                    }

                    reportingAllDeficiencyTable.Rows.Add(newDataRowForReportingAllDeficiencyTable);
                }
            }
        }
    }
}
