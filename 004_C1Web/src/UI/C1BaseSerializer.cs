using System.ComponentModel.Design;

namespace C1.Web.UI
{
	/// <summary>
	/// Base of the serializers of a control's layout. At design time changes are announced
	/// through the component change service.
	/// </summary>
	public class C1BaseSerializer<TOwner, TItem, TItemOwner>
	{
		private IComponentChangeService _componentChangeService;
		private object _serializableObject;

		public C1BaseSerializer(object serializableObject)
			: this(null, serializableObject)
		{
		}

		public C1BaseSerializer(IComponentChangeService componentChangeService, object serializableObject)
		{
			_componentChangeService = componentChangeService;
			_serializableObject = serializableObject;
		}
	}
}
