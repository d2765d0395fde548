/*
 * Fills the disconnected store with twelve observations and builds an ObservationSearchController
 * with the responsible persons, filter names and report types. The command line is parsed into
 * search text, filter and responsible id. The filter name is checked against the controller's
 * filter datasource. The search runs before the form opens, and a VirtualFlowPanel bound to the
 * controller's virtual datasource turns each item into a read-only line. Application.Run blocks
 * until the window is closed.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using AdditionalControls;
using AdditionalControls.Controllers.DatenEingabe.HauptFenster.Oberes_Panel.Forms.ObservationList;
using DraleRix_3D_Core.DisconnectedSystem;
using DraleRix_3D_Core.DisconnectedSystem.Entities;
using DraleRix_3D_Core.DisconnectedSystem.Model;
using InspectionArchiveManagerLib.Model;
using Talnetro.Core.CommandLine;
using Talnetro.Core.Converters;

namespace Example
{
    /// <summary>
    /// observations [-search TEXT] [-filter All|Open|Closed] [-responsible ID]: searches a dozen
    /// observations and shows the matches in a VirtualFlowPanel, two at a time; the mouse wheel over
    /// a line loads more.
    /// </summary>
    public static class ObservationsExample
    {
        /// <summary>
        /// An ArgumentException from the parser is answered with the usage line and exit code 1.
        /// </summary>
        public static int Run(string[] args)
        {
            const string usage = "usage: Example.exe observations [-search TEXT] [-filter All|Open|Closed] [-responsible ID]";
            CommandLineParser parser;
            try
            {
                parser = new CommandLineParser(args);
            }
            catch (ArgumentException)
            {
                Console.WriteLine(usage);
                return 1;
            }
            var controller = CreateController();
            var filterName = parser.ParameterExists("-filter") ? parser.GetParameter("-filter") : "All";
            // CreateController fills this datasource with Enum.GetNames of ObservationsFilterMode.
            // This check therefore compares the argument with those names before Enum.Parse below
            // converts it.
            if (!controller.GetObservationFilterDatasource().Contains(filterName))
            {
                Console.WriteLine(usage);
                return 1;
            }

            // TopDown with WrapContents off stacks the lines in a single column, and AutoScroll
            // adds a scroll bar when they overflow.
            var panel = new VirtualFlowPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            // Each item from VirtualDatasource is cast to ObservationViewModel, so the datasource
            // must yield those, or the cast throws.
            panel.Datasource(controller.VirtualDatasource, item => ShowLine((ObservationViewModel)item));
            var form = new Form { Text = "Observations", Width = 960, Height = 240 };
            form.Controls.Add(panel);
            // Without -responsible the id is null. A -responsible value goes through
            // ConvertToNullableInteger before the search.
            controller.ExecuteSearch(parser.GetParameter("-search"),
                (ObservationsFilterMode)Enum.Parse(typeof(ObservationsFilterMode), filterName),
                parser.ParameterExists("-responsible") ? parser.GetParameter("-responsible").ConvertToNullableInteger() : null);
            // Blocks until the form closes; exit code 0 follows.
            Application.Run(form);
            return 0;
        }

        /// <summary>
        /// Fills the disconnected store with a dozen observations and a controller with the
        /// responsibles, the filter names and the report types.
        /// </summary>
        public static ObservationSearchController CreateController()
        {
            // Clearing first keeps repeated calls from piling up observations. It also restarts
            // the target-date offset in AddObservation at zero, since that offset is derived from
            // the count.
            DisconnectedStore.Observations.Clear();
            // Seven of these observations have no one who closed them out, so they get no
            // close-out date and stay open. The other five are closed. Store order is the order
            // added here, so 4.4 comes last.
            AddObservation("4.1", "Hull", 1, "Hull plating dented at frame 42", null, 1, null);
            AddObservation("4.2", "Hull openings", 0, "Hatch cover seals worn", "Seals renewed", 2, 3);
            AddObservation("4.3", "Hull markings", 1, "Draft marks faded", null, 2, null);
            AddObservation("5.1", "Mooring", 1, "Mooring line chafed", "Line replaced", 3, 3);
            AddObservation("5.2", "Mooring winches", 0, "Brake lining not tested", null, 3, null);
            AddObservation("6.1", "Fire fighting", 1, "Fire hose missing in engine room", "Hose fitted", 1, 1);
            AddObservation("6.2", "Fire detection", 0, "Detector in hold 2 faulty", null, 2, null);
            AddObservation("7.1", "Life saving", 1, "Liferaft overdue for service", null, 1, null);
            AddObservation("7.2", "Lifeboats", 0, "Lifeboat hook not greased", "Greased", 2, 2);
            AddObservation("8.1", "Pollution prevention", 1, "Oil record book incomplete", null, 3, null);
            AddObservation("9.1", "Navigation", 0, "Chart corrections late", "Corrected", 1, 1);
            AddObservation("4.4", "Hull coating", 1, "Paint blistering near the hull waterline", null, 1, null);

            var controller = new ObservationSearchController();
            controller.SetResponsiblesDatasource(new Collection<Person>
            {
                new Person { PersonId = 1, PersonName = "Chief Officer" },
                new Person { PersonId = 2, PersonName = "Second Officer" },
                new Person { PersonId = 3, PersonName = "Superintendent" }
            });
            controller.SetObservationFilterDatasource(Enum.GetNames(typeof(ObservationsFilterMode)));
            // The second report type leaves HasArchive at its default.
            controller.SetReportTypeDatasource(new Collection<ReportType>
            {
                new ReportType { ReportTypeID = 1, ReportTypeDescription = "SIRE", HasArchive = true },
                new ReportType { ReportTypeID = 2, ReportTypeDescription = "PSC" }
            });
            return controller;
        }

        /// <summary>
        /// Observations closed out by someone were closed a week after their target date.
        /// </summary>
        private static void AddObservation(string number, string text, int deficiency, string inspectorComment, string ownerComment,
            int responsibleId, int? closedOutById)
        {
            // The offset is taken from the count before this Add. For example, the fifth
            // observation (count 4) gets a target date 40 days after the base date, and, if
            // closed, a close-out date 47 days after it.
            var targetDate = new DateTime(2026, 1, 1).AddDays(DisconnectedStore.Observations.Count * 10);
            DisconnectedStore.Observations.Add(new ObservationStorage
            {
                QuestionNumber = number,
                QuestionText = text,
                ReportingVisible = deficiency,
                Field1 = "A" + number,
                InspectorComment = inspectorComment,
                OwnerComment = ownerComment,
                TargetDate = targetDate,
                CloseOutDate = closedOutById == null ? (DateTime?)null : targetDate.AddDays(7),
                ResponsibleId = responsibleId,
                ClosedOutById = closedOutById
            });
        }

        /// <summary>
        /// A monospace font keeps the padded fields aligned from line to line. A null close-out
        /// date formats as an empty string, so open observations show nothing after "closed".
        /// </summary>
        private static Control ShowLine(ObservationViewModel observation)
        {
            return new TextBox
            {
                ReadOnly = true,
                Width = 900,
                Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9),
                Text = string.Format("{0,-26} deficiency {1,-3}  responsible {2,-15} closed out by {3,-15} target {4:yyyy-MM-dd}  closed {5:yyyy-MM-dd}",
                    observation.QuestionText, observation.IsDeficiencyText, observation.Responsible, observation.ClosedOutBy,
                    observation.TargetDate, observation.CloseOutDate)
            };
        }
    }
}
