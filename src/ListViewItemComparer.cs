/*
 * Compares two ListViewItems by the text of one subitem column, and reverses the order unless
 * m_SortOrder is Ascending. The comparison is on text, so "10" sorts before "9".
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PesLib
{
    public class ListViewItemComparer : IComparer
    {
        private int col;
        public SortOrder m_SortOrder;

        /// <summary>
        /// m_SortOrder stays SortOrder.None here, which takes the reversed branch.
        /// </summary>
        public ListViewItemComparer()
        {
            col = 0;
        }

        public ListViewItemComparer(int column, SortOrder sortOrder)
        {
            col = column;
            m_SortOrder = sortOrder;
        }

        public int Compare(Object x, Object y)
        {
            if (m_SortOrder == SortOrder.Ascending)
                return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
            else
                return String.Compare(((ListViewItem)y).SubItems[col].Text, ((ListViewItem)x).SubItems[col].Text);
        }
    }
}
