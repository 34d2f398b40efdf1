/*
 * Renders a radio group with one radio per member of TEnum, each labelled by
 * EnumUtility.StringValueOf, and keeps the chosen member in Value. A click goes through
 * InputClicked into the Value setter. The setter stores the member and raises ValueChanged only
 * when it differs from the current one. All radios of one instance share a group name built once
 * for that instance, so the browser keeps just one of them checked.
 */
using Adviser.NetStd.Library.Enum.BlazorComponents;
using Adviser.NetStd.Library.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;

namespace Adviser.NetStd.Blazor.Components.Inputs
{
    public class CheckboxEnumList<TEnum> : ComponentBase where TEnum : Enum
    {

        TEnum _value { get; set; }

        /// <summary>
        /// Radio group name of this list, unique on the page
        /// </summary>
        readonly string groupName = typeof(TEnum).Name + "List" + Guid.NewGuid().ToString("N");

        [Parameter]
        public CheckboxDirection Direction { get; set; }

        [Parameter]
        public string CssClass { get; set; }

        [Parameter]
        public TEnum Value
        {
            get => _value;
            set
            {
                // The backing field starts at the enum's default, whose underlying value is zero,
                // so assigning that member first raises nothing. The setter also runs when the
                // parent passes Value, so ValueChanged fires then as well, and its task is not
                // awaited.
                if (_value.Equals(value) == false)
                {
                    _value = value;
                    if (ValueChanged.HasDelegate)
                        ValueChanged.InvokeAsync(value);
                }
            }
        }

        [Parameter]
        public EventCallback<TEnum> ValueChanged { get; set; }

        public void InputClicked(Enum value)
        {
            // The member arrives boxed as Enum; casting through object unboxes it back to TEnum,
            // which holds because every member passed here comes from Enum.GetValues of TEnum.
            Value = (TEnum)(object)value;
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "form-check " + (Direction == CheckboxDirection.Horizontal ? "form-check-inline" : ""));
            // A hidden, unlabelled radio in the same group, with an empty value, is rendered
            // before the members.
            __builder.AddAttribute(2, "style", "display:none");
            __builder.OpenElement(3, "input");
            __builder.AddAttribute(4, "class", "form-check-input");
            __builder.AddAttribute(5, "type", "radio");
            // Each list has its own group name, so two lists of the same enum on one page keep
            // their own checked radio.
            __builder.AddAttribute(6, "name", groupName);
            __builder.AddAttribute(7, "value");
            __builder.CloseElement();
            __builder.AddMarkupContent(8, "\n    <label class=\"form-check-label\" for></label>");
            __builder.CloseElement();
            // Members come in the order Enum.GetValues gives, which is by underlying value.
            foreach (Enum member in Enum.GetValues(typeof(TEnum)))
            {
                __builder.OpenElement(9, "div");
                __builder.AddAttribute(10, "class", "form-check " + (Direction == CheckboxDirection.Horizontal ? "form-check-inline" : ""));
                __builder.OpenElement(11, "input");
                __builder.AddAttribute(12, "class", "form-check-input");
                __builder.AddAttribute(13, "type", "radio");
                __builder.AddAttribute(14, "name", groupName);
                // id and for both take the group name and the member's text, which links each
                // label to its radio.
                __builder.AddAttribute(15, "id", groupName + member);
                __builder.AddAttribute(16, "value", member);
                // The checked state is recomputed from Value on each render, so when the parent
                // changes Value the matching radio follows.
                __builder.AddAttribute(17, "checked", member.Equals(Value));
                // The lambda captures this iteration's member, so each radio reports its own
                // member; clicking the one already chosen leaves Value equal and raises nothing.
                __builder.AddAttribute<MouseEventArgs>(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => InputClicked(member)));
                __builder.CloseElement();
                __builder.AddMarkupContent(19, "\n        ");
                __builder.OpenElement(20, "label");
                __builder.AddAttribute(21, "class", "form-check-label");
                __builder.AddAttribute(22, "for", groupName + member);
                __builder.AddContent(23, EnumUtility.StringValueOf(member));
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
    }
}
