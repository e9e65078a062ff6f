using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Reflection;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.Misc;

namespace Infragistics.WebUI.Misc.Util
{
	/// <summary>
	/// XML parser for handling XML data from the user interface.
	/// </summary>
	public class ClientStateXmlParser 
	{
		public static void ProcessXmlData(System.Web.UI.WebControls.WebControl control , XmlNode node , Object currentObj)
		{
			ClientStateXmlParser.ProcessXmlData( control, node, currentObj, false );
		}

		/// <summary>
		/// Recursive parsing of XML to populate the properties of an object.
		/// </summary>
		/// <param name="node">A reference to an XmlNode object.</param>
		/// <param name="currentObj">The hierarchial object being populated.</param>
		public static void ProcessXmlData(System.Web.UI.WebControls.WebControl control , XmlNode node , Object currentObj, bool ignoreCase)
		{
			if ( null == node || null == currentObj )
				return;

			Object propValue = null;

			if (currentObj is Array)
			{
				Array array = (Array)currentObj;

				foreach(XmlNode childNode in node.ChildNodes)
				{
					if (null != childNode && null != childNode.Attributes &&
						null != childNode.Attributes["Index"] && null != childNode.Attributes["Value"])
					{
						int index = Convert.ToInt32(childNode.Attributes["Index"].Value);
						propValue = HttpUtility.UrlDecode(childNode.Attributes["Value"].Value);

						// convert to value
						TypeConverter tc = TypeDescriptor.GetConverter(array.GetType().GetElementType());
						if (tc != null && tc.CanConvertFrom(typeof(string)))
						{
							propValue = tc.ConvertFromString((string)propValue);
						}

						array.SetValue(propValue, index); 
					}
				}
			}
			else
			{
				foreach (XmlAttribute childAttribute in node.Attributes)
				{
					PropertyDescriptor pd = TypeDescriptor.GetProperties(currentObj).Find(childAttribute.Name, ignoreCase);

					if (pd != null)
					{
						propValue = HttpUtility.UrlDecode(childAttribute.Value);

						if ((pd.Converter.CanConvertFrom(typeof(string))) || (pd.PropertyType == typeof(object)))
						{					
							// skip object conversion of value if the property type is object
							if (pd.PropertyType != typeof(object))
							{ propValue = pd.Converter.ConvertFromString((string)propValue); }

							Attribute linkedEvent = pd.Attributes[typeof(LinkedEventAttribute)];
							bool linkedEventReturn = false;

							// call the linked event via reflection
							if (linkedEvent != null)
							{
								MethodInfo method = control.GetType().GetMethod( ((LinkedEventAttribute) linkedEvent).EventName );
								linkedEventReturn = (bool) method.Invoke( control, new object[] { propValue });
							}

							if ( ! linkedEventReturn )
								pd.SetValue(currentObj, propValue);
						}
					} 
				}

				// Next, scan child XmlNodes of the node argument. 
				foreach (XmlNode childXmlNode in node.ChildNodes) 
				{
					PropertyDescriptor pd = TypeDescriptor.GetProperties(currentObj).Find(childXmlNode.Name, ignoreCase);
					if (pd!=null)
					{
						// Recursively process the data for the nested property.
						ProcessXmlData(control, childXmlNode, pd.GetValue(currentObj), ignoreCase);
					}
				}
			}
		}
	}
}
