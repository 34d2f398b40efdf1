using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Adviser.NetStd.Library.Core;
using Adviser.NetStd.Library.Utilities;
using Adviser.NetStd.Blazor.Models;
using Adviser.NetStd.Blazor.Extentions;
using System.Net.Http.Json;
using Adviser.NetStd.Library.Factory;
using Adviser.NetStd.Library.Extentions;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Specialized;
using Adviser.NetStd.Library.Enum.BlazorComponents;
using Adviser.NetStd.Library.Entity.DataTable;

namespace Adviser.NetStd.Blazor.Components.DataTable
{
    /// <summary>
    /// Table whose rows come from a POST to {host}/{Area}/{Controller}/{Action}. Columns register
    /// themselves through AddColumn. CascadingTypeParameter lets child components infer TModel from
    /// this table.
    /// </summary>
    [CascadingTypeParameter(nameof(TModel))]
    public class DataTable<TModel> : ComponentBase, IDisposable where TModel : AbstractViewModel
    {
        static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Get or Set Sort direction on the Datatable
        /// </summary>
        private SortDirection SortDirection { get; set; } = SortDirection.Descending;

        /// <summary>
        /// Get or Set Current sorted column
        /// </summary>
        private string SortColumn { get; set; }

        /// <summary>
        /// Get or Set the guid of the current sorted column
        /// </summary>
        private Guid? SortColumnGuid { get; set; }

        /// <summary>
        /// Get or Set the number of the last request sent, so that only its answer is shown
        /// </summary>
        private int RequestNumber { get; set; }

        /// <summary>
        /// Get or Set Columns of the Datatable
        /// </summary>
        protected IList<DataTableColumn<TModel>> Columns { get; set; } = new List<DataTableColumn<TModel>>();

        /// <summary>
        /// Get or Set Data to display
        /// </summary>
        [Parameter]
        public GenericViewModel<TModel> Items { get; set; } = new GenericViewModel<TModel>();

        /// <summary>
        /// Get or Set CSS class of the dattable
        /// </summary>
        [Parameter]
        public string CssClass { get; set; } = "";

        /// <summary>
        /// Get or Set Parameters to send to web services with pager parameters
        /// </summary>
        private ObservableCollection<KeyValuePair<string, string>> parameters;
        [Parameter] public ObservableCollection<KeyValuePair<string, string>> Parameters
        {
            get => parameters;
            set
            {
                // The subscription moves with the instance: the old collection is detached and the
                // new one attached. Assigning the same instance again changes nothing, so the
                // handler is never attached twice.
                if (parameters != null && parameters != value)
                    parameters.CollectionChanged -= Parameters_CollectionChanged;
                if (value != null && parameters != value)
                    value.CollectionChanged += Parameters_CollectionChanged;
                parameters = value;
            }

        }

        /// <summary>
        /// Raised when the Parameters parameter had changed.
        /// </summary>
        [Parameter]
        public EventCallback<ObservableCollection<KeyValuePair<string, string>>> ParametersChanged { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Get or Set the url of the web services. It's recomanded to let the configuration in config file and not in this property
        /// Use adviser config for WebServicesUrl key
        /// </summary>
        [Parameter]
        public string WebServicesUrl { get; set; }

        /// <summary>
        /// Get or Set Area path to ask data
        /// </summary>
        [Parameter]
        public string Area { get; set; } = "Api";

        /// <summary>
        /// Get or Set searched controller
        /// </summary>
        [Parameter]
        public string Controller { get; set; }

        /// <summary>
        /// Get or Set searched action in api
        /// </summary>
        [Parameter]
        public string Action { get; set; }

        /// <summary>
        /// Get or Set if the data table is automaticaly getting datas on view init
        /// </summary>
        [Parameter]
        public bool AutoLoad { get; set; } = true;

        /// <summary>
        /// Get or Set the number of items to display on datatable
        /// </summary>
        public int NumberMaxPerPage { get; set; } = 10;

        /// <summary>
        /// Get or Set the search box placeholder
        /// </summary>
        public string SearchBoxPlaceHolder { get; set; } = "Rechercher";

        /// <summary>
        /// Get or Set the search term
        /// </summary>
        public string SearchTerm { get; set; }

        /// <summary>
        /// Get or Set all items from webservice
        /// </summary>
        private IQueryable<TModel> AllItems { get; set; }

        /// <summary>
        /// The main method used to bind th data into components.
        /// </summary>
        /// <returns></returns>
        protected override async Task OnInitializedAsync()
        {
            // With AutoLoad off, the table starts empty and waits for ReloadDatas or SendPaginate.
            if (!AutoLoad)
            {
                Items = new GenericViewModel<TModel>();
                return;
            }

            // Slashes are stripped from each segment. Area "/Api/", Controller "Client" and Action
            // "List" give "{host}/Api/Client/List". Area, Controller and Action must be non-null.
            var url = $"{GetApiUrl()}/{Area.Replace("/", "")}/{Controller.Replace("/", "")}/{Action.Replace("/", "")}";

            // Columns add themselves while the table first renders, so the first request waits for
            // that render. It sends page 1 with the default sort, the page size and the parameters.
            await Task.Yield();
            var param = new SortTableParameter()
            {
                Page = 1,
                ColumnSort = SortColumn,
                ColumnDirection = SortDirection,
                Limit = NumberMaxPerPage,
                Parameters = Parameters
            };

            var request = ++RequestNumber;
            GenericViewModel<TModel> ret = await httpClient.SimplePost<SortTableParameter, GenericViewModel<TModel>>(url, param);
           
            if (request == RequestNumber)
                ReloadItems(ret);
        }

        /// <summary>
        /// Call by datatable components. This method add a column in a List (of columns).
        /// </summary>
        /// <param name="column"></param>
        public void AddColumn(DataTableColumn<TModel> column)
        {
            Columns.Add(column);

            // When several columns are marked as the default sort, the last one added wins.
            if (column.IsDefaultSortColumn)
            {
                SortColumnGuid = column.Guid;
                SortDirection = column.DefaultSortDirection;
                SortColumn = column.GetColumnVisualPropertyName();
            }

            // Re-render so the added column shows in the header and the rows.
            StateHasChanged();
        }

        /// <summary>
        /// Update datatable to display items
        /// </summary>
        /// <param name="items"></param>
        public void ReloadItems(GenericViewModel<TModel> items)
        {
            // Replaces the whole view model, pager included. SendPaginate reads the current page
            // back from it.
            Items = items;

            StateHasChanged();
        }

        /// <summary>
        /// Call when a column sort change
        /// </summary>
        /// <param name="th"></param>
        /// <returns></returns>
        public async Task ColumnSortChanged(DataTableTh<TModel> th)
        {
            // The header supplies the new direction; this method records it and reloads, keeping
            // the current page.
            SortDirection = th.SortDirection;
            SortColumn = th.Column.GetColumnPropertyName();

            await SendPaginate();
        }

        /// <summary>
        /// Call when number of elment on datatable is change
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public async Task NumberElementChange(ChangeEventArgs args)
        {
            // args.Value is the chosen option text, one of the sizes offered below.
            Int32.TryParse(args.Value.ToString(), out var value);
            NumberMaxPerPage = value;
            await SendPaginate(1);
        }

        /// <summary>
        /// Call when search datatable
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public async Task Search(ChangeEventArgs args)
        {
            // Bound to oninput, so every keystroke sends a request, back on page 1.
            SearchTerm = args.Value.ToString();
            await SendPaginate(1);
        }

        /// <summary>
        /// Get api host (from WebServicesUrl or from adviser.config)
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public string GetApiUrl()
        {
            // The WebServicesUrl parameter wins; the configuration key is read only when the
            // parameter is null or empty. When both are empty, this throws ArgumentException.
            var url = string.IsNullOrEmpty(WebServicesUrl) ? AdviserConfigurationFactory.GetAdviserConfig().AppSettings["WebServicesUrl"] : WebServicesUrl;
            if (string.IsNullOrEmpty(url)) throw new ArgumentException("WebServicesUrl can't be null ! Configuration on adviser config or Datatable..");

            return url;
        }

        /// <summary>
        /// Reload data by paginate
        /// </summary>
        /// <returns></returns>
        public async Task ReloadDatas()
        {
            await SendPaginate();
        }

        /// <summary>
        /// Send dloading Paginate datas to dats table. You can specify the page. If you don't, the current page will send.
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public async Task SendPaginate(int? page = null)
        {
            var url = $"{GetApiUrl()}/{Area.Replace("/", "")}/{Controller.Replace("/", "")}/{Action.Replace("/", "")}";
            var param = new SortTableParameter()
            {
                Page = page ?? Items.Pager?.CurrentPage ?? 1,
                ColumnSort = SortColumn,
                ColumnDirection = SortDirection,
                SearchTerm = SearchTerm,
                Limit = NumberMaxPerPage,
                Columns = Columns.Select(c => c.GetColumnPropertyName()).ToList(),
                Parameters = Parameters
            };
            var request = ++RequestNumber;
            GenericViewModel<TModel> ret = await httpClient.SimplePost<SortTableParameter, GenericViewModel<TModel>>(url, param);

            // An answer to an older request that comes after a newer one was sent is dropped.
            if (request == RequestNumber)
                ReloadItems(ret);
        }

        /// <summary>
        /// Any add, remove, replace, move or reset on Parameters triggers a reload from page 1. The event
        /// delegate returns void, so whoever raises the event does not wait for the reload.
        /// </summary>
        private async void Parameters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            await SendPaginate(1);
        }

        /// <summary>
        /// Detach from Parameters when the table leaves the page, so a collection that outlives it
        /// no longer reloads it.
        /// </summary>
        public void Dispose() => Parameters = null;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The table cascades itself so that nested components can reach it.
            __builder.OpenComponent<CascadingValue<DataTable<TModel>>>(0);
            __builder.AddAttribute(1, "Value", this);
            __builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(3, "div");
                content.AddAttribute(4, "class", "table-responsive mt-2");

                // Search box and page size selector
                content.OpenElement(5, "div");
                content.AddAttribute(6, "class", "row");
                content.OpenElement(7, "div");
                content.AddAttribute(8, "class", "form-group col-4");
                content.AddMarkupContent(9, "<label>Rechercher</label>\n                ");
                content.OpenElement(10, "div");
                content.AddAttribute(11, "class", "input-group pull-right");
                content.OpenElement(12, "input");
                content.AddAttribute(13, "type", "search");
                content.AddAttribute(14, "value", SearchTerm);
                content.AddAttribute(15, "class", "form-control search-box");
                content.AddAttribute(16, "ValueChanged", "Search");
                content.AddAttribute(17, "placeholder", SearchBoxPlaceHolder);
                content.AddAttribute<ChangeEventArgs>(18, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, Search));
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(19, "\n            ");
                content.OpenElement(20, "div");
                content.AddAttribute(21, "class", "form-group col-4");
                content.AddMarkupContent(22, "<label>Nbre d'éléments à afficher:</label>\n\n                ");
                content.OpenElement(23, "div");
                content.AddAttribute(24, "class", "input-group pull-right");
                content.OpenElement(25, "select");
                content.AddAttribute(26, "aria-controls", "store-table");
                content.AddAttribute(27, "class", "form-control");
                content.AddAttribute<ChangeEventArgs>(28, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, NumberElementChange));
                // Fixed page-size choices; the one equal to NumberMaxPerPage is marked selected. A
                // size outside this list leaves none marked, and the browser then shows the first
                // option.
                foreach (var number in new[] { 10, 20, 30, 40, 50 })
                {
                    if (NumberMaxPerPage == number)
                    {
                        content.OpenElement(29, "option");
                        content.AddAttribute(30, "value", number);
                        content.AddAttribute(31, "selected");
                        content.AddContent(32, number);
                        content.CloseElement();
                    }
                    else
                    {
                        content.OpenElement(33, "option");
                        content.AddAttribute(34, "value", number);
                        content.AddContent(35, number);
                        content.CloseElement();
                    }
                }
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(36, "\n        ");

                // Table
                content.OpenElement(37, "table");
                content.AddAttribute(38, "id", "kt_datatable");
                content.AddAttribute(39, "class", CssClass + " table table-bordered table-hover display nowrap  w-p100 dataTable");
                content.AddAttribute(40, "role", "grid");
                content.AddAttribute(41, "style", "margin-top:10px");
                content.OpenElement(42, "thead");
                content.OpenElement(43, "tr");
                content.AddAttribute(44, "role", "row");
                foreach (var column in Columns)
                {
                    content.OpenComponent<DataTableTh<TModel>>(45);
                    content.AddAttribute(46, "OnClickCallback", EventCallback.Factory.Create<DataTableTh<TModel>>(this, ColumnSortChanged));
                    content.AddAttribute(47, "CssClass", column.CssClass);
                    content.AddAttribute(48, "Column", column);
                    content.CloseComponent();
                }
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(49, "\n            ");
                content.OpenElement(50, "tbody");
                // Items.Datas must be non-null. Each row renders one cell per column, in Columns
                // order.
                foreach (var item in Items.Datas)
                {
                    content.OpenElement(51, "tr");
                    content.AddAttribute(52, "role", "row");
                    content.AddAttribute(53, "class", "odd");
                    foreach (var column in Columns)
                    {
                        // Each column's Data is overwritten for every row, so after rendering it
                        // holds the last row's item.
                        column.Data = item;
                        content.OpenComponent<DataTableCell<TModel>>(54);
                        content.AddAttribute(55, "Data", item);
                        content.AddAttribute(56, "Column", column);
                        content.AddAttribute(57, "CustomContent", column.CustomContent);
                        content.CloseComponent();
                    }
                    content.CloseElement();
                }
                content.CloseElement();
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(58, "\n    ");

                // Pager and child content
                content.OpenComponent<Paging<TModel>>(59);
                content.CloseComponent();
                content.AddMarkupContent(60, "\n    ");
                // Child content renders after the pager, still inside the cascading value.
                content.AddContent(61, ChildContent);
            }));
            __builder.CloseComponent();
        }
    }
}
