using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Adviser.NetStd.Blazor.Models;

namespace Adviser.NetStd.Blazor.Components.DataTable
{
    /// <summary>
    /// Pager of the cascaded table: one link per page, the current one active. Nothing renders
    /// when the table's items have no pager.
    /// </summary>
    public class Paging<TModel> : ComponentBase where TModel : AbstractViewModel
    {
        /// <summary>
        /// Get or Set the paged table
        /// </summary>
        [CascadingParameter]
        public DataTable<TModel> DataTable { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            var pager = DataTable.Items.Pager;
            if (pager == null) return;

            __builder.OpenElement(0, "ul");
            __builder.AddAttribute(1, "class", "pagination");
            for (var i = 1; i <= pager.PageCount; i++)
            {
                var page = i;
                __builder.OpenElement(2, "li");
                __builder.AddAttribute(3, "class", page == pager.CurrentPage ? "page-item active" : "page-item");
                __builder.OpenElement(4, "button");
                __builder.AddAttribute(5, "class", "page-link");
                __builder.AddAttribute(6, "type", "button");
                __builder.AddAttribute<MouseEventArgs>(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DataTable.SendPaginate(page)));
                __builder.AddContent(8, page);
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
    }
}
