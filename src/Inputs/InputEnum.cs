/*
 * Renders a select with one option per member of TEnum and binds it two-way to Value. A change in
 * the browser is parsed back into TEnum by the binder and passes through the Value setter, which
 * raises ValueChanged only when the member differs.
 */
using Adviser.NetStd.Library.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;

namespace Adviser.NetStd.Blazor.Components.Inputs
{
    public class InputEnum<TEnum> : ComponentBase where TEnum : Enum
    {
        TEnum _value { get; set; }

        [Parameter]
        public string CssClass { get; set; }

        [Parameter]
        public TEnum Value
        {
            get => _value;
            set
            {
                // Starting from the enum's default, assigning that same member raises nothing. The
                // callback also fires when the parent sets Value, and it is not awaited.
                if(_value.Equals(value) == false)
                {
                    _value = value;
                    if (ValueChanged.HasDelegate)
                        ValueChanged.InvokeAsync(value);
                }
            }
        }

        [Parameter]
        public EventCallback<TEnum> ValueChanged { get; set; }


        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "select");
            __builder.AddAttribute(1, "class", string.IsNullOrEmpty(CssClass) ? "form-control" : CssClass);
            __builder.AddAttribute(2, "value", BindConverter.FormatValue<TEnum>(Value, null));
            __builder.AddAttribute<ChangeEventArgs>(3, "onchange", EventCallbackFactoryBinderExtensions.CreateBinder<TEnum>(EventCallback.Factory, this, __value => Value = __value, Value, null));
            // Marks the onchange binder as the handler that updates value, so the renderer keeps
            // the browser's value in step with the component state.
            __builder.SetUpdatesAttributeName("value");
            foreach (var value in Enum.GetValues(typeof(TEnum)))
            {
                __builder.OpenElement(4, "option");
                // The option value is the member's name text, which is what the binder parses
                // back, while the visible label comes from EnumUtility.StringValueOf.
                __builder.AddAttribute(5, "value", value);
                __builder.AddContent(6, EnumUtility.StringValueOf((Enum)value));
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
    }
}
