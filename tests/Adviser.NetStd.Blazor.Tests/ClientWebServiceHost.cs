/*
 * Starts the client web service in process as an xUnit fixture: InitializeAsync builds and starts
 * a host that has only MapClientWebService on it and publishes its address as Url, and
 * DisposeAsync stops it.
 */
using System.Linq;
using System.Threading.Tasks;
using Adviser.NetStd.Blazor.Stubs;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;
using Xunit;

namespace Adviser.NetStd.Blazor.Tests
{
    /// <summary>
    /// Runs the stand-in web service in-process on 127.0.0.1, on a free port.
    /// </summary>
    public sealed class ClientWebServiceHost : IAsyncLifetime
    {
        WebApplication app;

        public string Url { get; private set; }

        public async Task InitializeAsync()
        {
            var builder = WebApplication.CreateBuilder();
            // Port 0 lets the OS pick a free port, and once the host is started app.Urls gives the
            // real one.
            builder.WebHost.UseUrls("http://127.0.0.1:0");
            builder.Logging.ClearProviders();
            app = builder.Build();
            app.MapClientWebService();
            await app.StartAsync();
            Url = app.Urls.First();
        }

        public async Task DisposeAsync() => await app.DisposeAsync();
    }
}
