/*
 * Renders a time input bound to a TimeSpan, with Time and TimeDate keeping each other in step.
 * Time places its span on DateTime.MinValue. TimeDate is set by the browser binder in HH:mm:ss
 * invariant format and keeps only its time of day.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;

namespace Adviser.NetStd.Blazor.Components.Inputs
{
    public class InputTime : ComponentBase
    {
        [Parameter]
        public EventCallback<TimeSpan> TimeChanged { get; set; }

        [Parameter]
        public string CssClass { get; set; }

        private TimeSpan _time;

        [Parameter]
        public TimeSpan Time
        {
            get => _time;
            // For example, 25 hours lands on the second day at 01:00, so _time ends as 01:00. A
            // negative span falls below DateTime.MinValue and throws.
            set { if (_time.Equals(value) == false) { _time = value; TimeDate = new DateTime() + _time; } }
        }

        private DateTime _timeDate;
        public DateTime TimeDate
        {
            get => _timeDate;
            set
            {
                _timeDate = value;
                _time = _timeDate.TimeOfDay;
                // Every TimeDate assignment, including those from the Time setter, raises
                // TimeChanged without awaiting it and then requests a render.
                TimeChanged.InvokeAsync(_time);

                StateHasChanged();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "input");
            __builder.AddAttribute(1, "type", "time");
            __builder.AddAttribute(2, "class", string.IsNullOrEmpty(CssClass) ? "form-control" : CssClass);
            __builder.AddAttribute(3, "value", BindConverter.FormatValue(TimeDate, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            __builder.AddAttribute<ChangeEventArgs>(4, "onchange", EventCallbackFactoryBinderExtensions.CreateBinder(EventCallback.Factory, this, (DateTime __value) => TimeDate = __value, TimeDate, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            __builder.SetUpdatesAttributeName("value");
            __builder.CloseElement();
        }
    }
}
