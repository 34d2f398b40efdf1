using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Adviser.NetStd.Blazor.Extentions
{
    /// <summary>
    /// Calls to the web services.
    /// </summary>
    public static class HttpClientExtentions
    {
        /// <summary>
        /// Post param as JSON to url and read the answer as TResult. A failing status throws.
        /// </summary>
        public static async Task<TResult> SimplePost<TParam, TResult>(this HttpClient httpClient, string url, TParam param)
        {
            var response = await httpClient.PostAsJsonAsync(url, param);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<TResult>();
        }
    }
}
