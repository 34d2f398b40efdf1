using System;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Adviser.NetStd.Blazor.Models;
using Adviser.NetStd.Library.Enum.BlazorComponents;
using Adviser.NetStd.Library.Extentions;

namespace Adviser.NetStd.Blazor.Components.DataTable
{
    /// <summary>
    /// Column of a DataTable, declared in its ChildContent. It adds itself to the cascaded table
    /// once and renders nothing: the table draws its header and cells.
    /// </summary>
    public class DataTableColumn<TModel> : ComponentBase where TModel : AbstractViewModel
    {
        /// <summary>
        /// Get or Set the table that holds the column
        /// </summary>
        [CascadingParameter]
        public DataTable<TModel> DataTable { get; set; }

        /// <summary>
        /// Get or Set the displayed property
        /// </summary>
        [Parameter]
        public Expression<Func<TModel, object>> Property { get; set; }

        /// <summary>
        /// Get or Set the header text. The property name shows when it is empty
        /// </summary>
        [Parameter]
        public string Title { get; set; }

        /// <summary>
        /// Get or Set the CSS class of the header
        /// </summary>
        [Parameter]
        public string CssClass { get; set; }

        /// <summary>
        /// Get or Set if the table is sorted on this column by default
        /// </summary>
        [Parameter]
        public bool IsDefaultSortColumn { get; set; }

        /// <summary>
        /// Get or Set the first sort direction of the column
        /// </summary>
        [Parameter]
        public SortDirection DefaultSortDirection { get; set; } = SortDirection.Descending;

        /// <summary>
        /// Get or Set the template of a cell, in place of the property's value
        /// </summary>
        [Parameter]
        public RenderFragment<TModel> CustomContent { get; set; }

        /// <summary>
        /// Get the identifier of the column
        /// </summary>
        public Guid Guid { get; } = Guid.NewGuid();

        /// <summary>
        /// Get or Set the item of the row being rendered
        /// </summary>
        public TModel Data { get; set; }

        protected override void OnInitialized()
        {
            DataTable.AddColumn(this);
        }

        /// <summary>
        /// The dotted path of the property ("Address.City"), sent to the web services
        /// </summary>
        public string GetColumnPropertyName() => Property.GetPropertyPath();

        /// <summary>
        /// The last segment of the property path ("City")
        /// </summary>
        public string GetColumnVisualPropertyName() => GetColumnPropertyName().Split('.').Last();
    }
}
