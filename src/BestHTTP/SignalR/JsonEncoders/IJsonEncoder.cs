using System.Collections.Generic;

namespace BestHTTP.SignalR.JsonEncoders
{
	/// <summary>
	/// Encodes outgoing and decodes incoming json messages of a connection.
	/// </summary>
	public interface IJsonEncoder
	{
		/// <summary>
		/// Serializes an outgoing object and parses an incoming JSON text into a key-value map.
		/// </summary>
		string Encode(object obj);

		IDictionary<string, object> DecodeMessage(string json);
	}
}
