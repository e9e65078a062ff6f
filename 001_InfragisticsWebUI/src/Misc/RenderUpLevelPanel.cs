using System.Web.UI;

namespace Infragistics.WebUI.Misc	
{
	internal class RenderUpLevelPanel : MiscRenderUpLevelBase
	{
		public RenderUpLevelPanel(WebPanel panel, bool designMode) : 
			base(panel, designMode)
		{
			htmlTag		= "table";
		}

		#region RenderBeginTag

		protected override void RenderBeginTag()
		{
			string value = null;
			// The panel table is hidden while collapsed. When expanded the display
			// value is left unset so that the inner table controls the visibility.
			if ( ! this.holder.Expanded )
				value = "none";

			this.writer.AddStyleAttribute("display", value);

			this.writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
			this.writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");

			base.RenderBeginTag();
		}
			
		#endregion //RenderBeginTag


		#region Registration of Client Side Libraries
		public override void RegisterAllCssClasses()
		{
		}

		#endregion

	}
}
