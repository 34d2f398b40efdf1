namespace Adviser.NetStd.Blazor.Models
{
    /// <summary>
    /// Position of a page among the pages of a list.
    /// </summary>
    public class Pager
    {
        /// <summary>
        /// Get or Set the current page, from 1
        /// </summary>
        public int CurrentPage { get; set; }

        /// <summary>
        /// Get or Set the number of pages
        /// </summary>
        public int PageCount { get; set; }
    }
}
