/*
 * Renders one radio button per item of Datas, labelled by the DisplayProperty expression, and
 * tracks the selected item by its Id string. A click calls InputChanged, and its assignment to
 * SelectedData goes through the setter. The setter stores the id, looks up the matching item into
 * Data and raises SelectedDataChanged, but only when the id differs from the current one. Radios
 * of one instance share a group name made once for that instance.
 */
using Adviser.NetStd.Blazor.Models;
using Adviser.NetStd.Library.Enum.BlazorComponents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Adviser.NetStd.Blazor.Components.Inputs
{
    public class CheckboxList<TData> : ComponentBase where TData : AbstractViewModel
    {
        public TData Data { get; set; }

        [Parameter]
        public Expression<Func<TData, object>> DisplayProperty { get; set; }

        [Parameter]
        public CheckboxDirection Direction { get; set; }

        [Parameter]
        public string CssClass { get; set; }

        [Parameter]
        public List<TData> Datas { get; set; } = new List<TData>();

        [Parameter]
        public EventCallback<string> SelectedDataChanged { get; set; }

        string _value { get; set; }

        /// <summary>
        /// Radio group name of this list, unique on the page
        /// </summary>
        readonly string groupName = typeof(TData).Name + "List" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// Get or Set the data id
        /// </summary>
        [Parameter]
        public string SelectedData
        {
            get => _value;
            set
            {
                // Ids compare as strings by ordinal equality. The setter also runs when the parent
                // passes SelectedData, so the callback fires then too, without being awaited.
                if (_value != value)
                {
                    _value = value;
                    // Data becomes null when no item has that Id or Datas is null, for example an
                    // id kept from an earlier Datas list.
                    Data = Datas?.FirstOrDefault(d => d.Id == value);

                    if (SelectedDataChanged.HasDelegate)
                        SelectedDataChanged.InvokeAsync(value);
                }
            }
        }

        public void InputChanged(string dataId) => SelectedData = dataId;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // A null Datas renders no radios.
            foreach (var data in Datas ?? new List<TData>())
            {
                // DisplayProperty must be set whenever Datas has items; the expression is compiled
                // again for each item and invoked late-bound on it.
                var displayProp = DisplayProperty.Compile();

                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "form-check " + (Direction == CheckboxDirection.Horizontal ? "form-check-inline" : ""));
                __builder.OpenElement(2, "input");
                __builder.AddAttribute(3, "class", "form-check-input");
                __builder.AddAttribute(4, "type", "radio");
                // Each list has its own group name, so same-typed lists on one page keep their own
                // checked radio.
                __builder.AddAttribute(5, "name", groupName);
                __builder.AddAttribute(6, "id", groupName + data.Id);
                __builder.AddAttribute(7, "value", data.Id);
                // The checked state is derived from SelectedData on each render, so an id that
                // matches no item leaves every radio unchecked.
                __builder.AddAttribute(8, "checked", data.Id == SelectedData);
                __builder.AddAttribute<MouseEventArgs>(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => InputChanged(data.Id)));
                __builder.CloseElement();
                __builder.AddMarkupContent(10, "\n        ");
                __builder.OpenElement(11, "label");
                __builder.AddAttribute(12, "class", "form-check-label");
                __builder.AddAttribute(13, "for", groupName + data.Id);
                __builder.AddContent(14, displayProp.DynamicInvoke(data));
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
    }
}
