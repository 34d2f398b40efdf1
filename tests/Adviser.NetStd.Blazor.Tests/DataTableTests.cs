/*
 * Renders DataTable<Client> with bUnit as a page declares it, against the client web service of
 * the shared ClientWebServiceHost fixture, and drives its headers, search box, page-size select,
 * pager and filter parameters. Loads are asynchronous, so each test waits for the first ten rows
 * and checks later states with WaitForAssertion. Client i lives in Lyon, Marseille, Lille, Nantes
 * or Paris as i modulo 5 is 1, 2, 3, 4 or 0.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Adviser.NetStd.Blazor.Components.DataTable;
using Adviser.NetStd.Blazor.Stubs;
using Bunit;
using Xunit;

namespace Adviser.NetStd.Blazor.Tests
{
    /// <summary>
    /// The DataTable as a page declares it, against the stand-in web service.
    /// </summary>
    public class DataTableTests : BunitContext, IClassFixture<ClientWebServiceHost>
    {
        readonly ClientWebServiceHost host;

        public DataTableTests(ClientWebServiceHost host)
        {
            this.host = host;
            DefaultWaitTimeout = TimeSpan.FromSeconds(10);
        }

        /// <summary>
        /// Declares a Name column titled Nom with class col-name, then an untitled City column, and
        /// more adds parameters or columns after them. Only a null url falls back to the fixture's
        /// address, so an empty string is passed on as is.
        /// </summary>
        IRenderedComponent<DataTable<Client>> RenderTable(Action<ComponentParameterCollectionBuilder<DataTable<Client>>> more = null, string url = null, string action = "List")
        {
            return Render<DataTable<Client>>(p =>
            {
                p.Add(t => t.Controller, "Client").Add(t => t.Action, action).Add(t => t.WebServicesUrl, url ?? host.Url)
                 .AddChildContent<DataTableColumn<Client>>(c => c.Add(x => x.Property, x => x.Name).Add(x => x.Title, "Nom").Add(x => x.CssClass, "col-name"))
                 .AddChildContent<DataTableColumn<Client>>(c => c.Add(x => x.Property, x => x.City));
                more?.Invoke(p);
            });
        }

        /// <summary>
        /// Text of the td at index column in each body row, in row order.
        /// </summary>
        static string[] Cells(IRenderedComponent<DataTable<Client>> cut, int column) =>
            cut.FindAll("tbody tr").Select(r => r.QuerySelectorAll("td")[column].TextContent).ToArray();

        [Fact]
        public void FirstLoadShowsTenRowsHeadersAndPager()
        {
            var cut = RenderTable();

            cut.WaitForAssertion(() => Assert.Equal(10, cut.FindAll("tbody tr").Count));
            Assert.All(cut.FindAll("tbody tr"), r => Assert.Equal(2, r.QuerySelectorAll("td").Length));
            Assert.Equal(new[] { "Nom", "City" }, cut.FindAll("th").Select(th => th.TextContent));
            Assert.Equal("col-name", cut.Find("th").ClassName);
            // 25 clients at 10 a page give (25 + 9) / 10 = 3 pages.
            Assert.Equal(new[] { "1", "2", "3" }, cut.FindAll(".pagination li").Select(li => li.TextContent));
            Assert.Equal("1", cut.Find(".pagination li.active").TextContent);
        }

        [Fact]
        public async Task ClickingAHeaderSortsThenReverses()
        {
            var cut = RenderTable();
            cut.WaitForAssertion(() => Assert.Equal(10, cut.FindAll("tbody tr").Count));

            // The City header starts at its Descending default, so the first click flips it to
            // Ascending, and ordinal order puts the five Lille clients first.
            await cut.InvokeAsync(() => cut.FindAll("th")[1].Click());
            cut.WaitForAssertion(() => Assert.All(Cells(cut, 1).Take(5), city => Assert.Equal("Lille", city)));

            await cut.InvokeAsync(() => cut.FindAll("th")[1].Click());
            // The second click flips back to Descending, so Paris comes first.
            cut.WaitForAssertion(() => Assert.All(Cells(cut, 1).Take(5), city => Assert.Equal("Paris", city)));
        }

        [Fact]
        public async Task TypingInTheSearchBoxKeepsMatchingRows()
        {
            var cut = RenderTable();
            cut.WaitForAssertion(() => Assert.Equal(10, cut.FindAll("tbody tr").Count));

            // The term is matched without case: Client 20 to Client 25 contain client 2, and
            // Client 02 does not.
            await cut.InvokeAsync(() => cut.Find("input[type=search]").Input("client 2"));

            cut.WaitForAssertion(() => Assert.Equal(new[] { "Client 20", "Client 21", "Client 22", "Client 23", "Client 24", "Client 25" }, Cells(cut, 0)));
        }

        [Fact]
        public async Task ChoosingAPageSizeReloadsThatManyRows()
        {
            var cut = RenderTable();
            cut.WaitForAssertion(() => Assert.Equal(10, cut.FindAll("tbody tr").Count));

            await cut.InvokeAsync(() => cut.Find("select").Change("20"));

            cut.WaitForAssertion(() => Assert.Equal(20, cut.FindAll("tbody tr").Count));
            Assert.Equal("20", cut.Find("option[selected]").TextContent);
        }

        [Fact]
        public async Task ClickingPageTwoLoadsTheNextRows()
        {
            var cut = RenderTable();
            cut.WaitForAssertion(() => Assert.Equal(10, cut.FindAll("tbody tr").Count));

            // Page 2 skips 10 rows and takes 10, giving Client 11 to Client 20.
            await cut.InvokeAsync(() => cut.FindAll(".pagination button")[1].Click());

            cut.WaitForAssertion(() => Assert.Equal("Client 11", Cells(cut, 0).First()));
            Assert.Equal("Client 20", Cells(cut, 0).Last());
            Assert.Equal("2", cut.Find(".pagination li.active").TextContent);
        }

        [Fact]
        public async Task ParametersFilterTheRowsAndAutoLoadOffWaitsForReload()
        {
            var parameters = new ObservableCollection<KeyValuePair<string, string>> { new KeyValuePair<string, string>("City", "Lyon") };
            var cut = RenderTable(p => p.Add(t => t.Parameters, parameters)
                .AddChildContent<DataTableColumn<Client>>(c => c.Add(x => x.Property, x => x.Name).Add(x => x.IsDefaultSortColumn, true)));
            // Lyon holds clients 1, 6, 11, 16 and 21, and the added Name column is the default
            // sort in its Descending direction, so ordinal order runs from Client 21 down.
            cut.WaitForAssertion(() => Assert.Equal(new[] { "Client 21", "Client 16", "Client 11", "Client 06", "Client 01" }, Cells(cut, 0)));
            // The test expects each change of the collection to reload the table.
            await cut.InvokeAsync(() => parameters.Clear());
            cut.WaitForAssertion(() => Assert.Equal(10, cut.FindAll("tbody tr").Count));

            await cut.InvokeAsync(() => parameters.Add(new KeyValuePair<string, string>("City", "Paris")));
            cut.WaitForAssertion(() => Assert.Equal(new[] { "Paris", "Paris", "Paris", "Paris", "Paris" }, Cells(cut, 1)));

            // With AutoLoad off nothing loads, and Paging draws nothing while the items have no
            // pager.
            var waiting = RenderTable(p => p.Add(t => t.AutoLoad, false));
            Assert.Empty(waiting.FindAll("tbody tr"));
            Assert.Empty(waiting.FindAll(".pagination"));
            await waiting.InvokeAsync(() => waiting.Instance.ReloadDatas());
            waiting.WaitForAssertion(() => Assert.Equal(10, waiting.FindAll("tbody tr").Count));
        }

        [Fact]
        public async Task WebServiceAddressComesFromAdviserConfigElseFails()
        {
            var config = Path.Combine(AppContext.BaseDirectory, "adviser.config");
            // The test expects an empty WebServicesUrl to be replaced by the WebServicesUrl
            // setting that AdviserConfigurationFactory reads from this file.
            File.WriteAllText(config, $"<configuration><appSettings><add key=\"WebServicesUrl\" value=\"{host.Url}\"/></appSettings></configuration>");
            try
            {
                var cut = RenderTable(url: "");
                cut.WaitForAssertion(() => Assert.Equal(10, cut.FindAll("tbody tr").Count));
            }
            finally
            {
                // Deleted in finally, so the file never outlives this check.
                File.Delete(config);
            }

            Assert.Throws<ArgumentException>(() => RenderTable(url: ""));

            // Only POST /Api/Client/List is mapped, so the reload with action Unknown is expected
            // to get a failing status, which SimplePost's EnsureSuccessStatusCode turns into
            // HttpRequestException.
            var unknown = RenderTable(p => p.Add(t => t.AutoLoad, false), action: "Unknown");
            await Assert.ThrowsAsync<HttpRequestException>(() => unknown.InvokeAsync(() => unknown.Instance.ReloadDatas()));
        }

        [Fact]
        public void CustomContentRendersItsTemplateInEachRow()
        {
            var cut = RenderTable(p => p.AddChildContent<DataTableColumn<Client>>(c => c
                .Add(x => x.Property, x => x.Id)
                .Add(x => x.CustomContent, client => $"<a href=\"/clients/{client.Id}\">Voir</a>")));

            cut.WaitForAssertion(() => Assert.Equal(10, cut.FindAll("tbody tr a").Count));
            // With no sort column the rows keep the service's order, so the first link is client
            // 1's.
            Assert.Equal("/clients/1", cut.Find("tbody tr a").GetAttribute("href"));
        }
    }
}
