using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using C1.Web.UI.Controls.C1Report.ReportService;

namespace C1.Web.UI.Controls.C1Report
{
	/// <summary>
	/// The endpoint of the viewer's client script. A request names its command in the
	/// __C1ReportViewer parameter and its document in "key"; the answer is the JSON of the
	/// [Json] fields of the service's result, got through C1WebReportServiceHelper.MakeHelper.
	/// The viewer passes the requests to its own page here; the handler can also be mapped
	/// to a path of its own.
	/// </summary>
	public class C1ReportServiceHandler : IHttpHandler, IRequiresSessionState
	{
		public const string CommandParam = "__C1ReportViewer";

		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext context)
		{
			HttpRequest request = context.Request;
			HttpResponse response = context.Response;
			string command = request[CommandParam];
			string key = request["key"];

			response.Clear();
			response.Cache.SetCacheability(HttpCacheability.NoCache);

			C1WebReportServiceHelper helper = C1WebReportServiceHelper.MakeHelper(key);
			object result;
			if (helper == null)
			{
				result = new DocumentStatus() { documentKey = key, error = "could not load document" };
			}
			else
			{
				int dpi = GetInt(request, "dpi", 96);
				int zoom = GetInt(request, "zoom", 100);
				switch (command)
				{
					case "status":
						result = helper.GetDocumentStatus(key, request["cookie"]);
						break;
					case "pages":
						result = helper.GetPageImagesMarkup(key, dpi, zoom, GetIndexes(request["pages"]), request["imagesOnly"] == "1");
						break;
					case "outline":
						result = helper.GetDocumentOutline(key);
						break;
					case "search":
						result = helper.SearchText(key, request["q"] ?? "", request["cs"] == "1", request["re"] == "1");
						break;
					case "export":
						result = new Dictionary<string, object>() { { "result", helper.ExportToFile(key, request["format"]) } };
						break;
					default:
						response.StatusCode = 400;
						return;
				}
			}

			response.ContentType = "application/json";
			response.Write(ToJson(result));
		}

		private static int GetInt(HttpRequest request, string name, int defaultValue)
		{
			int value;
			return int.TryParse(request[name], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		private static int[] GetIndexes(string list)
		{
			List<int> res = new List<int>();
			foreach (string s in (list ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				res.Add(int.Parse(s, CultureInfo.InvariantCulture));
			return res.ToArray();
		}

		/// <summary>
		/// JSON text of an object: of its fields marked [Json(true)], of the items of a list,
		/// of the entries of a dictionary; enums go as their numbers.
		/// </summary>
		internal static string ToJson(object value)
		{
			JavaScriptSerializer serializer = new JavaScriptSerializer();
			serializer.MaxJsonLength = int.MaxValue;
			return serializer.Serialize(JsonValue(value));
		}

		private static object JsonValue(object value)
		{
			if (value == null || value is string || value is DateTime || value.GetType().IsPrimitive)
				return value;
			if (value is Enum)
				return Convert.ToInt32(value, CultureInfo.InvariantCulture);
			if (value is IDictionary)
			{
				Dictionary<string, object> d = new Dictionary<string, object>();
				foreach (DictionaryEntry entry in (IDictionary)value)
					d[(string)entry.Key] = JsonValue(entry.Value);
				return d;
			}
			if (value is IEnumerable)
			{
				List<object> list = new List<object>();
				foreach (object item in (IEnumerable)value)
					list.Add(JsonValue(item));
				return list;
			}

			Dictionary<string, object> fields = new Dictionary<string, object>();
			foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				JsonAttribute json = (JsonAttribute)Attribute.GetCustomAttribute(field, typeof(JsonAttribute));
				if (json != null && json.IsSerializableToJson)
					fields[field.Name] = JsonValue(field.GetValue(value));
			}
			return fields;
		}
	}
}
