namespace BestHTTP.Forms
{
    /// <summary>
    /// Determines how the form must be serialized. See http://www.w3.org/TR/html4/interact/forms.html#adef-enctype for more details.
    /// </summary>
    public enum HTTPFormUsage
    {
        /// <summary>
        /// Default value of the form. The serializer will determine which encoding is the best for the form.
        /// It will a simple UrlEncoded one if there're no binaries and every field values are short enough.
        /// If the criteria isn't met then Multipart serialization will be used.
        /// </summary>
        Automatic,

        /// <summary>
        /// This encoding method is always used. All fields are added as key-value pairs with an '=' between them and a '&amp;' after them. Characters are escaped with the URLEncode function.
        /// </summary>
        UrlEncoded,

        /// <summary>
        /// This method should be used if there're binary data to post to the server. Each field will be its own chunk. A chunk contains headers, the binary content and some necessary boundary.
        /// </summary>
        Multipart,

		/// <summary>
        /// Forces the plugin to use Unity's WWWForm as the post data.
        /// </summary>
        Unity
    }
}
