using System.Collections.Generic;

namespace Adviser.NetStd.Blazor.Models
{
    /// <summary>
    /// One page of items as the web services answer it, with its pager.
    /// </summary>
    public class GenericViewModel<TModel>
    {
        /// <summary>
        /// Get or Set the items of the page
        /// </summary>
        public List<TModel> Datas { get; set; } = new List<TModel>();

        /// <summary>
        /// Get or Set the pager, null when the answer has none
        /// </summary>
        public Pager Pager { get; set; }
    }
}
