// STAND-IN: not part of the library. It replaces the web service of the application that uses
// the DataTable, which can't be had here: a minimal-API endpoint POST /Api/Client/List over 25
// clients held in memory, answering a SortTableParameter with one page of a GenericViewModel.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;
using Adviser.NetStd.Blazor.Models;
using Adviser.NetStd.Library.Entity.DataTable;
using Adviser.NetStd.Library.Enum.BlazorComponents;

namespace Adviser.NetStd.Blazor.Stubs
{
    /// <summary>
    /// A client of the stand-in web service.
    /// </summary>
    public class Client : AbstractViewModel
    {
        /// <summary>
        /// Get or Set the name of the client
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Get or Set the city of the client
        /// </summary>
        public string City { get; set; }
    }

    /// <summary>
    /// The stand-in web service.
    /// </summary>
    public static class ClientWebService
    {
        static readonly string[] Cities = { "Paris", "Lyon", "Marseille", "Lille", "Nantes" };

        static readonly List<Client> Clients = Enumerable.Range(1, 25)
            .Select(i => new Client { Id = i.ToString(), Name = $"Client {i:00}", City = Cities[i % Cities.Length] })
            .ToList();

        /// <summary>
        /// Map POST /Api/Client/List on the application.
        /// </summary>
        public static IEndpointRouteBuilder MapClientWebService(this IEndpointRouteBuilder app)
        {
            app.MapPost("/Api/Client/List", (SortTableParameter param) => List(param));
            return app;
        }

        /// <summary>
        /// Filter by the Parameters pairs, search SearchTerm in the Columns, sort by ColumnSort and
        /// answer page Page of Limit rows.
        /// </summary>
        public static GenericViewModel<Client> List(SortTableParameter param)
        {
            IEnumerable<Client> rows = Clients;
            foreach (var pair in param.Parameters ?? new List<KeyValuePair<string, string>>())
                rows = rows.Where(c => ValueOf(c, pair.Key) == pair.Value);
            if (!string.IsNullOrEmpty(param.SearchTerm) && param.Columns != null)
                rows = rows.Where(c => param.Columns.Any(column => ValueOf(c, column)?.Contains(param.SearchTerm, StringComparison.OrdinalIgnoreCase) == true));
            if (!string.IsNullOrEmpty(param.ColumnSort))
                rows = param.ColumnDirection == SortDirection.Ascending
                    ? rows.OrderBy(c => ValueOf(c, param.ColumnSort), StringComparer.Ordinal)
                    : rows.OrderByDescending(c => ValueOf(c, param.ColumnSort), StringComparer.Ordinal);

            var list = rows.ToList();
            return new GenericViewModel<Client>
            {
                Datas = list.Skip((param.Page - 1) * param.Limit).Take(param.Limit).ToList(),
                Pager = new Pager { CurrentPage = param.Page, PageCount = (list.Count + param.Limit - 1) / param.Limit }
            };
        }

        static string ValueOf(Client client, string property) => typeof(Client).GetProperty(property)?.GetValue(client)?.ToString();
    }
}
