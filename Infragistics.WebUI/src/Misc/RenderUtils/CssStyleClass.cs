/*
 * Turns a style object into one CSS class rule that a control's renderer writes into its style
 * block. Each instance holds a class name, a lookup key, a generic flag and an optional list of
 * property names that limits which style properties reach the output. GetFilteredStyle copies just
 * those properties into a new style, and IsEmpty and WriteClass build on that copy. One static
 * CssClassRender, shared by every instance, turns the filtered style into its attribute text.
 */
#region Using Directives
using System;
using System.Reflection;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Infragistics.WebUI.Shared;
using System.IO;
using Style = Infragistics.WebUI.Shared.Style;
#endregion

namespace Infragistics.WebUI.Misc.RenderUtils
{
	internal class CssStyleClass : Infragistics.WebUI.Shared.KeyedObjectBase
	{
		/// <summary>
		/// Static, so every class on every control shares this one helper for building attribute
		/// text.
		/// </summary>
		private static CssClassRender utilityRender = new CssClassRender();
		/// <summary>
		/// Provides the format string to generate the CSS from the class name and the css properties.
		/// </summary>
		private const String StyleFormatString = ".{0} {{{1}}} ";	// yep, the two sets of curly braces are intentional.

		/// <summary>
		/// The name doubles as the key, so classes made this way are found in the collection by
		/// their CSS name.
		/// </summary>
		public CssStyleClass( String name, bool isGeneric, Style style, String[] attributes ) : this( name, name, isGeneric, style, attributes )
		{
		}

		private String name = String.Empty;
		private bool isGeneric = true;
		private Style style = null;
		private Style originalStyle = null;
		private PropertyDescriptorCollection props = null;
		private String[] attributes = null;

		public CssStyleClass( String name, String key, bool isGeneric, Style style, String[] attributes )
		{
			this.Key = key;
			this.name = name;
			this.style = style;
			this.attributes = attributes;
			this.IsGeneric = isGeneric;
		}


		/// <summary>
		/// The name applied to the class.  Doesn't include the '.'.
		/// </summary>
		public String Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// Indicates whether any changes to the style are due to state changes
		/// or whether they are global/generic.
		/// </summary>
		public bool IsGeneric
		{
			get { return this.isGeneric; }
			set { this.isGeneric = value; }
		}

		/// <summary>
		/// With no descriptors, the live Style object itself is returned rather than a copy.
		/// Otherwise a new Style gets only the listed properties, and a caller may change that copy
		/// without touching the source.
		/// </summary>
		public Style GetFilteredStyle()
		{
			PropertyDescriptorCollection propsLocal = this.props != null ? this.props : GetPropertyDescriptorCollection( );

			if ( null == propsLocal )
			{
				return this.Style;
			}


			Style newStyle = new Style( );
			
			object propVal;
			MethodInfo copyMethod;

			foreach ( PropertyDescriptor prop in propsLocal )
			{
				// Read-only properties such as nested sub-objects cannot be assigned, so their
				// values are copied across by reflection. A public Copy method is tried first,
				// then CopyFrom, and it is called on the new style's own sub-object with the
				// source value as its argument.
				if ( prop.IsReadOnly )
				{
					propVal = prop.GetValue( this.Style );
					if ( null != propVal )
					{
						copyMethod = propVal.GetType( ).GetMethod( "Copy" );
						if ( null == copyMethod )
						{
							copyMethod = propVal.GetType( ).GetMethod( "CopyFrom" );
						}
						if ( null != copyMethod )
						{
							copyMethod.Invoke( prop.GetValue( newStyle ), new object[] { propVal } );
						}
					}
				}
				else
				{
					prop.SetValue( newStyle, prop.GetValue( this.Style ) );
				}
			}
			return newStyle;
		}

		/// <summary>
		/// An empty or null attribute list means every property of the style. Otherwise the
		/// descriptors follow the list's order, one for each name.
		/// </summary>
		private PropertyDescriptorCollection GetPropertyDescriptorCollection( ) 
		{
			PropertyDescriptorCollection props = null;
			props = TypeDescriptor.GetProperties( this.style );
			if ( this.attributes != null && this.attributes.Length > 0 )
			{
				PropertyDescriptor[] properties = new PropertyDescriptor[ this.attributes.Length ];
				for ( int i = 0; i < this.attributes.Length; i++ )
				{
					properties[ i ] = props.Find( this.attributes[ i ], false );
				}
				props = new PropertyDescriptorCollection( properties );
			}

			return props;
		}

		public String[] AttributeList
		{
			get { return this.attributes; }
			set 
			{ 
				this.attributes = value;
				
				// Clears the cached descriptors so that the next comparison rebuilds them from the
				// new list.
				this.props = null;
			}
		}

		private bool AreStyleAttributesUnchanged( )
		{
			if ( this.style == null || this.originalStyle == null )
			{
				return false;
			}

			if ( null == this.props )
				this.props = GetPropertyDescriptorCollection( );

			if ( this.props != null && this.props.Count > 0 )
			{
				object originalVal;
				object currentVal;
				foreach ( PropertyDescriptor prop in this.props )
				{
					currentVal = null;
					originalVal = prop.GetValue( this.originalStyle );
					currentVal = prop.GetValue( this.style );
					// if they are the same, then no need to continue test
					if ( originalVal == null && currentVal == null )
					{
						return true;
					}
					else if ( originalVal != null && currentVal != null )
					{
						return originalVal.Equals( currentVal );
					}
					return false;
				}
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// Provides access to the style object this class uses to resolve css 
		/// </summary>
		public Style Style
		{
			get { return this.style; }
			set { this.style = value; }
		}


		/// <summary>
		/// Passes a single space as the line separator, so all declarations come out on one line
		/// inside the braces.
		/// </summary>
		private static String GetAttributesString( Style filteredStyle, WebControl control )
		{
			if ( filteredStyle == null || filteredStyle.IsEmpty() )
			{
				return string.Empty;
			}
			return utilityRender.GetClassAttributesString( filteredStyle, " ", control );
		}

		private String GetAttributesString( WebControl control )
		{
			if ( this.Style == null || this.Style.IsEmpty() )
			{
				return string.Empty;
			}

			// Filter the style to show just what is important for the attribute list.
			return GetAttributesString( GetFilteredStyle(), control );
		}

		/// <summary>
		/// A class counts as empty if it has no style, if its style is empty, or if an attribute
		/// list is set and none of the listed properties carries a value. For example, a style with
		/// only BackColor set and the list {"BorderColor","BorderStyle"} filters to nothing, so it
		/// is empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return
					( this.Style == null || this.Style.IsEmpty() ||  
					( this.AttributeList != null && this.GetFilteredStyle().IsEmpty() ) );
			}
		}

		/// <summary>
		/// Writes ".{prefix}{name} {declarations} " and skips the class entirely when the
		/// declarations are blank. For example, prefix "Box1" and name "ctl" give a rule for
		/// ".Box1ctl".
		/// </summary>
		public void WriteClass( String uniquePrefix, TextWriter writer, WebControl control )
		{
			String styles = GetAttributesString( control );
			if ( ( styles != null ) && ( styles.Length > 0 ) && ( styles.Trim().Length > 0 ) )
				writer.Write(
					StyleFormatString, 
					uniquePrefix + this.Name,
					styles
					);
		}
	}
}
