using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Xsl;
using Infragistics.WebUI.Util.Serialization;
using Infragistics.WebUI.WebControls;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>Reads the XML form: a root (Name, BrowserTarget), a Styles element of the node or item styles, and a Node or Item element each, nested, its settings as attributes.</summary>
	internal class XmlRead
	{
		/// <summary>Held while the tree or the menu switches the process-wide current directory to the application's folder and back.</summary>
		internal static readonly object CurrentDirectoryLock = new object();

		/// <summary>Reads the nodes and the styles that the flags ask for; returns the count of nodes read.</summary>
		internal int ReadXmlDoc(bool readData, bool readStyles, XmlDocument doc, ProjectProps projectProps, RenderProps rp)
		{
			XmlElement root = doc.DocumentElement;
			int count = 0;
			foreach (XmlNode child in root.ChildNodes)
			{
				if (readData && (child.Name == "Node" || child.Name == "Item"))
				{
					count += ReadNode((XmlElement)child, child.Name == "Item" ? (IList)rp.Items : rp.Nodes);
				}
				else if (readStyles && child.Name == "Styles")
				{
					foreach (XmlNode styleElement in child.ChildNodes)
					{
						object props = root.Name == "UltraWebMenu" ? (object)rp.MenuProps : rp.TreeProps;
						FieldInfo field = props.GetType().GetField(styleElement.Name);
						if (field != null)
						{
							Serializer.LoadPreset(field.GetValue(props), new StringReader(styleElement.OuterXml), false);
						}
					}
				}
			}
			if (readStyles && root.HasAttribute("BrowserTarget"))
			{
				projectProps.BrowserTarget = (BrowserTarget)Enum.Parse(typeof(BrowserTarget), root.GetAttribute("BrowserTarget"));
			}
			return count;
		}

		/// <summary>Adds the element's node (or the menu's item), with its children, to the nodes; returns how many were added.</summary>
		private static int ReadNode(XmlElement element, IList nodes)
		{
			object node = element.Name == "Item" ? (object)new Item() : new Node();
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(node);
			foreach (string name in node is Item ? XmlWrite.ItemAttributes : XmlWrite.NodeAttributes)
			{
				if (element.HasAttribute(name))
				{
					PropertyDescriptor property = properties[name];
					string value = element.GetAttribute(name);
					property.SetValue(node, property.PropertyType == typeof(object) ? value : property.Converter.ConvertFromInvariantString(value));
				}
			}
			nodes.Add(node);
			int count = 1;
			foreach (XmlNode child in element.ChildNodes)
			{
				if (child.Name == element.Name)
				{
					count += ReadNode((XmlElement)child, node is Item ? (IList)((Item)node).Items : ((Node)node).Nodes);
				}
			}
			return count;
		}

		/// <summary>Turns the XML at dataUrl (a relative name from the current directory) through the XSL file into the tree's form and reads its nodes and styles.</summary>
		internal void TransformXmlDocIn(string xslFile, string dataUrl, ProjectProps projectProps, RenderProps rp)
		{
			XslCompiledTransform transform = new XslCompiledTransform();
			transform.Load(xslFile);
			XmlDocument doc = new XmlDocument();
			using (XmlWriter writer = doc.CreateNavigator().AppendChild())
			{
				transform.Transform(dataUrl, writer);
			}
			ReadXmlDoc(true, true, doc, projectProps, rp);
		}
	}

	/// <summary>Writes the tree in the XML form that XmlRead reads.</summary>
	internal class XmlWrite
	{
		/// <summary>The node's settings that the XML form carries, as attributes of the same names.</summary>
		internal static readonly string[] NodeAttributes = { "Text", "Tag", "DataKey", "DataPath", "TargetUrl", "TargetFrame",
			"ImageUrl", "SelectedImageUrl", "CssClass", "Expanded", "Checked", "Enabled", "Key" };

		/// <summary>The menu item's settings that the XML form carries.</summary>
		internal static readonly string[] ItemAttributes = { "Text", "Tag", "DataKey", "DataPath", "TargetUrl", "TargetFrame",
			"ImageUrl", "CssClass", "Checked", "CheckBox", "Separator", "Enabled", "Key" };

		/// <summary>Writes the tree's root element, with the nodes and the styles that the flags ask for, into the document.</summary>
		internal void WriteXmlDoc(bool writeData, bool writeStyles, XmlDocument doc, ProjectProps projectProps, RenderProps rp)
		{
			XmlElement root = doc.CreateElement("UltraWebTree");
			root.SetAttribute("Name", rp.Name);
			doc.AppendChild(root);
			if (writeStyles)
			{
				root.SetAttribute("BrowserTarget", projectProps.BrowserTarget.ToString());
				XmlElement styles = doc.CreateElement("Styles");
				foreach (FieldInfo field in typeof(TreeProps).GetFields())
				{
					if (field.FieldType == typeof(Infragistics.WebUI.Shared.Style))
					{
						StringWriter text = new StringWriter();
						Serializer.SavePreset(field.GetValue(rp.TreeProps), text, "", "", PresetType.Style);
						XmlDocument preset = new XmlDocument();
						preset.LoadXml(text.ToString());
						XmlElement style = doc.CreateElement(field.Name);
						style.InnerXml = preset.DocumentElement.InnerXml;
						if (style.HasChildNodes)
						{
							styles.AppendChild(style);
						}
					}
				}
				root.AppendChild(styles);
			}
			if (writeData)
			{
				foreach (Node node in rp.Nodes)
				{
					WriteNode(node, root);
				}
			}
		}

		/// <summary>Writes the node's settings that differ from a new node's, then its children.</summary>
		private static void WriteNode(Node node, XmlElement parent)
		{
			XmlElement element = parent.OwnerDocument.CreateElement("Node");
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(node);
			Node plain = new Node();
			foreach (string name in NodeAttributes)
			{
				PropertyDescriptor property = properties[name];
				object value = property.GetValue(node);
				if (value != null && !value.Equals(property.GetValue(plain)))
				{
					element.SetAttribute(name, property.PropertyType == typeof(object) ? value.ToString() : property.Converter.ConvertToInvariantString(value));
				}
			}
			parent.AppendChild(element);
			foreach (Node child in node.Nodes)
			{
				WriteNode(child, element);
			}
		}
	}
}
