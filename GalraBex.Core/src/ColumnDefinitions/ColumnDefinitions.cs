/*
 * Assembles a dictionary of column operations keyed by column name for the reporting view. Most
 * entries are ColumnOperation objects built on vwReports or vwShips with a key column and a source
 * column; others read one row column directly, wrap two operations, or carry a fixed value. The
 * entries built in the initializer are present on every call. fakeObservation then selects between
 * question-level entries, which draw on vwQuestions and the two repetition dictionaries, and two
 * placeholder fields. Each call builds new operation objects and a new dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GalraBex.Core.ColumnOperations;
using GalraBex.Core.Interfaces;

namespace GalraBex.Core.ColumnDefinitions
{
    /// <summary>
    /// Carries no fields, so one instance can serve any number of calls.
    /// </summary>
    public class ColumnDefinitions
    {
        /// <summary>
        /// vwReports and vwShips feed the initializer entries; vwQuestions, repetitions and
        /// reportRepetitions are used only when fakeObservation is false.
        /// </summary>
        public Dictionary<string, IColumnOperation> GetColumnOperationsForVwReportingAllDef(
            DataTable vwReports, DataTable vwShips,
            DataTable vwQuestions, DataTable vwDirectCauses, Dictionary<string, int> repetitions,
            Dictionary<string, int> reportRepetitions, bool fakeObservation = false)
        {
            // The collection initializer calls Add for each pair, so a repeated key throws
            // ArgumentException when this runs, and keys use the default case-sensitive comparer.
            // Going by the parameter names NonClosedFupConversionColumnOperation forwards,
            // ColumnOperation takes a table, sourceColumn, destinationColumn, aliasSourceColumn
            // and defaultNullValue; the *_name entries pass null for the alias and string.Empty as
            // defaultNullValue. The Inspector_comment entry hands its system message, split by
            // Environment.NewLine, to CreateStoredLocalMessage, which returns it in place of a
            // "stored local." comment.
            var createColumnOperations = new Dictionary<string, IColumnOperation>
            {
                {"Inspector_comment", new CreateStoredLocalMessage("System Message:" + Environment.NewLine + "Enable Direct Link to show this observation on this client")},

                {"ExternalReport", new ColumnOperation(vwReports, "REPORT_ID", "ExternalReport")},

                {
                    "import_id",
                    new ImportIdColumnOperation("Report_ID", "observation_id")
                },

                {
                    "SHIP_TYPE",
                    new ColumnOperation(vwShips, "LRN", "SHIP_TYPE")
                },

                {
                    "Report_Type",
                    new ColumnOperation(vwReports, "Report_ID", "Report_Type")
                },

                {"company_name", new ColumnOperation(vwReports, "Report_ID", "company")},

                {
                    "NEXT_INSPECTION_DATE",
                    new ColumnOperation(vwReports, "Report_ID", "NEXT_INSPECTION_DATE")
                },

                {
                    "inspector_name",
                    new ColumnOperation(vwReports, "Report_ID", "inspector_name", null, string.Empty)
                },

                {
                    "Inspection_cost",
                    new ColumnOperation(vwReports, "Report_ID", "Inspection_cost")
                },

                {"insp_status", new ColumnOperation(vwReports, "Report_ID", "Status")},

                {"ship_mgr", new ColumnOperation(vwShips, "LRN", "SHIP_MANAGER")},

                {
                    "ship_mgr@insp",
                    new ColumnOperation(vwReports, "Report_ID", "SHIP_MANAGER")
                },

                {
                    "master",
                    new ColumnOperation(vwReports, "Report_ID", "master_name", null, string.Empty)
                },

                {
                    "1stofficer",
                    new ColumnOperation(vwReports, "Report_ID", "officer_1st_name", null, string.Empty)
                },

                {
                    "2ndofficer",
                    new ColumnOperation(vwReports, "Report_ID", "officer_2nd_name", null, string.Empty)
                },

                {
                    "chief_eng",
                    new ColumnOperation(vwReports, "Report_ID", "chief_eng_name", null, string.Empty)
                },

                {"superintendent", new ColumnOperation(vwReports, "Report_ID", "Owner_Rep_ID")},

                {"comment", new ColumnOperation(vwReports, "Report_ID", "comments")},

                {"Ship_Type_Code", new ColumnOperation(vwShips, "LRN", "Ship_Type_Code")},

                {"Report_Type_ID", new ColumnOperation(vwReports, "Report_ID", "Report_Type_ID")},

                {"INSPECTION_STATUS_ID", new ColumnOperation(vwReports, "Report_ID", "INSPECTION_STATUS_ID")},

                {"COMPANY_ID", new ColumnOperation(vwReports, "Report_ID", "COMPANY_ID")},

                {
                    "observations",
                    new ColumnOperation(vwReports, "Report_ID", "deficiencies")
                },

                {
                    "Active_Ship",
                    new ColumnOperation(vwShips, "LRN", "Active")
                },

                {"TEMPLATE", new ColumnOperation(vwReports, "Report_ID", "TEMPLATE")},

                {
                    "superintendentname",
                    new ColumnOperation(vwReports, "Report_ID", "owner_rep_name", null, string.Empty)
                },

                {"Delivery", new ColumnOperation(vwShips, "LRN", "Delivery")},

                {"internalnumb", new ColumnOperation(vwReports, "Report_ID", "internalnumb")},

                {
                    "inspection_id_str",
                    new ReadColumnOperation("REPORT_ID")
                     },

                {"IsSpezial", new ColumnOperation(vwReports, "REPORT_ID", "IsSpezial")},

                {"isArchived", new ColumnOperation(vwReports, "REPORT_ID", "isArchived")},

                {"HasArchive", new ColumnOperation(vwReports, "REPORT_ID", "HasArchive")},

                {
                    "ThirdPartyReport",
                    new ColumnOperation(vwReports, "REPORT_ID", "ThirdPartyReport")
                },

                {"reporting_visible", new ReadWithEventualNullpointerColumnOperation("reporting_visible", true)},

                {"non_closed_fup", new NonClosedFupConversionColumnOperation(vwReports, "Report_ID", "non_closed_fup")},
                {"psc_auth_name", new ColumnOperation(vwReports, "REPORT_ID", "psc_auth_name")},
                {"psc_org_name", new ColumnOperation(vwReports, "REPORT_ID", "psc_org_name")}

            };

            // Dictionary.Add throws on a key already present, so keys added in either branch must
            // not appear in the initializer.
            if (fakeObservation == false)
            {
                // Question lookups pass vwQuestions, the "Question_No" column, the wanted column,
                // then "template_id" as the second filter column.
                createColumnOperations.Add("Chapter_No", new TwoFilterColumnOperation(vwQuestions, "Question_No", "Chapter", "template_id"));
                createColumnOperations.Add("Question_ID", new TwoFilterColumnOperation(vwQuestions, "Question_No", "Question_ID", "template_id"));
                // OrderNumberColumnOperation gets the question and template column names plus all
                // three position columns; pos2 and pos3 also get entries of their own below.
                createColumnOperations.Add("Order_No", new OrderNumberColumnOperation(vwQuestions, "Question_no", "Template_id", "pos1", "pos2", "pos3"));

                createColumnOperations.Add("Question_No",
                    new QuestionNoForPscColumnOperation("Question_no", "99999"));
                // Each ReadColumnOperation here names one row column that differs from its key,
                // such as risk using Severity_Description.
                createColumnOperations.Add("risk", new ReadColumnOperation("Severity_Description"));
                createColumnOperations.Add("cause", new ReadColumnOperation("Cause_Description"));
                createColumnOperations.Add("direct_causes", new ReadColumnOperation("direct_causes_text"));
                createColumnOperations.Add("direct_causes_ids", new ReadColumnOperation("direct_causes_ids"));
                createColumnOperations.Add("responsible", new ReadColumnOperation("responsibility"));

                createColumnOperations.Add("pos2",
                    new TwoFilterColumnOperation(vwQuestions, "Question_No", "pos2", "template_id"));
                createColumnOperations.Add("pos3",
                    new TwoFilterColumnOperation(vwQuestions, "Question_No", "pos3", "template_id"));

                // Each CoalescColumnOperation receives the ReadColumnOperation on the row first
                // and the vwQuestions lookup second, and the two keys use differently cased row
                // column names.
                createColumnOperations.Add("Gen_Ref_Text",
                      new CoalescColumnOperation(
                          new ReadColumnOperation("Gen_Ref_Text"),
                          new TwoFilterColumnOperation(vwQuestions, "Question_No", "Gen_Ref_Text", "template_id")));
                createColumnOperations.Add("Gen_Ref_ID",
                    new CoalescColumnOperation(
                        new ReadColumnOperation("gen_ref_id"),
                        new TwoFilterColumnOperation(vwQuestions, "Question_No", "Gen_Ref_ID", "template_id")));
                createColumnOperations.Add("Type",
                    new TwoFilterColumnOperation(vwQuestions, "Question_No", "Type", "template_id"));
                createColumnOperations.Add("unit",
                    new TwoFilterColumnOperation(vwQuestions, "Question_No", "unit", "template_id"));
                createColumnOperations.Add("ChapterText",
                    new TwoFilterColumnOperation(vwQuestions, "Question_No", "ChapterText", "template_id"));
                createColumnOperations.Add("close", new ReadColumnOperation("Close_out_date"));

                // FUPResponsible reads the "responsible" column, while the "responsible" key reads
                // "responsibility", so key and row column names cannot be swapped.
                createColumnOperations.Add("FUPResponsible",
                    new ReadColumnOperation("responsible"));
                // qu_repetitions gets repetitions and qu_repetitions_reports gets
                // reportRepetitions; swapping the arguments would swap which dictionary each key
                // uses.
                createColumnOperations.Add("qu_repetitions",
                    new QuestionRepetitionColumnOperation(repetitions));
                createColumnOperations.Add("qu_repetitions_reports",
                    new QuestionRepetitionColumnOperation(reportRepetitions));

                createColumnOperations.Add("IsmCategoryName", new ReadColumnOperation("IsmCategoryName"));
            }

            else
            {
                // With fakeObservation true only field1 and field2 are added, each with a
                // GetWhatYouWantOperation built on DBNull.Value, so keys such as Question_No are
                // absent.
                createColumnOperations.Add("field1", new GetWhatYouWantOperation(DBNull.Value));
                createColumnOperations.Add("field2", new GetWhatYouWantOperation(DBNull.Value));
            }
            // The method keeps no reference to the dictionary, so the caller may change it freely.
            return createColumnOperations;
        }
    }
}
