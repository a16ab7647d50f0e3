// Stand-in for BestHTTP's HTTPResponse: status, body and headers of a finished request.
using System;
using System.Collections.Generic;
using System.Text;

namespace BestHTTP
{
	public class HTTPResponse
	{
		public int StatusCode { get; private set; }
		public string Message { get; private set; }
		public byte[] Data { get; private set; }
		public Dictionary<string, List<string>> Headers { get; private set; }

		public bool IsSuccess
		{
			get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; }
		}

		string dataAsText;
		public string DataAsText
		{
			get
			{
				if (Data == null)
					return string.Empty;
				if (dataAsText == null)
					dataAsText = Encoding.UTF8.GetString(Data);
				return dataAsText;
			}
		}

		public HTTPResponse(int statusCode, string message, byte[] data, Dictionary<string, List<string>> headers)
		{
			StatusCode = statusCode;
			Message = message;
			Data = data;
			Headers = headers ?? new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
		}

		public List<string> GetHeaderValues(string name)
		{
			List<string> values;
			// Case-insensitive only when the constructor built the dictionary; BestHTTP instead
			// lowercases the name before looking it up.
			return Headers.TryGetValue(name, out values) ? values : null;
		}

		public string GetFirstHeaderValue(string name)
		{
			List<string> values = GetHeaderValues(name);
			return (values != null && values.Count > 0) ? values[0] : null;
		}
	}
}
