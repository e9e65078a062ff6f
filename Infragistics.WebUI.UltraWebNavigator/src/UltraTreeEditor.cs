/*
 * Design-time editor for UltraWebTree that casts the edited object, reads its FileUrl and reports
 * true in every case; the internal overload forwards with a null context.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>
	/// Design-time component editor of Web Tree. This is an internal class intended to be
	/// used by the product itself.
	/// </summary>
	internal class UltraTreeEditor : ComponentEditor
	{
		internal UltraTreeEditor()
		{
		}

		internal bool EditComponent(object o)
		{
			return EditComponent((ITypeDescriptorContext) null, o);
		}

		public override bool EditComponent( ITypeDescriptorContext desc, object o)
		{
			// An argument that is not an UltraWebTree makes this cast throw InvalidCastException.
			UltraWebTree webTree = (UltraWebTree)o;

			string fileName = webTree.FileUrl;
			if (fileName == null || fileName.Length == 0)
				return true;

			return true;
			
		}
	}
}
