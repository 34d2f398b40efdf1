using System.Collections.Specialized;

namespace Adviser.NetStd.Library.Core
{
    /// <summary>
    /// Settings of the application, read from adviser.config.
    /// </summary>
    public class AdviserConfiguration
    {
        /// <summary>
        /// Get the appSettings pairs
        /// </summary>
        public NameValueCollection AppSettings { get; } = new NameValueCollection();
    }
}
