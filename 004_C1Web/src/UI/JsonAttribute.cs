using System;

namespace C1.Web.UI
{
	/// <summary>
	/// Marks a field or property that is sent to the client as JSON.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class JsonAttribute : Attribute
	{
		private bool _isSerializableToJson;

		public JsonAttribute(bool isSerializableToJson)
		{
			_isSerializableToJson = isSerializableToJson;
		}

		public bool IsSerializableToJson
		{
			get { return _isSerializableToJson; }
		}
	}
}
