using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Adviser.NetStd.Blazor.Models;

namespace Adviser.NetStd.Blazor.Components.DataTable
{
    /// <summary>
    /// Cell of a row: the column's CustomContent on the row's item when it has one, else the value
    /// of the column's property.
    /// </summary>
    public class DataTableCell<TModel> : ComponentBase where TModel : AbstractViewModel
    {
        /// <summary>
        /// Get or Set the item of the row
        /// </summary>
        [Parameter]
        public TModel Data { get; set; }

        /// <summary>
        /// Get or Set the column of the cell
        /// </summary>
        [Parameter]
        public DataTableColumn<TModel> Column { get; set; }

        /// <summary>
        /// Get or Set the template of the cell
        /// </summary>
        [Parameter]
        public RenderFragment<TModel> CustomContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "td");
            if (CustomContent != null)
                __builder.AddContent(1, CustomContent(Data));
            else
                __builder.AddContent(2, Column.Property.Compile()(Data));
            __builder.CloseElement();
        }
    }
}
