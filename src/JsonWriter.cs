/*
 * Turns a JsonValue tree into JSON text by walking it recursively into one StringBuilder. Write is
 * the public entry, and it gives each call a fresh Writer, so no builder is shared between calls.
 */
using System.Collections.Generic;
using System.Text;

namespace LitJson;

public static class JsonWriter
{
	public static string Write(JsonValue json)
	{
		// A null root returns an empty string without reaching the Writer.
		if (json != null)
		{
			return new JsonWriter.Writer().Write(json);
		}
		return string.Empty;
	}

	private sealed class Writer
	{
		public Writer()
		{
		}

		private static string QuoteString(string val)
		{
			StringBuilder sb = new StringBuilder("\"");
			foreach (char c in val)
			{
				if (c == '"' || c == '\\') sb.Append('\\').Append(c);
				else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
				else sb.Append(c);
			}
			return sb.Append('"').ToString();
		}

		public string Write(JsonValue value)
		{
			// Each call starts a new builder. 2000 is only the starting capacity and grows as
			// needed.
			this.document_ = new System.Text.StringBuilder(JsonWriter.Writer.BUILDER_CAPACITY);
			this.WriteValue(value);
			return this.document_.ToString();
		}

		public void WriteValue(JsonValue value)
		{
			if (value.IsNull())
			{
				this.document_.Append("null");
				return;
			}
			// Containers are recognised by the runtime type JsonValue reports. Lists become [a,b]
			// and dictionaries {"k":v}, with commas only between entries.
			if (value.GetValueType().Equals(typeof(List<object>)))
			{
				this.document_.Append('[');
				int length = value.GetLength();
				for (int i = 0; i < length; i++)
				{
					if (i > 0)
					{
						this.document_.Append(',');
					}
					this.WriteValue(value.Get(i));
				}
				this.document_.Append(']');
				return;
			}
			if (value.GetValueType().Equals(typeof(Dictionary<string, object>)))
			{
				string[] keys = value.GetKeys();
				this.document_.Append('{');
				for (int j = 0; j != keys.Length; j++)
				{
					if (j != 0)
					{
						this.document_.Append(',');
					}
					this.document_.Append(JsonWriter.Writer.QuoteString(keys[j]));
					this.document_.Append(':');
					this.WriteValue(value.Get(keys[j]));
				}
				this.document_.Append('}');
				return;
			}
			if (value.GetValueType().Equals(typeof(string)))
			{
				this.document_.Append(JsonWriter.Writer.QuoteString(value.GetString()));
				return;
			}
			if (value.GetValueType().Equals(typeof(bool)))
			{
				if (value.GetBoolean())
				{
					this.document_.Append("true");
					return;
				}
				this.document_.Append("false");
				return;
			}
			else
			{
				// Any other type, such as a number, is written through the value's ToString().
				this.document_.Append(value.ToString());
			}
		}

		private static readonly int BUILDER_CAPACITY = 2000;

		private StringBuilder document_;
	}
}
