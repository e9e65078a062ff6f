/*
 * Attribute that tags a property with an event name, which EventName returns. AllowMultiple lets
 * one property carry several names, and Inherited=false keeps it off overriding properties.
 */
using System;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Misc;	

namespace Infragistics.WebUI.Misc.Util
{
	[AttributeUsage(AttributeTargets.Property, Inherited=false, AllowMultiple=true)]
    internal sealed class LinkedEventAttribute:Attribute
	{
		internal string eventName;
		internal LinkedEventAttribute(string eventName)
		{
			this.eventName = eventName;
		}

		internal string EventName
		{
			get 
			{ return eventName; }
		}
	}
}
