using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;
using System.Web;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Sub-names that are appended to a CSS class name for a state.
	/// </summary>
	public class CSSClassSubNames
	{
		public enum State
		{
			Disabled,
		}
	}

	/// <summary>
	/// Named groups of option values that a renderer reads off a settings object and hands to the
	/// client.
	/// </summary>
	public class OptionSet
	{
		private Hashtable groups = new Hashtable();

		/// <summary>
		/// Reads the named properties of the source into the group, in the order given.
		/// </summary>
		public void SetOptions( string group, object source, params string[] names )
		{
			ListDictionary options = new ListDictionary();
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( source );
			foreach ( string name in names )
				options[name] = properties[name].GetValue( source );
			this.groups[group] = options;
		}

		/// <summary>
		/// The groups as a script object literal: {"group":{"name":"value",...},...}.
		/// </summary>
		public string ToJavaScript()
		{
			StringBuilder js = new StringBuilder( "{" );
			foreach ( DictionaryEntry group in this.groups )
			{
				if ( js.Length > 1 )
					js.Append( ',' );
				js.Append( HttpUtility.JavaScriptStringEncode( (string)group.Key, true ) ).Append( ":{" );
				string separator = "";
				foreach ( DictionaryEntry option in (ListDictionary)group.Value )
				{
					js.Append( separator ).Append( HttpUtility.JavaScriptStringEncode( (string)option.Key, true ) );
					js.Append( ':' ).Append( HttpUtility.JavaScriptStringEncode( System.Convert.ToString( option.Value ), true ) );
					separator = ",";
				}
				js.Append( '}' );
			}
			return js.Append( '}' ).ToString();
		}

		/// <summary>
		/// The sub-name that marks the state, or an empty string when the object is not in it.
		/// </summary>
		public string GetStateClassSubName( bool isInState, CSSClassSubNames.State state )
		{
			return isInState ? state.ToString() : string.Empty;
		}
	}

	/// <summary>
	/// Format strings for the XML that a renderer writes for the client.
	/// </summary>
	internal class NonDesignCharXmlStrings
	{
		/// <summary>
		/// {0} the element name, {1} its attributes.
		/// </summary>
		public string beginPropertyXml = "<{0}{1}>";

		/// <summary>
		/// {0} the element name.
		/// </summary>
		public string endXml = "</{0}>";
	}
}
