// Stand-in for the sign-in and account SDK (NPA): the result of an SDK call.
namespace NPA
{
	public class NPResult
	{
		public int errorCode { get; private set; }
		public string errorText { get; private set; }

		public bool isSuccess { get { return errorCode == 0; } }

		public NPResult(int code, string text)
		{
			errorCode = code;
			errorText = text;
		}
	}
}
