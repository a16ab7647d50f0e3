using BestHTTP;

namespace BestHTTP.SignalR.Authentication
{
    /// <summary>
    /// Called when authentication completed successfully.
    /// </summary>
    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);
    
    /// <summary>
    /// Called when authentication failed.
    /// </summary>
    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);

    /// <summary>
    /// Every authentication helper class should inherit from this interface so we can store references to them.
    /// </summary>
    public interface IAuthenticationProvider
    {
        /// <summary>
        /// This event will be called when the authentication completed successfully.
        /// </summary>
        event OnAuthenticationSuccededDelegate OnAuthenticationSucceded;

        /// <summary>
        /// This event will be called if any kind of error occurred during authentication. The string parameter will contain a brief description of the problem.
        /// </summary>
        event OnAuthenticationFailedDelegate OnAuthenticationFailed;

        /// <summary>
        /// Login to the server. If an error occur OnAuthenticationFailed must be called, or if the authentication succeeds OnAuthenticationSucceded must be called.
        /// </summary>
        void StartAuthentication();

        /// <summary>
        /// This function allows implementors to supply special http headers, apply some cookies, etc. for the starting connection requests.
        /// </summary>
        /// <param name="request">The request that have to be authenticated.</param>
        /// <param name="type">The type of the request.</param>
        void PrepareRequest(HTTPRequest request, RequestTypes type);

        /// <summary>
        /// Will be true, if every request have to be authenticated. Otherwise this provider will called only for the three starting http calls.
        /// </summary>
        bool IsPreAuthRequired { get; }
    }
}
