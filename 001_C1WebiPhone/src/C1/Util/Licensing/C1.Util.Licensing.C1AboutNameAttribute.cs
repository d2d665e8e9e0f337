/*
 * Marks any code element with a name string that is given once in the constructor and read back
 * unchanged.
 */
using System;

namespace C1.Util.Licensing
{
	/// <summary>
	/// Inherited=false keeps a marked class's name from applying to its subclasses.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, Inherited=false)]
	internal class C1AboutNameAttribute : Attribute
	{	
		private string _aboutName;

		public C1AboutNameAttribute(string aboutName)
		{
			this._aboutName = aboutName;
		}

		public string AboutName 
		{
			get 
			{
				return _aboutName;
			}
		}
	}
}
