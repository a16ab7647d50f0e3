// Stands in for the CsvHelper.CsvReader that the table rows were written against: it adds IsRecordEmpty()
// and the by-index field reads they call, and hands the parsing to the CsvHelper package. Every line is
// a record (no header is taken). Empty fields read as the default value of the field's type.
extern alias CsvPackage;

using System;
using System.Globalization;
using System.IO;
using PackageReader = CsvPackage::CsvHelper.CsvReader;
using PackageConfiguration = CsvPackage::CsvHelper.Configuration.CsvConfiguration;

namespace CsvHelper
{
	public class CsvReader : IDisposable
	{
		readonly PackageReader inner;
		string[] record;

		public CsvReader(TextReader reader)
		{
			PackageConfiguration configuration = new PackageConfiguration(CultureInfo.InvariantCulture)
			{
				HasHeaderRecord = false,
				MissingFieldFound = null,
				BadDataFound = null,
				IgnoreBlankLines = true,
				DetectColumnCountChanges = false,
			};
			inner = new PackageReader(reader, configuration);
		}

		/// <summary>Moves to the next record; false at the end.</summary>
		public bool Read()
		{
			if (!inner.Read())
			{
				record = null;
				return false;
			}
			record = inner.Parser.Record ?? new string[0];
			return true;
		}

		/// <summary>The fields of the current record.</summary>
		public string[] CurrentRecord
		{
			get { return record; }
		}

		/// <summary>True when the current record has no field with any text.</summary>
		public bool IsRecordEmpty()
		{
			if (record == null) return true;
			foreach (string field in record)
				if (!string.IsNullOrWhiteSpace(field)) return false;
			return true;
		}

		/// <summary>The field's text, trimmed; "" past the last column.</summary>
		public string GetField(int index)
		{
			if (record == null || index < 0 || index >= record.Length || record[index] == null) return string.Empty;
			return record[index].Trim();
		}

		public T GetField<T>(int index)
		{
			return (T)Convert(GetField(index), typeof(T));
		}

		static object Convert(string text, Type type)
		{
			if (type == typeof(string)) return text;
			if (string.IsNullOrEmpty(text)) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsEnum) return Enum.Parse(type, text, true);
			if (type == typeof(bool))
			{
				if (text == "1") return true;
				if (text == "0") return false;
				return bool.Parse(text);
			}
			if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
				return System.Convert.ChangeType(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		public void Dispose()
		{
			inner.Dispose();
		}
	}
}
