/*
 * A flow layout panel that builds its child controls lazily from a VirtualDatasource. Datasource
 * must be called first to supply the source and a function that converts each item into a control.
 * When the source changes, the panel scrolls to the top, removes its controls and adds the first
 * batch. Later scrolling or wheel movement near the bottom appends the next batch.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace AdditionalControls
{
    public class VirtualFlowPanel : FlowLayoutPanel
    {
        private Func<object, Control> _functionToConvertBoundedItemToViewItem;
        private VirtualDatasource _virtualDatasource;

        public VirtualFlowPanel()
        {
            Scroll += OnScroll;
            MouseWheel += OnMouseWheel;
        }

        private void OnMouseWheel(object sender, MouseEventArgs mouseEventArgs)
        {
            // The wheel handler does not check direction. With a scroll maximum of 5000, any wheel
            // movement at a scroll value of 2934 or more loads another batch.
            if (VerticalScroll.Value + 1066 + 1000 >= VerticalScroll.Maximum)
                DisplayItemsOnList(false);
        }

        private void OnScroll(object sender, ScrollEventArgs scrollEventArgs)
        {
            // Only downward vertical scrolls count here, and the test uses the position being
            // scrolled to rather than the current one.
            if (scrollEventArgs.ScrollOrientation == ScrollOrientation.VerticalScroll &&
                scrollEventArgs.NewValue > scrollEventArgs.OldValue &&
                scrollEventArgs.NewValue + 1066 + 1000 >= VerticalScroll.Maximum)
                DisplayItemsOnList(false);
        }


        public void Datasource(VirtualDatasource virtualDatasource, Func<object, Control> functionToConvertBoundedItemToViewItem)
        {
            _functionToConvertBoundedItemToViewItem = functionToConvertBoundedItemToViewItem;
            _virtualDatasource = virtualDatasource;
            _virtualDatasource.DatasourceChanged += _virtualDatasource_DatasourceChanged;
        }

        private void _virtualDatasource_DatasourceChanged(object sender, EventArgs e)
        {
            // Scrolling back to the top first means the new controls are shown from their start
            // after the old ones are cleared.
            VerticalScroll.Value = 0;
            DisplayItemsOnList(true);
        }

        private void DisplayItemsOnList(bool clearExistingItems = false)
        {
            if (_virtualDatasource == null)
                return;

            // Two items per call; with nothing left only a reload for a new source goes on, to
            // clear the old controls.
            var availableItems = _virtualDatasource.GetItems(2);
            if (!availableItems.Any() && !clearExistingItems)
                return;

            // Layout is suspended so that clearing and adding controls cause a single relayout.
            SuspendLayout();

            if(clearExistingItems)
                Controls.Clear();

            // The converter runs once per returned item, building a new control each time.
            Controls.AddRange(availableItems.Select(item => _functionToConvertBoundedItemToViewItem.Invoke(item)).ToArray());

            ResumeLayout();
        }
    }
}
