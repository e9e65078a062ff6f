using System;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// A control that another control (a grid cell, for one) can use to edit and render its values.
	/// </summary>
	public interface IProvidesEmbeddableEditor
	{
		/// <summary>
		/// The server ID of the editor.
		/// </summary>
		string EditorID { get; }

		/// <summary>
		/// The ID of the editor's object on the client.
		/// </summary>
		string EditorClientID { get; }

		bool CanEditType( Type type );

		bool CanRenderType( Type type );

		/// <summary>
		/// The value as the editor shows it.
		/// </summary>
		string RenderValue( object value );
	}
}
