using System;
using System.Xml;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>Placeholder for reading the tree from XML, which its own issue writes.</summary>
	internal partial class XmlRead
	{
		internal int ReadXmlDoc(bool readData, bool readStyles, XmlDocument doc, ProjectProps projectProps, RenderProps rp)
		{
			throw new NotImplementedException();
		}

		internal void TransformXmlDocIn(string xslFile, string dataUrl, ProjectProps projectProps, RenderProps rp)
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>Placeholder for writing the tree as XML, which its own issue writes.</summary>
	internal class XmlWrite
	{
		internal void WriteXmlDoc(bool writeData, bool writeStyles, XmlDocument doc, ProjectProps projectProps, RenderProps rp)
		{
			throw new NotImplementedException();
		}
	}
}
