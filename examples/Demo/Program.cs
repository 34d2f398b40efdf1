using Adviser.NetStd.Blazor.Stubs;
using Demo.Components;

var builder = WebApplication.CreateBuilder(args);
// Serves _framework/blazor.web.js from the build output outside Development too.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
// The stand-in web service that the DataTable calls, on this same host (see adviser.config).
app.MapClientWebService();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
