// Stand-in for the SimpleJSON parser: JSON.Parse and JSONNode trees, parsed by System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		/// <summary>Parses JSON text; null or blank text gives null, malformed text throws.</summary>
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON))
				return null;
			JsonDocumentOptions o = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument doc = JsonDocument.Parse(aJSON, o))
				return From(doc.RootElement);
		}

		static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass c = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject())
						c.Add(p.Name, From(p.Value));
					return c;
				case JsonValueKind.Array:
					JSONArray a = new JSONArray();
					foreach (JsonElement x in e.EnumerateArray())
						a.Add(From(x));
					return a;
				case JsonValueKind.String: return new JSONData(e.GetString());
				case JsonValueKind.Number: return new JSONData(e.GetRawText(), true);
				case JsonValueKind.True: return new JSONData(true);
				case JsonValueKind.False: return new JSONData(false);
				default: return new JSONData(null);
			}
		}
	}

	/// <summary>Any JSON value. A missing key or index gives null; ToString() is the JSON text.</summary>
	public abstract class JSONNode
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		static readonly JsonSerializerOptions Opt = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		internal static string Quote(string s) { return JsonSerializer.Serialize(s, Opt); }

		public virtual JSONNode this[string aKey] { get { return null; } set { } }
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }
		public virtual int Count { get { return 0; } }
		/// <summary>The text of a string, number or bool ("" for null, objects and arrays).</summary>
		public virtual string Value { get { return ""; } set { } }
		public virtual void Add(string aKey, JSONNode aItem) { }
		public void Add(JSONNode aItem) { Add(null, aItem); }
		internal virtual void SetRaw(string text) { }
		internal abstract void Write(StringBuilder sb);

		public int AsInt
		{
			// A non-integer number is truncated here ("2.7" gives 2), where SimpleJSON's AsInt
			// gives 0 when int.TryParse fails.
			get { int i; return int.TryParse(Value, NumberStyles.Integer, Inv, out i) ? i : (int)AsDouble; }
			set { SetRaw(value.ToString(Inv)); }
		}

		public float AsFloat
		{
			get { return (float)AsDouble; }
			set { SetRaw(value.ToString("R", Inv)); }
		}

		public double AsDouble
		{
			get { double d; return double.TryParse(Value, NumberStyles.Float, Inv, out d) ? d : (Value == "true" ? 1 : 0); }
			set { SetRaw(value.ToString("R", Inv)); }
		}

		public bool AsBool
		{
			// Only numbers other than zero and "true" give true here, so "True" or "yes" give
			// false; SimpleJSON tries bool.TryParse, then counts any other non-empty text as true.
			get { return AsDouble != 0; }
			set { SetRaw(value ? "true" : "false"); }
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		internal static JSONNode OrNull(JSONNode n) { return n ?? new JSONData(null); }
	}

	/// <summary>A JSON object; keys keep their order; Add or set replaces a key (a null key gets a unique one).</summary>
	public class JSONClass : JSONNode
	{
		readonly List<string> mKeys = new List<string>();
		readonly Dictionary<string, JSONNode> mDict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			// A missing key gives plain null here, so reading .Value or a nested key from it
			// throws; SimpleJSON returns a lazy creator instead, which equals null and adds the
			// key when assigned.
			get { JSONNode n; return aKey != null && mDict.TryGetValue(aKey, out n) ? n : null; }
			set { Add(aKey, value); }
		}

		public override JSONNode this[int aIndex]
		{
			get { return aIndex >= 0 && aIndex < mKeys.Count ? mDict[mKeys[aIndex]] : null; }
			set { Add(aIndex >= 0 && aIndex < mKeys.Count ? mKeys[aIndex] : null, value); }
		}

		public override int Count { get { return mKeys.Count; } }

		public override void Add(string aKey, JSONNode aItem)
		{
			aKey = aKey ?? Guid.NewGuid().ToString();
			if (!mDict.ContainsKey(aKey))
				mKeys.Add(aKey);
			mDict[aKey] = OrNull(aItem);
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < mKeys.Count; i++)
			{
				sb.Append(i > 0 ? "," : "").Append(Quote(mKeys[i])).Append(':');
				mDict[mKeys[i]].Write(sb);
			}
			sb.Append('}');
		}
	}

	/// <summary>A JSON array; setting an index past the end appends.</summary>
	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> mList = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get { return aIndex >= 0 && aIndex < mList.Count ? mList[aIndex] : null; }
			set { if (aIndex >= 0 && aIndex < mList.Count) mList[aIndex] = OrNull(value); else Add(value); }
		}

		public override int Count { get { return mList.Count; } }
		public override void Add(string aKey, JSONNode aItem) { mList.Add(OrNull(aItem)); }

		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < mList.Count; i++)
			{
				sb.Append(i > 0 ? "," : "");
				mList[i].Write(sb);
			}
			sb.Append(']');
		}
	}

	/// <summary>A string, number, bool or null (a null string) value.</summary>
	public class JSONData : JSONNode
	{
		string mText;
		bool mRaw; // number or bool: written without quotes

		public JSONData(string aData) { mText = aData; }
		public JSONData(int aData) { AsInt = aData; }
		public JSONData(float aData) { AsFloat = aData; }
		public JSONData(double aData) { AsDouble = aData; }
		public JSONData(bool aData) { AsBool = aData; }
		internal JSONData(string text, bool raw) { mText = text; mRaw = raw; }

		public override string Value
		{
			get { return mText ?? ""; }
			set { mText = value; mRaw = false; }
		}

		internal override void SetRaw(string text) { mText = text; mRaw = true; }

		internal override void Write(StringBuilder sb)
		{
			sb.Append(mText == null ? "null" : mRaw ? mText : Quote(mText));
		}
	}
}
