using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Infragistics.WebUI.Design
{
	/// <summary>
	/// A control whose client-side events a designer can edit.
	/// </summary>
	public interface IGetClientSideEvents
	{
		string GetClientSideControlName();

		object GetClientSideEvents();
	}

	/// <summary>
	/// The XML namespace that editors use for the control's markup.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class IntellisenseTargetNamespaceAttribute : Attribute
	{
		public IntellisenseTargetNamespaceAttribute( string targetNamespace )
		{
		}
	}

	/// <summary>
	/// The arguments that a client-side event handler is called with.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ClientSideEventArgumentsAttribute : Attribute
	{
		public ClientSideEventArgumentsAttribute( string arguments )
		{
		}
	}

	/// <summary>
	/// Lets the user pick a file path in the property grid.
	/// </summary>
	public class FilePathUIEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			using ( OpenFileDialog dialog = new OpenFileDialog() )
			{
				dialog.FileName = value as string;
				if ( dialog.ShowDialog() == DialogResult.OK )
					return dialog.FileName;
			}
			return value;
		}
	}

	/// <summary>
	/// Lets the user enter a CSS class name in the property grid.
	/// </summary>
	public class ClassUIEditor : UITypeEditor
	{
	}
}
