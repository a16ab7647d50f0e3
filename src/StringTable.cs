using UnityEngine;

public partial class StringTableManager
{
	/// <summary>
	/// One row of the string table: a text id and its text in the current language.
	/// </summary>
	[System.Serializable]
	public class StringTable
	{
		#region Const_Member

		public const byte iId = 0;
		public const byte iText = 1;
		#endregion // Const_Member

		#region Variable_Member

		[SerializeField]
		private int					_id;
		[SerializeField]
		private string				_text;
		#endregion // Variable_Member

		#region Property

		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		public string text
		{
			get { return _text; }
			set { _text = value; }
		}
		#endregion // Property

		/// <summary>
		/// The id column is hex text, like the other table ids.
		/// </summary>
		public void ReadData(CsvHelper.CsvReader reader)
		{
			if (reader == null || reader.IsRecordEmpty())
			{
				return;
			}
			id = DataFunc.ConvertHexU32(reader.GetField(iId));
			text = reader.GetField(iText);
		}

		public object GetValueAtIndex(int index)
		{
			switch (index)
			{
			case iId:
				return id;
			case iText:
				return text;
			default:
				return null;
			}
		}

		public void CopyTo(StringTable other)
		{
			other.id = id;
			other.text = text;
		}
	}
}
