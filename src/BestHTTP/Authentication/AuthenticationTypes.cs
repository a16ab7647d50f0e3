namespace BestHTTP.Authentication
{
    /// <summary>
    /// Authentication type enum.
    /// </summary>
    public enum AuthenticationTypes
    {
        /// <summary>
        /// Unknown and unsupported authentication mechanism.
        /// </summary>
        Unknown,

        /// <summary>
        /// Using the most basic authentication type, the username password pair will be sent base64 encoded to the server.
        /// </summary>
        Basic,

        /// <summary>
        /// A more advanced, digest based authentication. You can find more details at http://www.ietf.org/rfc/rfc2617.txt.
        /// </summary>
        Digest
    }
}
