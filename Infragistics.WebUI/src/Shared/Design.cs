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

	/// <summary>
	/// Marks a property whose editing switches a designer to its design view.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class SwitchToDesignViewAttribute : Attribute
	{
		public SwitchToDesignViewAttribute( bool switchToDesignView )
		{
		}
	}

	/// <summary>A control that designer plug-ins can work with.</summary>
	public interface IPlugInConsumer
	{
	}

	/// <summary>A control that gives a designer its own design-time markup.</summary>
	public interface IProvideDesignTimeHtml
	{
	}

	/// <summary>A control that a designer's navigation bar can edit.</summary>
	public interface ICanEditNavBar
	{
	}

	/// <summary>A control whose styles a designer can resolve.</summary>
	public interface IResolveStyles
	{
	}
}
