/*
 * Holds a list of items and hands them out in batches, each item at most once. SetDatasource wraps
 * every item in a DisplayItem with Loaded false and raises DatasourceChanged. GetItems returns the
 * next unloaded items in their original order and marks them loaded. Once all items are taken,
 * GetItems returns empty collections until SetDatasource is called again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace AdditionalControls
{
    public class VirtualDatasource
    {
        private Collection<DisplayItem> _realDatasource;

        public void SetDatasource(IEnumerable<object> source)
        {
            _realDatasource = new Collection<DisplayItem>();
            foreach (var item in source)
            {
                _realDatasource.Add(new DisplayItem{SourceItem = item});
            }

            OnDatasourceChanged();
        }

        public Collection<object> GetItems(int numberOfItems)
        {
            if (_realDatasource == null)
                return new Collection<object>();

            // The whole list is scanned on each call to find the items that are not yet loaded.
            var availableItems = _realDatasource.Where(find => !find.Loaded).ToArray();

            if(!availableItems.Any())
                return new Collection<object>();

            // With 5 items and batches of 2, successive calls return 2, 2 and 1 items, and every
            // call after that returns an empty collection.
            var itemsToConvert = availableItems.Take(numberOfItems).ToList();
            MarkAsLoaded(itemsToConvert);

            return new Collection<object>(itemsToConvert.Select(displayItem => displayItem.SourceItem).ToList());
        }

        private static void MarkAsLoaded(IList<DisplayItem> itemsToConvert)
        {
            foreach (var item in itemsToConvert)
            {
                item.Loaded = true;
            }
        }

        public event EventHandler DatasourceChanged;

        protected virtual void OnDatasourceChanged()
        {
            var handler = DatasourceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
