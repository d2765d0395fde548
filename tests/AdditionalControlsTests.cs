/*
 * Tests run a search through the controller from ObservationsExample and check the view models it
 * places in its VirtualDatasource, then drive VirtualDatasource paging and VirtualFlowPanel's
 * incremental loading directly. The Search helper calls CreateController for every search, so one
 * search's paging position cannot leak into the next. The panel tests reach protected scroll
 * handlers through a small subclass instead of a real window, and read the shown items back as the
 * Text of each child control in order.
 */
using System.Linq;
using System.Windows.Forms;
using AdditionalControls;
using DraleRix_3D_Core.DisconnectedSystem.Model;
using Example;
using Xunit;

namespace Tests
{
    public class AdditionalControlsTests
    {
        private static ObservationViewModel[] Search(string text, ObservationsFilterMode filter, int? responsibleId)
        {
            var controller = ObservationsExample.CreateController();
            controller.ExecuteSearch(text, filter, responsibleId);
            // One page of 100 takes every match in a single call; the largest result here is 12
            // observations.
            return controller.VirtualDatasource.GetItems(100).Cast<ObservationViewModel>().ToArray();
        }

        [Fact]
        public void ExecuteSearchFillsTheVirtualDatasourceWithViewModelsOfTheMatches()
        {
            // Upper-case "HULL" finds "Hull", so the text match ignores case; the Open filter and
            // responsible id 1 narrow the hits to 4.1 and 4.4.
            var found = Search("HULL", ObservationsFilterMode.Open, 1);

            Assert.Equal(new[] { "4.1", "4.4" }, found.Select(observation => observation.QuestionNumber));
            var hull = found[0];
            Assert.Equal("4.1 - Hull", hull.QuestionText);
            Assert.Equal("YES", hull.IsDeficiencyText);
            Assert.Equal("A4.1", hull.ActionCodes);
            Assert.Equal("Hull plating dented at frame 42", hull.InspectorComment);
            Assert.Equal("Chief Officer", hull.Responsible);
            // An open observation carries no close-out person or date.
            Assert.Null(hull.ClosedOutBy);
            Assert.Null(hull.CloseOutDate);
            Assert.Equal(new System.DateTime(2026, 1, 1), hull.TargetDate);

            // A null search text applies no text condition, leaving only the Closed filter and
            // responsible id 2.
            var closed = Search(null, ObservationsFilterMode.Closed, 2);
            Assert.Equal(new[] { "4.2", "7.2" }, closed.Select(observation => observation.QuestionNumber));
            Assert.Equal("NO", closed[0].IsDeficiencyText);
            Assert.Equal("Seals renewed", closed[0].OwnerComment);
            Assert.Equal("Second Officer", closed[0].Responsible);
            Assert.Equal("Superintendent", closed[0].ClosedOutBy);
            Assert.Equal(new System.DateTime(2026, 1, 18), closed[0].CloseOutDate);
        }

        [Fact]
        public void TheSearchTextIsLookedForInNumberTextAndBothComments()
        {
            // A lone space returns all 12 observations.
            Assert.Equal(12, Search(" ", ObservationsFilterMode.All, null).Length);
            // The dot matches literally, so "7." picks only question numbers 7.1 and 7.2.
            Assert.Equal(new[] { "7.1", "7.2" }, Search("7.", ObservationsFilterMode.All, null).Select(observation => observation.QuestionNumber));
            Assert.Equal(new[] { "5.1", "5.2" }, Search("mooring", ObservationsFilterMode.All, null).Select(observation => observation.QuestionNumber));
            Assert.Equal(new[] { "6.2" }, Search("DETECTOR", ObservationsFilterMode.All, null).Select(observation => observation.QuestionNumber));
            // "renewed" occurs only in the owner comment of 4.2 ("Seals renewed"), which shows
            // owner comments are searched.
            Assert.Equal(new[] { "4.2" }, Search("renewed", ObservationsFilterMode.All, null).Select(observation => observation.QuestionNumber));
            // 4.2 is closed, so the Open filter drops it.
            Assert.Empty(Search("renewed", ObservationsFilterMode.Open, null));
            // 4.2 belongs to responsible id 2, so id 3 drops it.
            Assert.Empty(Search("renewed", ObservationsFilterMode.All, 3));
        }

        [Fact]
        public void VirtualDatasourceHandsOutPagesInOrderAndStartsOverOnANewSource()
        {
            var source = new VirtualDatasource();
            var changes = 0;
            source.DatasourceChanged += (sender, e) => changes++;
            // Before any source is set, a page is empty.
            Assert.Empty(source.GetItems(2));

            // Each SetDatasource raises DatasourceChanged once.
            source.SetDatasource(new object[] { 1, 2, 3, 4, 5 });
            Assert.Equal(1, changes);
            // Pages advance a cursor: 5 items in pages of 2 give 2, 2, then a short page of 1,
            // then nothing.
            Assert.Equal(new object[] { 1, 2 }, source.GetItems(2));
            Assert.Equal(new object[] { 3, 4 }, source.GetItems(2));
            Assert.Equal(new object[] { 5 }, source.GetItems(2));
            Assert.Empty(source.GetItems(2));

            // A new source resets the cursor, and a page larger than the source returns all of it.
            source.SetDatasource(new object[] { "a", "b" });
            Assert.Equal(2, changes);
            Assert.Equal(new object[] { "a", "b" }, source.GetItems(3));
        }

        private class ScrolledPanel : VirtualFlowPanel
        {
            /// <summary>
            /// A delta of -120 is one wheel notch downward.
            /// </summary>
            public void Wheel()
            {
                OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            }

            public void ScrollVertically(int oldValue, int newValue)
            {
                // A thumb move on the vertical bar from oldValue to newValue; a smaller newValue
                // means scrolling up.
                OnScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, oldValue, newValue, ScrollOrientation.VerticalScroll));
            }
        }

        private static string[] Shown(Control panel)
        {
            return panel.Controls.Cast<Control>().Select(control => control.Text).ToArray();
        }

        [Fact]
        public void VirtualFlowPanelShowsTwoItemsAndLoadsMoreNearTheEnd()
        {
            using (var panel = new ScrolledPanel())
            {
                var source = new VirtualDatasource();
                panel.Datasource(source, item => new Label { Text = (string)item });

                source.SetDatasource(new object[] { "a", "b", "c", "d", "e", "f", "g" });
                // Only the first page of two items is shown after the source is set.
                Assert.Equal(new[] { "a", "b" }, Shown(panel));
                panel.Wheel();
                // Scrolling down loads the next two items beside the ones already shown.
                Assert.Equal(new[] { "a", "b", "c", "d" }, Shown(panel));
                panel.ScrollVertically(10, 5);
                // Scrolling up (10 to 5) loads nothing.
                Assert.Equal(4, panel.Controls.Count);
                panel.ScrollVertically(5, 10);
                // Scrolling down again adds e and f; g stays unloaded until a further scroll.
                Assert.Equal(new[] { "a", "b", "c", "d", "e", "f" }, Shown(panel));

                source.SetDatasource(new object[] { "x", "y", "z" });
                // A new source replaces all shown items and starts again with its first two.
                Assert.Equal(new[] { "x", "y" }, Shown(panel));

                source.SetDatasource(new object[0]);
                // An empty source leaves the panel with no child controls.
                Assert.Empty(panel.Controls);
            }
        }
    }
}
