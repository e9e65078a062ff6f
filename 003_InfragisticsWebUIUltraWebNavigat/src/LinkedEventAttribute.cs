using System;

namespace Infragistics.WebUI.UltraWebNavigator
{
	[AttributeUsage(System.AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
	internal sealed class LinkedEventAttribute : System.Attribute
	{
		internal string eventName;
		
		internal LinkedEventAttribute (string eventName)
		{
			this.eventName = eventName;
		}
		
		internal string EventName
		{
			get { return eventName; }
		}
	}
}
