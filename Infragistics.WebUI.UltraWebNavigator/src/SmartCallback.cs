/*
 * Collects per-control output during a callback and packs it into one delimited reply string. The
 * constructor parses a query string of key~value pairs separated by | into Context. A control must
 * be registered with RegisterControl before a writer is requested for it, because each Get*Writer
 * call attaches its StringWriter only to a control that is already registered. EmitResponse then
 * walks the controls in registration order and writes each client ID together with the text
 * gathered in its writer.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Xml;
using System.Collections;
using Infragistics.WebUI.Shared;
using System.Globalization;


namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>
	/// INTERNAL class that handles parsing and processing the SmartCallback functionality.
	/// </summary>
	public class SmartCallback
	{
		#region PRIVATE VARIABLES
		private string	querystring;
		/// <summary>
		/// Pairs of (WebControl, StringWriter); Second stays null until a writer is requested for
		/// that control.
		/// </summary>
		private ArrayList registeredControls = new ArrayList();
		private Hashtable context = new Hashtable();
		#endregion

		#region CONSTRUCTORS
		public SmartCallback(string querystring)
		{
			this.querystring = querystring;
			ExtractContextValues(querystring);

		}
		#endregion

		#region RegisterControl
		public void RegisterControl(WebControl control)
		{
			registeredControls.Add(new Pair(control, null));
		}
		#endregion

		#region ExtractContextValues
		private void ExtractContextValues(string queryString)
		{
			// Example: "a~1|b~2" gives a→"1" and b→"2"; segments such as "c" or "d~e~f" do not
			// have exactly one ~ and are skipped.
			string[] arr = querystring.Split("|".ToCharArray());
    
			foreach (string str in arr)
			{
				string[] keyvalPair = str.Split("~".ToCharArray());
                
				if (keyvalPair.Length == 2)
				{
					string key = keyvalPair[0];
					string val = keyvalPair[1];
					// Hashtable.Add throws ArgumentException when a key repeats, so a duplicate
					// key makes the constructor fail.
					context.Add(key, val);
				}
			}
		}
		#endregion

		#region EmitResponse
		public string EmitResponse()
		{
			StringWriter outStream = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
			// The reply reads 111 _ig_start[ ... ]_ig_end; with two controls the part between the
			// brackets is [["id1"],["text1"]],[["id2"],["text2"]].
			outStream.Write("111 _ig_start[");
			bool firstOne = true;
			foreach (Pair registeredItem in registeredControls)
			{
				if (!firstOne)
					outStream.Write(",");
				firstOne = false;
				WebControl control = (WebControl)registeredItem.First;
				outStream.Write("[[\"" + control.ClientID + "\"],[\"");
				StringWriter stringWriter = (StringWriter)registeredItem.Second;
				string response = "";
				// A registered control with no writer still gets an entry, with empty text.
				if (stringWriter != null)
				{
					// We need to massage the output string to remove invalid repeating \" chars
					response = stringWriter.GetStringBuilder().ToString();
					// Double quotes become ^ and line breaks are dropped so the text cannot close
					// the surrounding quoted string or split the reply across lines.
					response = response.Replace("\"", "^");
					response = response.Replace("\r\n", "");
					response = response.Replace("\n", "");
				}
				outStream.Write(response);
				outStream.Write("\"]]");
			}
			outStream.Write("]_ig_end");
			outStream.Flush();
			return outStream.GetStringBuilder().ToString();
		}
		#endregion

		#region GetXmlWriter
		public XmlTextWriter GetXmlWriter(WebControl control)
		{
			if (control == null)
				throw new Exception("SmartCallback.GetXmlWriter must have a WebControl reference to associate with it.");
			StringWriter stringWriter = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
			XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
			// The XmlTextWriter writes into this StringWriter, and EmitResponse reads that
			// StringWriter later.
			AddWriterToList(control, stringWriter);
			return xmlWriter;
		}
		#endregion

		#region GetHtmlTextWriter
		public HtmlTextWriter GetHtmlTextWriter(WebControl control)
		{
			if (control == null)
				throw new Exception("SmartCallback.GetXmlWriter must have a WebControl reference to associate with it.");
			StringWriter stringWriter = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
			HtmlTextWriter htmlTextWriter = new HtmlTextWriter(stringWriter);
			AddWriterToList(control, stringWriter);
			return htmlTextWriter;
		}
		#endregion

		#region GetStringWriter
		public StringWriter GetStringWriter(WebControl control)
		{
			if (control == null)
				throw new Exception("SmartCallback.GetXmlWriter must have a WebControl reference to associate with it.");
			StringWriter stringWriter = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
			AddWriterToList(control, stringWriter);
			return stringWriter;
		}
		#endregion

		#region AddWriterToList
		/// <summary>
		/// Returns false and leaves the writer unattached when the control was not registered; a
		/// second request for the same control replaces the earlier writer, so only the last one is
		/// emitted.
		/// </summary>
		private bool AddWriterToList(WebControl control, StringWriter stringWriter)
		{
			foreach (Pair controlWriterPair in registeredControls)
			{
				WebControl ctrl = (WebControl)controlWriterPair.First;
				if (ctrl == control)
				{
					controlWriterPair.Second = stringWriter;
					return true;
				}
			}
			return false;
		}
		#endregion

		public Hashtable Context{get{return context;}}



	}
}
