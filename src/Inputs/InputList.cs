/*
 * Renders a select whose blank first option is followed by one option per item of Datas, each
 * showing the DisplayProperty value and carrying the item's Id. The select is bound two-way to
 * SelectedData. Its setter stores the chosen id, looks up the matching item into Data and raises
 * SelectedDataChanged, but only when the id changes.
 */
using Adviser.NetStd.Blazor.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Adviser.NetStd.Blazor.Components.Inputs
{
    public class InputList<TData> : ComponentBase where TData : AbstractViewModel
    {
        public TData Data { get; set; }

        [Parameter]
        public Expression<Func<TData, object>> DisplayProperty { get; set; }

        [Parameter]
        public List<TData> Datas { get; set; } = new List<TData>();

        [Parameter]
        public string CssClass { get; set; }

        [Parameter]
        public EventCallback<string> SelectedDataChanged { get; set; }

        string _value { get; set; }
        /// <summary>
        /// Get or Set the data id
        /// </summary>
        [Parameter]
        public string SelectedData {
            get => _value;
            set {
                // The setter also runs when the parent passes SelectedData, so the callback fires
                // for parent changes too, and its task is not awaited.
                if(_value != value)
                {
                    _value = value;
                    // Data ends up null for the blank option, for an id no item has, or when Datas
                    // is null.
                    Data = Datas?.FirstOrDefault(d => d.Id == value);

                    if (SelectedDataChanged.HasDelegate)
                        SelectedDataChanged.InvokeAsync(value);
                }
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
             __builder.OpenElement(0, "select");
            __builder.AddAttribute(1, "class", string.IsNullOrEmpty(CssClass) ? "form-control" : CssClass);
            __builder.AddAttribute(2, "value", BindConverter.FormatValue<string>(SelectedData, null));
            __builder.AddAttribute<ChangeEventArgs>(3, "onchange", EventCallbackFactoryBinderExtensions.CreateBinder<string>(EventCallback.Factory, this, __value => SelectedData = __value, SelectedData, null));
            __builder.SetUpdatesAttributeName("value");
            // The blank option comes first, so the select shows no item as chosen until an id
            // matching one is set.
            __builder.OpenElement(4, "option");
            __builder.AddAttribute(5, "value");
            __builder.CloseElement();
            // A null Datas leaves only the blank option.
            foreach (var data in Datas ?? new List<TData>())
            {
                // DisplayProperty is required once Datas has items; it is compiled again for each
                // item and invoked late-bound on it.
                var displayProp = DisplayProperty.Compile();
                __builder.OpenElement(6, "option");
                __builder.AddAttribute(7, "value", data.Id);
                __builder.AddContent(8, displayProp.DynamicInvoke(data));
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
    }
}
