/*
 * Renders a panel as a table: the opening tag carries the default class ahead of the author's own,
 * then comes a header row with an expand indicator image and the header text, then a content row
 * hidden while collapsed. Element ids are the control's ClientID with "_header", "_img" or
 * "_content" added. A CSS block that defines the default table and header classes is registered
 * with the page.
 */
using System.Web.UI;

namespace Infragistics.WebUI.Misc	
{
	internal class RenderUpLevelPanel : MiscRenderUpLevelBase
	{
		/// <summary>
		/// The default look of the panel and its header, shared by all panels on a page.
		/// </summary>
		private const string DefaultCss = "\r\n<style type=\"text/css\">\r\n.{0} {{border:1px solid #999999;}} .{1} {{cursor:pointer; background-color:#E0E0E0; font-weight:bold; padding:2px 4px;}}\r\n</style>";

		public RenderUpLevelPanel(WebPanel panel, bool designMode) : 
			base(panel, designMode)
		{
			htmlTag		= "table";
		}

		#region RenderBeginTag

		protected override void RenderBeginTag()
		{
			// The default class comes before the page author's own.
			string cssClass = this.holder.CssClass;
			// Trim drops the extra space when the author's class is empty. The author's value is
			// put back right after, so it stays unchanged in the control's state.
			this.holder.CssClass = ( this.CssDefault + " " + cssClass ).Trim();
			base.RenderBeginTag();
			this.holder.CssClass = cssClass;
		}
			
		#endregion //RenderBeginTag

		#region RenderHeader / RenderContent

		protected override void RenderHeader()
		{
			PanelHeader header = this.holder.Header;
			if ( ! header.Visible )
				return;

			bool expanded = this.holder.Expanded;
			this.writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			// HtmlTextWriter applies queued attributes to the next tag begun, so the id, class,
			// align and style here land on the td, not on the tr.
			this.writer.AddAttribute(HtmlTextWriterAttribute.Id, this.holder.ClientID + "_header");
			this.writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssDefault_Header);
			this.writer.AddAttribute(HtmlTextWriterAttribute.Align, header.TextAlignment.ToString().ToLower());
			// The header style follows the panel's state: the expanded appearance's style while
			// expanded, collapsedStyle otherwise.
			RenderNamedValue( "style", StyleText( expanded ? header.ExpandedAppearance.Style : header.collapsedStyle ) );
			this.writer.RenderBeginTag(HtmlTextWriterTag.Td);

			this.writer.AddAttribute(HtmlTextWriterAttribute.Id, this.holder.ClientID + "_img");
			this.writer.AddAttribute(HtmlTextWriterAttribute.Src, IndicatorUrl( expanded ));
			this.writer.AddAttribute(HtmlTextWriterAttribute.Align, "right");
			this.writer.RenderBeginTag(HtmlTextWriterTag.Img);
			this.writer.RenderEndTag();
			this.writer.Write( header.Text );

			this.writer.RenderEndTag();
			this.writer.RenderEndTag();
		}

		protected override void RenderContent()
		{
			// These attributes are queued before the tr begins, so the id and display:none apply
			// to the row itself.
			this.writer.AddAttribute(HtmlTextWriterAttribute.Id, this.holder.ClientID + "_content");
			// Collapsed, only the content row is hidden: the header stays, to expand it again.
			if ( ! this.holder.Expanded )
				this.writer.AddStyleAttribute("display", "none");
			this.writer.RenderBeginTag(HtmlTextWriterTag.Tr);

			this.holder.PanelStyle.AddAttributesToRender( this.writer, this.holder );
			this.writer.RenderBeginTag(HtmlTextWriterTag.Td);
			this.holder.RenderContentsInternal( this.writer );
			this.writer.RenderEndTag();

			this.writer.RenderEndTag();
		}

		#endregion //RenderHeader / RenderContent

		#region Registration of Client Side Libraries
		/// <summary>
		/// The class names formatted into the block are the same CssDefault and CssDefault_Header
		/// values that the table and the header cell carry.
		/// </summary>
		public override void RegisterAllCssClasses()
		{
			// Once per page, under a key made from the control type name.
			this.holder.Page.RegisterClientScriptBlock( this.holder.GetType().Name + "css",
				string.Format( DefaultCss, this.CssDefault, this.CssDefault_Header ) );
		}

		#endregion

	}
}
