using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Infragistics.WebUI.Util.Serialization
{
	/// <summary>
	/// A control whose appearance settings can be saved to and loaded from a preset.
	/// </summary>
	public interface ISupportPresetSerialization
	{
		/// <summary>
		/// The preset mask: the settings that a preset of the control carries; null for all.
		/// </summary>
		XmlDocument FilterDocument { get; }
	}

	/// <summary>
	/// The kind of a preset, recorded in it.
	/// </summary>
	public enum PresetType
	{
		CSS,
		Style,
		Bin,
	}

	/// <summary>
	/// Saves and loads presets. A preset and a mask have the same form: elements named after the
	/// properties, nested for sub-objects (styles, appearances). In a preset a leaf holds the
	/// value as its type converter writes it; in a mask, an element without children admits the
	/// whole of that property.
	/// </summary>
	public class Serializer
	{
		#region SavePreset

		public static void SavePreset( object target, string filePath, string name, string desc, PresetType presetType )
		{
			Preset( target, name, desc, presetType ).Save( filePath );
		}

		public static void SavePreset( object target, TextWriter writer, string name, string desc, PresetType presetType )
		{
			Preset( target, name, desc, presetType ).Save( writer );
		}

		public static void SavePreset( object target, Stream stream, string name, string desc, PresetType presetType )
		{
			Preset( target, name, desc, presetType ).Save( stream );
		}

		private static XmlDocument Preset( object target, string name, string desc, PresetType presetType )
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement( "Preset" );
			root.SetAttribute( "Name", name );
			root.SetAttribute( "Description", desc );
			root.SetAttribute( "Type", presetType.ToString() );
			doc.AppendChild( root );
			Save( target, Mask( target ), root );
			return doc;
		}

		private static void Save( object target, XmlElement mask, XmlElement parent )
		{
			foreach ( KeyValuePair<PropertyDescriptor, XmlElement> carried in Carried( target, mask, false ) )
			{
				PropertyDescriptor property = carried.Key;
				XmlElement element = parent.OwnerDocument.CreateElement( property.Name );
				object value = property.GetValue( target );
				if ( IsSubObject( property ) )
				{
					if ( value != null )
						Save( value, carried.Value, element );
				}
				else if ( value != null && property.ShouldSerializeValue( target ) )
					element.InnerText = property.Converter.ConvertToInvariantString( value );

				if ( element.HasChildNodes )
					parent.AppendChild( element );
			}
		}

		#endregion SavePreset

		#region LoadPreset

		public static void LoadPreset( object target, string filePath, bool reset )
		{
			XmlDocument doc = NewDocument();
			doc.Load( filePath );
			Load( target, doc, reset );
		}

		public static void LoadPreset( object target, Stream stream, bool reset )
		{
			XmlDocument doc = NewDocument();
			doc.Load( stream );
			Load( target, doc, reset );
		}

		public static void LoadPreset( object target, TextReader reader, bool reset )
		{
			XmlDocument doc = NewDocument();
			doc.Load( reader );
			Load( target, doc, reset );
		}

		private static XmlDocument NewDocument()
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			return doc;
		}

		/// <summary>
		/// Applies the settings of the preset that the mask admits; with reset, all that the mask
		/// admits are reset first.
		/// </summary>
		private static void Load( object target, XmlDocument doc, bool reset )
		{
			XmlElement mask = Mask( target );
			if ( reset )
				Reset( target, mask );
			Load( target, mask, doc.DocumentElement );
		}

		private static void Load( object target, XmlElement mask, XmlElement data )
		{
			List<KeyValuePair<PropertyDescriptor, XmlElement>> admitted = Carried( target, mask, false );
			foreach ( XmlNode node in data.ChildNodes )
			{
				XmlElement element = node as XmlElement;
				if ( element == null )
					continue;
				foreach ( KeyValuePair<PropertyDescriptor, XmlElement> carried in admitted )
				{
					PropertyDescriptor property = carried.Key;
					if ( property.Name != element.Name )
						continue;
					if ( IsSubObject( property ) )
					{
						object value = property.GetValue( target );
						if ( value != null )
							Load( value, carried.Value, element );
					}
					else
						property.SetValue( target, property.Converter.ConvertFromInvariantString( element.InnerText ) );
					break;
				}
			}
		}

		/// <summary>
		/// Resets a property through its default value or Reset method; a sub-object that the
		/// mask admits whole, through its own Reset method when it has one.
		/// </summary>
		private static void Reset( object target, XmlElement mask )
		{
			foreach ( KeyValuePair<PropertyDescriptor, XmlElement> carried in Carried( target, mask, true ) )
			{
				PropertyDescriptor property = carried.Key;
				if ( IsSubObject( property ) )
				{
					object value = property.GetValue( target );
					if ( value == null )
						continue;
					MethodInfo reset = value.GetType().GetMethod( "Reset", Type.EmptyTypes );
					if ( carried.Value == null && reset != null )
						reset.Invoke( value, null );
					else
						Reset( value, carried.Value );
				}
				else if ( property.CanResetValue( target ) )
					property.ResetValue( target );
			}
		}

		#endregion LoadPreset

		/// <summary>
		/// Applies the client's state, written as XML under a prefixed root, to the control: attributes set the
		/// properties they name, child elements the sub-objects they name, and an element inside a collection adds an item.
		/// </summary>
		public static void LoadFromXml( object target, string xml, bool reset )
		{
			XmlNamespaceManager names = new XmlNamespaceManager( new NameTable() );
			names.AddNamespace( xml.Substring( 1, Math.Max( 0, xml.IndexOf( ':' ) - 1 ) ), "urn:client-state" );
			XmlDocument doc = new XmlDocument();
			doc.Load( XmlReader.Create( new StringReader( xml ), null, new XmlParserContext( null, names, null, XmlSpace.None ) ) );
			if ( reset )
				Reset( target, Mask( target ) );
			LoadState( target as System.Web.UI.WebControls.WebControl, doc.DocumentElement, target );
		}

		private static void LoadState( System.Web.UI.WebControls.WebControl control, XmlElement data, object target )
		{
			if ( target == null )
				return;
			Infragistics.WebUI.Misc.Util.ClientStateXmlParser.ProcessXmlData( control, data.CloneNode( false ), target );
			foreach ( XmlNode node in data.ChildNodes )
			{
				XmlElement element = node as XmlElement;
				if ( element == null )
					continue;
				PropertyDescriptor property = TypeDescriptor.GetProperties( target ).Find( element.LocalName, false );
				System.Collections.IList list = target as System.Collections.IList;
				if ( property != null )
					LoadState( control, element, property.GetValue( target ) );
				else if ( list != null )
				{
					object item = Activator.CreateInstance( target.GetType().GetProperty( "Item", new Type[] { typeof( int ) } ).PropertyType );
					LoadState( control, element, item );
					list.Add( item );
				}
			}
		}

		#region Mask

		private static XmlElement Mask( object target )
		{
			ISupportPresetSerialization owner = target as ISupportPresetSerialization;
			XmlDocument filter = owner == null ? null : owner.FilterDocument;
			return filter == null ? null : filter.DocumentElement;
		}

		/// <summary>
		/// The properties of the target that the mask admits, each with the mask of its content
		/// (null: all of it). Without a mask, these are the properties that a designer persists:
		/// settings its converter reads from text and sub-objects persisted by content; to reset,
		/// also the hidden settings that mirror others (a font's Name resets its Names).
		/// </summary>
		private static List<KeyValuePair<PropertyDescriptor, XmlElement>> Carried( object target, XmlElement mask, bool resetting )
		{
			List<KeyValuePair<PropertyDescriptor, XmlElement>> carried = new List<KeyValuePair<PropertyDescriptor, XmlElement>>();
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( target );
			if ( mask == null )
			{
				foreach ( PropertyDescriptor property in properties )
				{
					if ( IsSubObject( property )
						? property.SerializationVisibility == DesignerSerializationVisibility.Content
						: resetting || property.SerializationVisibility != DesignerSerializationVisibility.Hidden && property.Converter.CanConvertFrom( typeof( string ) ) )
						carried.Add( new KeyValuePair<PropertyDescriptor, XmlElement>( property, null ) );
				}
				return carried;
			}
			foreach ( XmlNode node in mask.ChildNodes )
			{
				XmlElement element = node as XmlElement;
				PropertyDescriptor property = element == null ? null : properties[element.Name];
				if ( property != null )
					carried.Add( new KeyValuePair<PropertyDescriptor, XmlElement>( property, element.SelectSingleNode( "*" ) != null ? element : null ) );
			}
			return carried;
		}

		/// <summary>
		/// A sub-object whose own settings are carried: read-only, persisted by content, or not
		/// written as text.
		/// </summary>
		private static bool IsSubObject( PropertyDescriptor property )
		{
			return property.IsReadOnly || property.SerializationVisibility == DesignerSerializationVisibility.Content
				|| !property.Converter.CanConvertFrom( typeof( string ) );
		}

		#endregion Mask
	}
}
