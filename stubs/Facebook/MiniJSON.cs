// Stand-in for the MiniJSON helper bundled with the Facebook SDK: Json.Serialize through System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>JSON text of a dictionary, list, string, number or bool (null gives "null").</summary>
		public static string Serialize(object obj)
		{
			return obj == null ? "null" : JsonSerializer.Serialize(obj, obj.GetType(), Options);
		}
	}
}
