/*
 * Compile-time constants naming related assemblies and the string resource base, for use in
 * attributes such as the panel's designer reference.
 */
using System;

internal class AssemblyRef
{
	/// <summary>
	/// Every assembly name below ends with this same version, culture and key suffix.
	/// </summary>
	private const string AssemblyVersionString = "Version=6.1.20061.28, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";


	/// <summary>
	/// A constant may use one declared further down, so this becomes the designer type name
	/// followed by the full designer assembly name.
	/// </summary>
	public const string PanelDesigner = "Infragistics.WebUI.Misc.Design.PanelDesigner, " + AssemblyRef.DesignerAssembly;

	/// <summary>
	/// The fully qualified assembly name of the design time components.
	/// </summary>
	public const string DesignerAssembly = "Infragistics.WebUI.Misc.v6.1.Design, " + AssemblyVersionString;

	/// <summary>
	/// The fully qualified assembly name of the Design namespace (NetAdvantage for .NET).
	/// </summary>
	public const string Design = "Infragistics.WebUI.Design.v6.1, " + AssemblyVersionString;


	/// <summary>
	/// The fully qualified SR base name (NetAdvantage for .NET).
	/// </summary>
	public const string BaseResourceName = "Infragistics.WebUI.Misc.Strings";

}
