/*
 * Drives a search-results form by binding a list of item results to its grid and showing the total
 * count in a label. The grid is bound through BindingCollection, which supports sorting. When a
 * sort is applied, it reorders the backing list in place using ObjectPropertyCompare and then
 * raises a Reset so bound controls redraw. goToEvent reads four integer cells from the first
 * selected row and passes them, along with null, to the form's search object through updateResult.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using MelvoBex.Root;
using DataStructure;
using MelvoBex.Dialog._5;

namespace MelvoBex.Dialog_F._5
    {
    public class SearchResult_F
        {
        private SearchResult main;
        private List<MapInfo> mapList;

        public SearchResult_F(SearchResult result)
            {
            main = result;
            mapList = TempVar.Pdata.Story_tree.List;
            initGridView();
            }

        public void initGridView()
            {
            // With auto generation off, only the grid's predefined columns are shown. goToEvent
            // finds cells by the names colMapIndex, colMapId, colIndex and colItemIndex, so those
            // columns must exist.
            main.dataGridView1.AutoGenerateColumns = false;
            }

        public void BindDataGrid(List<Search_F.ItemResult> results)
            {
            // A BindingList built from an IList wraps that list rather than copying it, so sorting
            // the grid also reorders the caller's results list.
            main.dataGridView1.DataSource = new BindingCollection<Search_F.ItemResult>(results);
            main.lblResult.Text = "查找结果总数：" + results.Count;
            }
        public void goToEvent()
            {
            // Without a selected row there is nothing to navigate to, so the method returns
            // quietly.
            if (main.dataGridView1.SelectedRows == null || main.dataGridView1.SelectedRows.Count == 0)
                return;
            // The casts require each cell to hold a boxed int. Only the first selected row is
            // read, even when several rows are selected.
            int selectMapInd = (int)main.dataGridView1.SelectedRows[0].Cells["colMapIndex"].Value;
            int selectMapId = (int)main.dataGridView1.SelectedRows[0].Cells["colMapId"].Value;
            int selectEventSubMapId = (int)main.dataGridView1.SelectedRows[0].Cells["colIndex"].Value;
            int selectEventInd = (int)main.dataGridView1.SelectedRows[0].Cells["colItemIndex"].Value;

            main.search.updateResult(selectMapInd, selectMapId, selectEventSubMapId, selectEventInd, null);
            }
        /// <summary>
        /// Returns the event at eventIndex, or null when the index is out of range. For example,
        /// with three events, index 2 gives the third event, while 3 or -1 gives null.
        /// </summary>
        public EventCommand getEvent(MapInfo mapInfo, int eventIndex)
            {
            for (int i = 0; i < mapInfo.List.Count; i++)
                {
                if (eventIndex == i)
                    {
                    return mapInfo.List[i];
                    }
                }
            return null;
            }
        private class ObjectPropertyCompare<T> : IComparer<T>
            {
            #region ObjectPropertyCompare<T> members

            private PropertyDescriptor property;
            private ListSortDirection direction;

            public ObjectPropertyCompare(PropertyDescriptor property, ListSortDirection direction)
                {
                this.property = property;
                this.direction = direction;
                }
            /// <summary>
            /// Each property is looked up by name on the runtime type of x and y, so items only
            /// need a property with that name.
            /// </summary>
            public int Compare(T x, T y)
                {
                object xValue = x.GetType().GetProperty(property.Name).GetValue(x, null);
                object yValue = y.GetType().GetProperty(property.Name).GetValue(y, null);

                int retValue;
                // Values are compared through IComparable first. Otherwise equal values give 0,
                // and any remaining values are ordered by their string forms.
                if (xValue is IComparable)
                    retValue = ((IComparable)xValue).CompareTo(yValue);
                else if (xValue.Equals(yValue))
                    retValue = 0;
                else retValue = xValue.ToString().CompareTo(yValue.ToString());

                // Descending order negates the result, so a result of 1 becomes -1.
                if (direction == ListSortDirection.Ascending)
                    return retValue;
                else
                    return retValue * -1;
                }
            #endregion
            }
        public class BindingCollection<T> : BindingList<T>
            {
            #region IBindingList - override the BindingList

            private bool isSorted;
            private PropertyDescriptor sortProperty;
            private ListSortDirection sortDirection;
            public BindingCollection()
                : base() { }

            public BindingCollection(IList<T> list)
                : base(list) { }

            protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
                {
                // Items is a List<T> only when the wrapped list is one. Otherwise nothing is
                // sorted and isSorted stays false, yet the property and direction are still stored
                // and a Reset is still raised.
                List<T> itemsList = this.Items as List<T>;

                if (itemsList != null)
                    {
                    ObjectPropertyCompare<T> pc = new ObjectPropertyCompare<T>(property, direction);
                    itemsList.Sort(pc);
                    isSorted = true;
                    }
                else
                    isSorted = false;
                sortProperty = property;
                sortDirection = direction;

                // Let all the bound control refresh and display the sorted items.
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
                }

            protected override bool IsSortedCore
                {
                get { return isSorted; }
                }

            protected override bool SupportsSortingCore
                {
                get { return true; }
                }

            protected override ListSortDirection SortDirectionCore
                {
                get { return sortDirection; }
                }

            protected override PropertyDescriptor SortPropertyCore
                {
                get { return sortProperty; }
                }

            protected override void RemoveSortCore()
                {
                // Only the flag is cleared, so the items keep whatever order the last sort gave
                // them.
                isSorted = false;

                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
                }
            #endregion
            }
        }
    }
