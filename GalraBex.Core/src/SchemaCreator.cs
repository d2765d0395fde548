/*
 * Builds empty DataTables that fix the names, column types and primary keys of the views for
 * question repetitions, deficiency counts, reports, all observations and the reporting table of
 * all deficiencies. Each call returns a new table, so callers can fill and change it without
 * affecting other tables. The primary keys chosen here decide what Rows.Find can look up, and the
 * string import_id key of the reporting table is what lets SQLMachine match, replace and remove
 * its rows, including the "-0" placeholder rows. Column types bind the column operations too: a
 * value that cannot be stored as the column's type makes the row assignment throw.
 */
using System;
using System.Data;

namespace GalraBex.Core
{
    /// <summary>
    /// Each member is static and the class holds no state.
    /// </summary>
    public class SchemaCreator
    {
        /// <summary>
        /// Has no primary key, so Rows.Find cannot be used on this table and duplicate rows are
        /// accepted.
        /// </summary>
        public static DataTable CreateQuestionRepetitionSchemaDataTable()
        {
            var returnTable = new DataTable("vw_Question_Repetitions");

            var reportTypeIdDef = new DataColumn("Report_Type_ID", typeof(int));
            var lrnDef = new DataColumn("LRN", typeof(string));
            var templateDef = new DataColumn("template_id", typeof(int));
            var questionNoDef = new DataColumn("Question_No", typeof(string));

            returnTable.Columns.Add(reportTypeIdDef);
            returnTable.Columns.Add(lrnDef);
            returnTable.Columns.Add(templateDef);
            returnTable.Columns.Add(questionNoDef);
            // The four repetition columns are int; qu_repetitions and qu_repetitions_reports recur
            // under the same names in the observation and reporting tables.
            returnTable.Columns.Add("qu_repetitions", typeof(int));
            returnTable.Columns.Add("qu_repetitions_reports", typeof(int));
            returnTable.Columns.Add("deficiency_repetitions", typeof(int));
            returnTable.Columns.Add("deficiency_repetitions_reports", typeof(int));

            return returnTable;
        }

        /// <summary>
        /// Keyed on Report_ID, so the table holds at most one row per report and adding a second
        /// row with the same Report_ID throws a ConstraintException.
        /// </summary>
        public static DataTable CreateDeficiencyCounterSchemaDataTable()
        {
            var returnTable = new DataTable("vw_Deficiency_Count");

            var reportIdDef = new DataColumn("Report_ID", typeof(long));
            var observationsDef = new DataColumn("observations", typeof(int));
            var deficiencysDef = new DataColumn("deficiencys", typeof(int));
            var questionTypeDef = new DataColumn("Question_Type", typeof(string));
            // highestChangeDate is a double, matching the double changedate columns of the report,
            // observation and reporting tables.
            var highestChangeDateDef = new DataColumn("highestChangeDate", typeof(double));

            returnTable.Columns.Add(reportIdDef);
            returnTable.Columns.Add(observationsDef);
            returnTable.Columns.Add(deficiencysDef);
            returnTable.Columns.Add(questionTypeDef);
            returnTable.Columns.Add(highestChangeDateDef);

            returnTable.PrimaryKey = new[] { reportIdDef };

            return returnTable;
        }

        public static DataTable CreateVwReportsSchemaDataTable()
        {
            var returnTable = new DataTable("vw_reports");

            //the column definition must be explicitly set so the datatable knows, where the report_id is located:
            var reportIdDef = new DataColumn("REPORT_ID", typeof(long));
            returnTable.Columns.Add(reportIdDef);
            // Setting PrimaryKey also makes REPORT_ID unique and non-null, so a row without a
            // report id cannot be added, and Rows.Find takes a report id.
            returnTable.PrimaryKey = new[] { reportIdDef };

            // The remaining columns have no constraints and allow DBNull, which is what
            // ApplyColumOperationsToTable stores when neither an operation nor a same-named source
            // column supplies a value.
            returnTable.Columns.Add("Ship_Name", typeof(string));
            returnTable.Columns.Add("LRN", typeof(string));
            returnTable.Columns.Add("Report_Type_ID", typeof(int));
            returnTable.Columns.Add("Report_Type", typeof(string));
            // INSPECTION_DATE and NEXT_INSPECTION_DATE are DateTime, so a value written into them
            // must convert to DateTime or be DBNull, or the assignment throws.
            returnTable.Columns.Add("INSPECTION_DATE", typeof(DateTime));
            returnTable.Columns.Add("NEXT_INSPECTION_DATE", typeof(DateTime));
            returnTable.Columns.Add("INSPECTION_PORT", typeof(string));
            returnTable.Columns.Add("company", typeof(string));
            returnTable.Columns.Add("COMPANY_ID", typeof(int));
            returnTable.Columns.Add("Status", typeof(string));
            returnTable.Columns.Add("INSPECTION_STATUS_ID", typeof(int));
            returnTable.Columns.Add("SHIP_MGR_INSP_ID", typeof(int));
            returnTable.Columns.Add("SHIP_MANAGER", typeof(string));
            returnTable.Columns.Add("template_id", typeof(int));
            returnTable.Columns.Add("TEMPLATE", typeof(string));
            // inspector_id is long, unlike the int ids of the owner rep, master, officers and
            // chief engineer, so reading it needs a long cast.
            returnTable.Columns.Add("inspector_id", typeof(long));
            returnTable.Columns.Add("inspector_name", typeof(string));
            returnTable.Columns.Add("Owner_Rep_ID", typeof(int));
            returnTable.Columns.Add("owner_rep_name", typeof(string));
            returnTable.Columns.Add("MASTER_ID", typeof(int));
            returnTable.Columns.Add("master_name", typeof(string));
            // Names starting with a digit, such as 1stOFFICER_ID and 2ndOFFICER_ID, must be
            // wrapped in brackets when used in a RowFilter, Sort or expression column.
            returnTable.Columns.Add("1stOFFICER_ID", typeof(int));
            returnTable.Columns.Add("officer_1st_name", typeof(string));
            returnTable.Columns.Add("2ndOFFICER_ID", typeof(int));
            returnTable.Columns.Add("officer_2nd_name", typeof(string));
            returnTable.Columns.Add("CHIEF_ENG_ID", typeof(int));
            returnTable.Columns.Add("chief_eng_name", typeof(string));
            returnTable.Columns.Add("Inspection_cost", typeof(int));
            returnTable.Columns.Add("comments", typeof(string));
            returnTable.Columns.Add("observations", typeof(int));
            returnTable.Columns.Add("deficiencies", typeof(int));
            returnTable.Columns.Add("psc_org_id", typeof(int));
            returnTable.Columns.Add("psc_auth_id", typeof(int));
            returnTable.Columns.Add("psc_auth_name", typeof(string));
            returnTable.Columns.Add("psc_org_name", typeof(string));
            returnTable.Columns.Add("nc_type_id", typeof(int));
            returnTable.Columns.Add("nc_sub_type_id", typeof(int));
            returnTable.Columns.Add("field1", typeof(string));
            returnTable.Columns.Add("field2", typeof(string));
            returnTable.Columns.Add("field3", typeof(string));
            returnTable.Columns.Add("field4", typeof(string));
            returnTable.Columns.Add("non_closed_fup", typeof(int));
            returnTable.Columns.Add("securityenabled", typeof(bool));
            returnTable.Columns.Add("securityprovider", typeof(string));
            returnTable.Columns.Add("Attachments", typeof(int));
            returnTable.Columns.Add("Expr1", typeof(int));
            returnTable.Columns.Add("internalnumb", typeof(string));
            returnTable.Columns.Add("SHIP_TYPE", typeof(string));
            returnTable.Columns.Add("XMLReport_ID", typeof(string));
            returnTable.Columns.Add("inspection_id_str", typeof(string));
            returnTable.Columns.Add("ShowAllObservations", typeof(bool));
            // changedate and deletedate are stored as double, not DateTime, here as in the
            // observation and reporting tables.
            returnTable.Columns.Add("changedate", typeof(double));
            returnTable.Columns.Add("deletedate", typeof(double));
            returnTable.Columns.Add("procedure_id", typeof(int));
            returnTable.Columns.Add("status_id", typeof(int));
            // IsSpezial, isArchived, HasArchive, ExternalReport and ThirdPartyReport are bool
            // columns that also exist by the same names in the reporting table, so they can be
            // copied by name when no column operation is registered for them.
            returnTable.Columns.Add("IsSpezial", typeof(bool));
            returnTable.Columns.Add("company_name", typeof(string));
            returnTable.Columns.Add("isArchived", typeof(bool));
            returnTable.Columns.Add("HasArchive", typeof(bool));
            returnTable.Columns.Add("ExternalReport", typeof(bool));
            returnTable.Columns.Add("ThirdPartyReport", typeof(bool));

            return returnTable;
        }

        /// <summary>
        /// Keyed on observation_id (long), so each observation appears once; REPORT_ID is added
        /// first but is not part of the key.
        /// </summary>
        public static DataTable CreateVwAllObservationSchemaDataTable()
        {
            var returnTable = new DataTable("vw_all_observations");

            returnTable.Columns.Add("REPORT_ID", typeof(long));
            var observationIdDef = new DataColumn("observation_id", typeof(long));
            returnTable.Columns.Add(observationIdDef);

            returnTable.PrimaryKey = new[] { observationIdDef };

            returnTable.Columns.Add("Report_Type_ID", typeof(int));       
            returnTable.Columns.Add("template_id", typeof(int));       
            // QuestionNo here and Question_no further down are separate columns.
            returnTable.Columns.Add("QuestionNo", typeof(string));
            returnTable.Columns.Add("Question_Text", typeof(string));
            returnTable.Columns.Add("Inspector_comment", typeof(string));
            returnTable.Columns.Add("Owner_comment", typeof(string));
            returnTable.Columns.Add("root_cause", typeof(string));
            returnTable.Columns.Add("immediate_action", typeof(string));
            returnTable.Columns.Add("suggested_action", typeof(string));
            returnTable.Columns.Add("fup", typeof(bool));
            returnTable.Columns.Add("targetdate", typeof(DateTime));
            returnTable.Columns.Add("Close_out_date", typeof(DateTime));
            returnTable.Columns.Add("responsible_id", typeof(long));
            returnTable.Columns.Add("responsible", typeof(string));
            returnTable.Columns.Add("closedoutby_id", typeof(long));
            returnTable.Columns.Add("closedoutby", typeof(string));
            returnTable.Columns.Add("severity_id", typeof(int));
            returnTable.Columns.Add("Severity_Description", typeof(string));
            returnTable.Columns.Add("cause_id", typeof(int));
            returnTable.Columns.Add("Cause_Description", typeof(string));
            returnTable.Columns.Add("responsibility_id", typeof(int));
            returnTable.Columns.Add("responsibility", typeof(string));
            returnTable.Columns.Add("qu_repetitions", typeof(int));
            returnTable.Columns.Add("qu_repetitions_reports", typeof(int));
            // INSPECTION_PORT, INSPECTION_DATE, LRN and Ship_Name repeat report columns on every
            // observation row under the same names and types as in vw_reports.
            returnTable.Columns.Add("INSPECTION_PORT", typeof(string));
            returnTable.Columns.Add("INSPECTION_DATE", typeof(DateTime));
            returnTable.Columns.Add("LRN", typeof(string));
            returnTable.Columns.Add("field1", typeof(string));
            returnTable.Columns.Add("field2", typeof(string));
            returnTable.Columns.Add("answer", typeof(string));
            // reporting_visible and IsVisibleInReporting are separate bool columns; the reporting
            // build filters on IsVisibleInReporting only, keeping rows where it is true or null.
            returnTable.Columns.Add("reporting_visible", typeof(bool));
            returnTable.Columns.Add("gen_ref_id", typeof(long));
            returnTable.Columns.Add("unit", typeof(string));
            returnTable.Columns.Add("Gen_Ref_Text", typeof(string));
            returnTable.Columns.Add("Overduedays", typeof(int));
            returnTable.Columns.Add("Ship_Name", typeof(string));
            returnTable.Columns.Add("changedate", typeof(double));
            // The reporting build keeps only observations whose deletedate is null, and SQLMachine
            // removes a reporting row when its source row has a non-null deletedate.
            returnTable.Columns.Add("deletedate", typeof(double));
            returnTable.Columns.Add("risk_consequence_initial", typeof(int));
            returnTable.Columns.Add("risk_consequence_residual", typeof(int));
            returnTable.Columns.Add("risk_likelihood_initial", typeof(int));
            returnTable.Columns.Add("risk_likelihood_residual", typeof(int));           
            returnTable.Columns.Add("Question_no", typeof(string));
            returnTable.Columns.Add("IsVisibleInReporting", typeof(bool));
            returnTable.Columns.Add("direct_causes_text", typeof(string));
            returnTable.Columns.Add("direct_causes_ids", typeof(string));
            returnTable.Columns.Add("IsmCategoryName", typeof(string));
            return returnTable;
        }

        /// <summary>
        /// Keyed on the string import_id rather than REPORT_ID, so one report can have many rows:
        /// one per included observation, or a single placeholder whose import_id ends in "-0" when
        /// it has none.
        /// </summary>
        public static DataTable CreateVwReportingAllDefSchemaDataTable()
        {
            var returnTable = new DataTable("vw_reporting_all_def");

            // REPORT_ID is long and is read with a (long) cast in CreateObservationEmptyEntries,
            // so a DBNull value there throws.
            returnTable.Columns.Add("REPORT_ID", typeof(long));
            var importIdDef = new DataColumn("import_id", typeof(string));
            returnTable.Columns.Add(importIdDef);

            // SQLMachine finds rows through this key with Rows.Find, and InflateMultiValues
            // appends "-" and an index to it so that split rows stay unique.
            returnTable.PrimaryKey = new[] { importIdDef };

            // Every other column allows DBNull, so placeholder rows built from a report can leave
            // observation fields such as Question_No empty.
            returnTable.Columns.Add("ExternalReport", typeof(bool));
            returnTable.Columns.Add("Ship_Name", typeof(string));
            returnTable.Columns.Add("SHIP_TYPE", typeof(string));
            returnTable.Columns.Add("Report_Type", typeof(string));
            returnTable.Columns.Add("company_name", typeof(string));
            returnTable.Columns.Add("INSPECTION_DATE", typeof(DateTime));
            returnTable.Columns.Add("NEXT_INSPECTION_DATE", typeof(DateTime));
            returnTable.Columns.Add("INSPECTION_PORT", typeof(string));
            returnTable.Columns.Add("inspector_name", typeof(string));
            returnTable.Columns.Add("Inspection_cost", typeof(int));
            returnTable.Columns.Add("insp_status", typeof(string));
            returnTable.Columns.Add("Chapter_No", typeof(string));
            returnTable.Columns.Add("Question_ID", typeof(int));
            returnTable.Columns.Add("Question_No", typeof(string));
            returnTable.Columns.Add("Question_Text", typeof(string));
            returnTable.Columns.Add("ship_mgr", typeof(string));
            // Names containing '@', such as ship_mgr@insp, and names starting with a digit, such
            // as 1stofficer and 2ndofficer, must be bracketed in RowFilter, Sort or expression
            // text.
            returnTable.Columns.Add("ship_mgr@insp", typeof(string));
            returnTable.Columns.Add("Order_No", typeof(double));
            returnTable.Columns.Add("Inspector_comment", typeof(string));
            returnTable.Columns.Add("Owner_comment", typeof(string));
            returnTable.Columns.Add("master", typeof(string));
            returnTable.Columns.Add("1stofficer", typeof(string));
            returnTable.Columns.Add("2ndofficer", typeof(string));
            returnTable.Columns.Add("chief_eng", typeof(string));
            returnTable.Columns.Add("superintendent", typeof(int));
            returnTable.Columns.Add("risk", typeof(string));
            returnTable.Columns.Add("cause", typeof(string));
            returnTable.Columns.Add("direct_causes", typeof(string));
            // direct_causes_ids is a string of ids separated by ';'; InflateMultiValues splits
            // rows with more than one id and rebuilds direct_causes for each.
            returnTable.Columns.Add("direct_causes_ids", typeof(string));
            returnTable.Columns.Add("responsible", typeof(string));
            returnTable.Columns.Add("close", typeof(DateTime));
            returnTable.Columns.Add("comment", typeof(string));
            returnTable.Columns.Add("root_cause", typeof(string));
            returnTable.Columns.Add("immediate_action", typeof(string));
            returnTable.Columns.Add("suggested_action", typeof(string));
            returnTable.Columns.Add("fup", typeof(bool));
            returnTable.Columns.Add("targetdate", typeof(DateTime));
            returnTable.Columns.Add("FUPResponsible", typeof(string));
            returnTable.Columns.Add("closedoutby", typeof(string));
            // qu_repetitions and qu_repetitions_reports are the only columns
            // RecalculateAllRepetitions rewrites after an update.
            returnTable.Columns.Add("qu_repetitions", typeof(int));
            returnTable.Columns.Add("qu_repetitions_reports", typeof(int));
            returnTable.Columns.Add("LRN", typeof(string));
            returnTable.Columns.Add("Ship_Type_Code", typeof(string));
            returnTable.Columns.Add("Report_Type_ID", typeof(int));
            returnTable.Columns.Add("INSPECTION_STATUS_ID", typeof(int));
            returnTable.Columns.Add("COMPANY_ID", typeof(int));
            returnTable.Columns.Add("non_closed_fup", typeof(int));
            returnTable.Columns.Add("pos2", typeof(double));
            returnTable.Columns.Add("pos3", typeof(double));
            returnTable.Columns.Add("template_id", typeof(int));
            returnTable.Columns.Add("observations", typeof(int));
            returnTable.Columns.Add("Active_Ship", typeof(bool));
            returnTable.Columns.Add("answer", typeof(string));
            returnTable.Columns.Add("TEMPLATE", typeof(string));
            returnTable.Columns.Add("Gen_Ref_Text", typeof(string));
            returnTable.Columns.Add("Gen_Ref_ID", typeof(long));
            returnTable.Columns.Add("Type", typeof(string));
            returnTable.Columns.Add("unit", typeof(string));
            returnTable.Columns.Add("field2", typeof(string));
            returnTable.Columns.Add("superintendentname", typeof(string));
            returnTable.Columns.Add("ChapterText", typeof(string));
            returnTable.Columns.Add("Delivery", typeof(DateTime));
            returnTable.Columns.Add("internalnumb", typeof(string));
            returnTable.Columns.Add("reporting_visible", typeof(bool));
            returnTable.Columns.Add("inspection_id_str", typeof(string));
            returnTable.Columns.Add("changedate", typeof(double));
            // The merge checks deletedate on the incoming source row, not on this column.
            returnTable.Columns.Add("deletedate", typeof(double));
            returnTable.Columns.Add("field1", typeof(string));
            returnTable.Columns.Add("IsSpezial", typeof(bool));
            returnTable.Columns.Add("isArchived", typeof(bool));
            returnTable.Columns.Add("HasArchive", typeof(bool));
            returnTable.Columns.Add("ThirdPartyReport", typeof(bool));
            returnTable.Columns.Add("psc_org_name", typeof(string));
            returnTable.Columns.Add("psc_auth_name", typeof(string));
            returnTable.Columns.Add("ismcategory_id", typeof(int));
            returnTable.Columns.Add("IsmCategoryName", typeof(string));
            
            // The table is returned with no rows; CreateFullFeaturedDataTable and
            // CreateObservationEmptyEntries fill it.
            return returnTable;
        }
    }
}
