using System;

namespace BestHTTP.Logger
{
    /// <summary>
    /// Describes the type of the logs.
    /// </summary>
    public enum Loglevels
    {
        /// <summary>
        /// Every log message is written out.
        /// </summary>
        All,

        /// <summary>
        /// Only the informational, warning, error and exception logs are written out.
        /// </summary>
        Information,

        /// <summary>
        /// Only the warning, error and exception logs are written out.
        /// </summary>
        Warning,

        /// <summary>
        /// Only the error and exception logs are written out.
        /// </summary>
        Error,

        /// <summary>
        /// Only the exception logs are written out.
        /// </summary>
        Exception,

        /// <summary>
        /// None of the logs are written out.
        /// </summary>
        None
    }
}
