using System.Collections.Generic;
using Adviser.NetStd.Library.Enum.BlazorComponents;

namespace Adviser.NetStd.Library.Entity.DataTable
{
    /// <summary>
    /// What a data table asks of the web services: the page, its size, the sort, the search and
    /// the filter parameters.
    /// </summary>
    public class SortTableParameter
    {
        /// <summary>
        /// Get or Set the asked page, from 1
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// Get or Set the number of items of a page
        /// </summary>
        public int Limit { get; set; }

        /// <summary>
        /// Get or Set the property path of the sorted column
        /// </summary>
        public string ColumnSort { get; set; }

        /// <summary>
        /// Get or Set the sort direction
        /// </summary>
        public SortDirection ColumnDirection { get; set; }

        /// <summary>
        /// Get or Set the searched term
        /// </summary>
        public string SearchTerm { get; set; }

        /// <summary>
        /// Get or Set the property paths of the columns, where the term is searched
        /// </summary>
        public List<string> Columns { get; set; }

        /// <summary>
        /// Get or Set the filter pairs: property name and value
        /// </summary>
        public IList<KeyValuePair<string, string>> Parameters { get; set; }
    }
}
