using System;
using log4net;

namespace BelsaTra.BaseServices.DebugUtils
{
    /// <summary>
    /// A log scope: logs its entry when made and its exit when disposed.
    /// </summary>
    public sealed class ScopedTraceNET : IDisposable
    {
        private static readonly ILog logger = LogManager.GetLogger("ScopedTrace");
        private readonly string scopeName;

        public ScopedTraceNET(string scopeName)
        {
            this.scopeName = scopeName;
            logger.Debug("Enter " + scopeName);
        }

        public void Dispose()
        {
            logger.Debug("Exit " + scopeName);
        }
    }
}
