/*
 * Renders each input component with bUnit, fires a change or click, and checks both the
 * component's own value and the value handed to its Changed callback. Colour and Item are the test
 * data: Colour gives one member a Description, and Item adds a Label to the Id that selections
 * use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Adviser.NetStd.Blazor.Components.Inputs;
using Adviser.NetStd.Blazor.Models;
using Adviser.NetStd.Library.Enum.BlazorComponents;
using Bunit;
using Xunit;

namespace Adviser.NetStd.Blazor.Tests
{
    public enum Colour
    {
        Red,
        /// <summary>
        /// The tests expect this text in place of the name Green, while the option and radio values
        /// keep the name.
        /// </summary>
        [Description("Vert clair")]
        Green,
        Blue
    }

    public class Item : AbstractViewModel
    {
        public string Label { get; set; }
    }

    /// <summary>
    /// The five inputs as a page binds them.
    /// </summary>
    public class InputsTests : BunitContext
    {
        static readonly List<Item> Items = new List<Item> { new Item { Id = "1", Label = "Un" }, new Item { Id = "2", Label = "Deux" } };

        [Fact]
        public void InputEnumListsTheMembersAndBindsTheChosenOne()
        {
            Colour bound = Colour.Red;
            // No Value is given, so the parameter starts at default(Colour), which is Red.
            var cut = Render<InputEnum<Colour>>(p => p.Add(x => x.ValueChanged, v => bound = v));

            Assert.Equal(new[] { "Red", "Vert clair", "Blue" }, cut.FindAll("option").Select(o => o.TextContent));
            Assert.Equal(new[] { "Red", "Green", "Blue" }, cut.FindAll("option").Select(o => o.GetAttribute("value")));

            // The option values are member names, so Change takes the name Green and the bound
            // value becomes Colour.Green.
            cut.Find("select").Change("Green");

            Assert.Equal(Colour.Green, cut.Instance.Value);
            Assert.Equal(Colour.Green, bound);
        }

        [Fact]
        public void InputListSelectsTheItemOfTheChosenId()
        {
            string bound = null;
            var cut = Render<InputList<Item>>(p => p.Add(x => x.Datas, Items).Add(x => x.DisplayProperty, x => x.Label).Add(x => x.SelectedDataChanged, v => bound = v));

            // A blank first option comes before the two items.
            Assert.Equal(new[] { "", "Un", "Deux" }, cut.FindAll("option").Select(o => o.TextContent));

            cut.Find("select").Change("2");
            Assert.Equal("2", cut.Instance.SelectedData);
            Assert.Equal("Deux", cut.Instance.Data.Label);
            Assert.Equal("2", bound);

            // An Id that matches no item leaves Data null.
            cut.Find("select").Change("9");
            Assert.Null(cut.Instance.Data);
        }

        [Fact]
        public void InputTimeShowsAndTakesTheTime()
        {
            TimeSpan bound = default;
            var cut = Render<InputTime>(p => p.Add(x => x.Time, new TimeSpan(9, 5, 0)).Add(x => x.TimeChanged, v => bound = v));

            // The value reads hours, minutes and seconds with two digits each.
            Assert.Equal("09:05:00", cut.Find("input[type=time]").GetAttribute("value"));

            // The time input takes the same hh:mm:ss text back.
            cut.Find("input").Change("10:30:15");

            Assert.Equal(new TimeSpan(10, 30, 15), cut.Instance.Time);
            Assert.Equal(new TimeSpan(10, 30, 15), bound);
        }

        [Fact]
        public void CheckboxListSelectsTheClickedItem()
        {
            string bound = null;
            var cut = Render<CheckboxList<Item>>(p => p.Add(x => x.Datas, Items).Add(x => x.DisplayProperty, x => x.Label).Add(x => x.SelectedData, "1")
                .Add(x => x.Direction, CheckboxDirection.Horizontal).Add(x => x.SelectedDataChanged, v => bound = v));
            Assert.Equal("1", cut.Find("input:checked").GetAttribute("value"));

            Assert.Equal(new[] { "Un", "Deux" }, cut.FindAll("label").Select(l => l.TextContent));
            // The Horizontal direction puts form-check-inline on every entry.
            Assert.All(cut.FindAll("div.form-check"), d => Assert.Contains("form-check-inline", d.ClassName));

            // Clicking the second radio selects the item by its Id, 2.
            cut.FindAll("input[type=radio]")[1].Click();

            Assert.Equal("2", cut.Instance.SelectedData);
            Assert.Equal("Deux", cut.Instance.Data.Label);
            Assert.Equal("2", bound);
            Assert.Equal("2", cut.Find("input:checked").GetAttribute("value"));
        }

        [Fact]
        public void CheckboxEnumListBindsTheClickedMember()
        {
            Colour bound = Colour.Red;
            // Value starts at Green, so its radio is checked before any click.
            var cut = Render<CheckboxEnumList<Colour>>(p => p.Add(x => x.Value, Colour.Green).Add(x => x.ValueChanged, v => bound = v));
            Assert.Equal("Green", cut.Find("input:checked").GetAttribute("value"));

            // The labels after the first are the members' texts, with the Description for Green.
            Assert.Equal(new[] { "Red", "Vert clair", "Blue" }, cut.FindAll("label").Skip(1).Select(l => l.TextContent));

            cut.Find("input[value=Blue]").Click();

            Assert.Equal(Colour.Blue, cut.Instance.Value);
            Assert.Equal(Colour.Blue, bound);
            Assert.Equal("Blue", cut.Find("input:checked").GetAttribute("value"));
        }
    }
}
