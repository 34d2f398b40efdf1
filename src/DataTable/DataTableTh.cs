using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Adviser.NetStd.Blazor.Models;
using Adviser.NetStd.Library.Enum.BlazorComponents;

namespace Adviser.NetStd.Blazor.Components.DataTable
{
    /// <summary>
    /// Header of a column. A click flips its sort direction and hands the header to OnClickCallback.
    /// </summary>
    public class DataTableTh<TModel> : ComponentBase where TModel : AbstractViewModel
    {
        /// <summary>
        /// Get or Set the column of the header
        /// </summary>
        [Parameter]
        public DataTableColumn<TModel> Column { get; set; }

        /// <summary>
        /// Get or Set the CSS class of the th
        /// </summary>
        [Parameter]
        public string CssClass { get; set; }

        /// <summary>
        /// Raised with the header after a click
        /// </summary>
        [Parameter]
        public EventCallback<DataTableTh<TModel>> OnClickCallback { get; set; }

        /// <summary>
        /// Get or Set the sort direction of the column, starting at its DefaultSortDirection
        /// </summary>
        public SortDirection SortDirection { get; set; }

        protected override void OnInitialized()
        {
            SortDirection = Column.DefaultSortDirection;
        }

        /// <summary>
        /// Flip the sort direction and raise OnClickCallback
        /// </summary>
        public async Task Clicked()
        {
            SortDirection = SortDirection == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
            await OnClickCallback.InvokeAsync(this);
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "th");
            __builder.AddAttribute(1, "class", CssClass);
            __builder.AddAttribute<MouseEventArgs>(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clicked));
            __builder.AddContent(3, string.IsNullOrEmpty(Column.Title) ? Column.GetColumnVisualPropertyName() : Column.Title);
            __builder.CloseElement();
        }
    }
}
