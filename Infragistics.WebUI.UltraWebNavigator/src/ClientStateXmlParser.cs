using System;
using System.Xml;
using System.Web;
using System.ComponentModel;
using System.Collections;
using System.Web.UI;
using System.Security;
using Infragistics.WebUI.UltraWebNavigator;

namespace Infragistics.WebUI.UltraWebNavigator
{
	// Internal class used to parse the ClientState XML
	internal class ClientStateXmlParser
	{
		/// <summary>
		/// This method parses xml data
		/// </summary>
		public static void ProcessXmlData( UltraWebTree webTree, XmlNode xmlNode, object currentObj, ArrayList eventList )
		{
			ProcessXmlData( webTree, xmlNode, currentObj, false, eventList );
		}

		/// <summary>
		/// This method parses xml data
		/// </summary>
		public static void ProcessXmlData( UltraWebTree webTree, XmlNode xmlNode, object currentObj, bool ignoreCase, ArrayList eventList )
		{
			// Invalid xml (i.e. from a back button operation) is a possibility
			if ( xmlNode == null || currentObj == null )
				return;

			object objectValue = null;

			foreach ( XmlAttribute xmlAttribute in xmlNode.Attributes )
			{
				//ignore the case when searching for a property
				PropertyDescriptor prop = TypeDescriptor.GetProperties( currentObj ).Find( xmlAttribute.Name, ignoreCase );

				if ( prop != null )
				{
					// Set the flag indicating that we are processing the client-side state so the WebTree
					// knows not to ignore calls made to the Nodes collection such as Clear and Remove.
					//
					// ----------------------------------------------------------------------------------
					webTree.IsProcessingClientStateXml = true;
					try
					{
						objectValue = HttpUtility.UrlDecode( xmlAttribute.Value, System.Text.Encoding.UTF7 );

						// Not all properties deserialized from the client side have value converters
						// that can convert from string (e.g. the nullable Checked property), so convert
						// only if the converter can convert from string. Properties of type object
						// get the string value without conversion.
						//
						if ( prop.Converter.CanConvertFrom( typeof( string ) ) 
								|| prop.PropertyType == typeof( object ) )
						{
							if ( prop.PropertyType != typeof( object ) )
								objectValue = prop.Converter.ConvertFromString( ( string )objectValue );

							if ( xmlAttribute.Name == "Checked" )
							{
								Node node = ( Node )currentObj;
								bool prevChecked = node.Checked;
								prop.SetValue( currentObj, objectValue );
								Triplet eventTriplet = new Triplet( (object)EventType.CheckNode ,  node, prevChecked );
								eventList.Add( eventTriplet );
							}
							else if ( xmlAttribute.Name == "Expanded" )
							{
								Node node = ( Node )currentObj;
								prop.SetValue( currentObj, objectValue );
								if ( objectValue is bool )
								{
									bool isExpanded = ( bool )objectValue;
									if ( isExpanded )
									{
										// Pass the tag of the node to be used by client state.
										//
										Triplet eventTriplet = new Triplet( (object)EventType.ExpandNode , node, xmlNode.Name );
										eventList.Add( eventTriplet );
									}
									else
									{
										Pair eventPair = new Pair( (object)EventType.CollapseNode, node );
										eventList.Add( eventPair );
									}
								}
							}
							else if ( xmlAttribute.Name == "Text" )
							{
								Node node = ( Node )currentObj;
								string prevText = node.Text;
								prop.SetValue( currentObj, objectValue );
								Triplet eventTriplet = 
									new Triplet( (object)EventType.EditNode ,  node, prevText );
                                eventList.Add( eventTriplet );
							}
							else if ( xmlAttribute.Name == "CssClass" )
							{
								// Update the CssClass of the Style object of the node as well
								// so that the CssClass gets output.
								//
								Node node = (Node)currentObj;
								node.CssClass = (string)objectValue;
								node.Style.CssClass = (string)objectValue;
							}
							else
							{
								prop.SetValue( currentObj, objectValue );
							}
						}
					}
					finally
					{
						webTree.IsProcessingClientStateXml = false;
					}
					// ----------------------------------------------------------------------------------
				}
			}

			
			foreach( XmlNode node in xmlNode.ChildNodes )
			{
				PropertyDescriptor nodeProp = TypeDescriptor.GetProperties( currentObj ).Find( node.Name, ignoreCase  );

				if ( nodeProp != null)
				{
					ProcessXmlData( webTree, node, nodeProp.GetValue( currentObj ), ignoreCase, eventList);
				}
			}
		}
	}
}
