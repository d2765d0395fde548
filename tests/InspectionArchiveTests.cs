/*
 * Tests for InspectionArchiveController, run against a database that ArchiveExample fills with
 * reports and observations for one ship and template. The controller lists a group of inspections
 * and queues archive flags with SetIsArchived. Commit then writes those flags and asks the cache
 * to refresh once. The tests also cover retrying a failed archive, template ids beyond Int16,
 * which report types have an archive, and handing open observations to a close-out manager.
 */
using System.Data;
using System.Linq;
using Example;
using InspectionArchiveManagerLib.Controller;
using InspectionArchiveManagerLib.Model;
using Lorrerex.Library.Interfaces;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The stand-in, counting how often the cache is asked to refresh.
    /// </summary>
    public class CountingDatabase : InMemoryDatabase, ISpeedCache
    {
        /// <summary>
        /// Counts calls that arrive through ISpeedCache, so tests can check that refreshes wait for
        /// Commit.
        /// </summary>
        public int Refreshes { get; private set; }

        /// <summary>
        /// The method hides the base member with new, and the class lists ISpeedCache itself, so
        /// calls made through that interface reach this counter. Calls made through an
        /// InMemoryDatabase reference would reach the base method instead.
        /// </summary>
        public new bool DoDataEntryUpdate(bool background = true, bool synchronizationMode = false, bool updateReportingAllDeficiency = true)
        {
            Refreshes++;
            return true;
        }
    }

    public class InspectionArchiveTests
    {
        private readonly CountingDatabase _database = new CountingDatabase();
        private readonly InspectionArchiveController _controller;

        public InspectionArchiveTests()
        {
            ArchiveExample.FillViews(_database);
            // The same object is passed for both database arguments. The third argument is the
            // template id and the fifth is the inspection id;
            // ATemplateIdAboveTheInt16RangeIsReadAsItIs varies the first of these.
            _controller = new InspectionArchiveController(_database, _database, 3, 9123456, 102, "SIRE", 1);
        }

        private bool IsArchived(long reportId)
        {
            // The index [0] throws if no report row matches, so this only works for ids that are
            // present in vw_reports.
            return (bool)_database.Views.Tables["vw_reports"].Select("REPORT_ID = " + reportId)[0]["isArchived"];
        }

        [Fact]
        public void CommitArchivesTheQueuedInspectionsOfTheGroup()
        {
            var group = _controller.GetAllInspectionsByGroup().ToList();
            Assert.Equal(new long[] { 102, 103, 101 }, group.Select(inspection => inspection.InspectionId));
            Assert.Equal(new[] { 1, 0, 0 }, group.Select(inspection => inspection.OpenObservations));
            Assert.False(_controller.AreAllClosed());

            // SetIsArchived only queues the inspection: the flag and the refresh count stay
            // unchanged until Commit.
            foreach (var inspection in _controller.GetAllNotArchivedInspectionsByGroup())
                Assert.True(_controller.SetIsArchived(inspection));
            Assert.False(IsArchived(102));
            Assert.Equal(0, _database.Refreshes);

            // One commit writes every queued flag and triggers exactly one refresh. Afterwards no
            // inspection of the group is left unarchived.
            Assert.True(_controller.Commit());

            Assert.True(IsArchived(102));
            Assert.True(IsArchived(103));
            Assert.Equal(1, _database.Refreshes);
            Assert.Empty(_controller.GetAllNotArchivedInspectionsByGroup());
            Assert.True(_controller.AreAllClosed());
        }

        [Fact]
        public void AFailedArchiveCallStaysQueuedForTheNextCommit()
        {
            // Report 104 is not in vw_reports yet, so its archive call fails while 103 succeeds.
            // Commit then returns false.
            _controller.SetIsArchived(new Inspection { InspectionId = 104 });
            _controller.SetIsArchived(new Inspection { InspectionId = 103 });

            Assert.False(_controller.Commit());
            Assert.True(IsArchived(103));

            var reports = _database.Views.Tables["vw_reports"];
            reports.Rows.Add(104L, 1, "SIRE", 9123456L, "Nordic Star", 3, "SIRE VIQ 7");
            // 104 stayed queued, so adding its report row lets the second commit archive it.
            Assert.True(_controller.Commit());
            Assert.True(IsArchived(104));
        }

        [Fact]
        public void ATemplateIdAboveTheInt16RangeIsReadAsItIs()
        {
            // 40000 is above the Int16 maximum of 32767.
            _database.Views.Tables["vw_reports"].Rows.Add(105L, 1, "SIRE", 9123456L, "Nordic Star", 40000, "SIRE VIQ 8");
            var controller = new InspectionArchiveController(_database, _database, 40000, 9123456, 105, "SIRE", 1);

            Assert.Equal(40000, controller.GetAllInspectionsByGroup().Single().TemplateID);
        }

        [Fact]
        public void OnlyReportTypesWithAnArchiveHaveOne()
        {
            // Only report type 1 has an archive; type 2 and the unknown type 9 both give false.
            Assert.True(_controller.InspectionReportTypeHasArchive(1));
            Assert.False(_controller.InspectionReportTypeHasArchive(2));
            Assert.False(_controller.InspectionReportTypeHasArchive(9));
        }

        [Fact]
        public void OpenObservationsGoToTheCloseOutManagerOnlyWhenThereAreAny()
        {
            var closeOutManager = new ArchiveExample.CloseOutManager(_database);
            var openFollowUp = _database.Views.Tables["vw_all_observations"].Rows[0];

            // With zero open observations the call returns true and leaves the close-out date
            // untouched.
            Assert.True(_controller.ManageOpenObservations(new Inspection { InspectionId = 102, OpenObservations = 0 }, closeOutManager));
            Assert.Equal(System.DBNull.Value, openFollowUp["Close_out_date"]);

            var inspection = _controller.GetAllNotArchivedInspectionsByGroup().First();
            // With open observations, the follow-up gets a close-out date and the inspection's
            // open count drops to 0.
            Assert.True(_controller.ManageOpenObservations(inspection, closeOutManager));
            Assert.NotEqual(System.DBNull.Value, openFollowUp["Close_out_date"]);
            Assert.Equal(0, _controller.GetAllNotArchivedInspectionsByGroup().First().OpenObservations);
        }
    }
}
