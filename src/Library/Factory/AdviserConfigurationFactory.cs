using System;
using System.IO;
using System.Xml.Linq;
using Adviser.NetStd.Library.Core;

namespace Adviser.NetStd.Library.Factory
{
    /// <summary>
    /// Gives the configuration of the application.
    /// </summary>
    public static class AdviserConfigurationFactory
    {
        /// <summary>
        /// Read adviser.config from the application's base directory, in app.config's form
        /// (configuration/appSettings/add key value). A missing file gives empty settings.
        /// </summary>
        public static AdviserConfiguration GetAdviserConfig()
        {
            var config = new AdviserConfiguration();
            var path = Path.Combine(AppContext.BaseDirectory, "adviser.config");
            if (!File.Exists(path)) return config;

            foreach (var add in XDocument.Load(path).Root.Elements("appSettings").Elements("add"))
                config.AppSettings[(string)add.Attribute("key")] = (string)add.Attribute("value");
            return config;
        }
    }
}
