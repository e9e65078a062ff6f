using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebNavigator
{
	/// <summary>A node of the tree, with its own child nodes.</summary>
	[ParseChildren(true)]
	public class Node : NavItemBase
	{
		private Nodes nodes;
		internal Nodes collection;

		public Node()
		{
		}

		public Node(string text, object tag) : base(text, tag)
		{
		}

		public string SelectedImageUrl { get; set; }
		public bool Expanded { get; set; }

		/// <summary>The child nodes.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public Nodes Nodes
		{
			get { return nodes ?? (nodes = new Nodes(this)); }
		}

		/// <summary>The parent node; null for a root node.</summary>
		[Browsable(false)]
		public Node Parent
		{
			get { return collection == null ? null : collection.OwnerNode; }
		}

		/// <summary>The parent node, as the code that walks up the tree reads it.</summary>
		[Browsable(false)]
		public object Owner
		{
			get { return Parent; }
		}

		[Browsable(false)]
		public bool HasNodes
		{
			get { return nodes != null && nodes.Count > 0; }
		}

		[Browsable(false)]
		public Node FirstNode
		{
			get { return HasNodes ? nodes[0] : null; }
		}

		/// <summary>The depth of the node, 0 at the root level.</summary>
		[Browsable(false)]
		public int Level
		{
			get { return Parent == null ? 0 : Parent.Level + 1; }
		}

		/// <summary>The node's position among its siblings.</summary>
		[Browsable(false)]
		public int Index
		{
			get { return collection == null ? -1 : collection.IndexOf(this); }
		}

		/// <summary>The id that GetNodeFromId resolves: "T" then each 1-based position, e.g. "T_2_3".</summary>
		public string GetIdString()
		{
			string id = "";
			for (Node node = this; node != null; node = node.Parent)
			{
				id = "_" + (node.Index + 1) + id;
			}
			return "T" + id;
		}

		/// <summary>Sets the path of the node in its data source.</summary>
		public void SetDataPath(string dataPath)
		{
			DataPath = dataPath;
		}

		/// <summary>The node and its children as view state.</summary>
		internal object SaveState()
		{
			object[] children = new object[HasNodes ? nodes.Count : 0];
			for (int i = 0; i < children.Length; i++)
			{
				children[i] = nodes[i].SaveState();
			}
			return SaveShared(SelectedImageUrl, Expanded, children);
		}

		/// <summary>A node made from the view state that SaveState wrote.</summary>
		internal static Node FromState(object state)
		{
			object[] s = (object[])state;
			Node node = new Node();
			node.LoadShared(s);
			node.SelectedImageUrl = (string)s[Shared];
			node.Expanded = (bool)s[Shared + 1];
			foreach (object child in (object[])s[Shared + 2])
			{
				node.Nodes.Add(FromState(child));
			}
			return node;
		}
	}

	/// <summary>The child nodes of a node, or the tree's root nodes.</summary>
	public class Nodes : CollectionBase
	{
		private Node ownerNode;

		public Nodes()
		{
		}

		public Nodes(Node ownerNode)
		{
			this.ownerNode = ownerNode;
		}

		/// <summary>The node that holds this collection; null for the root level.</summary>
		public Node OwnerNode
		{
			get { return ownerNode; }
		}

		public Node this[int index]
		{
			get { return (Node)List[index]; }
		}

		public int Add(Node node)
		{
			return List.Add(node);
		}

		public void Insert(int index, Node node)
		{
			List.Insert(index, node);
		}

		public void Remove(Node node)
		{
			List.Remove(node);
		}

		public int IndexOf(Node node)
		{
			return List.IndexOf(node);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((Node)value).collection = this;
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((Node)value).collection = null;
		}

		protected override void OnClear()
		{
			foreach (Node node in List)
			{
				node.collection = null;
			}
		}

		/// <summary>Called as the tree takes its nodes; the nodes need nothing of the tree, each knowing its collection from the insert.</summary>
		public void setControl(UltraWebTree control)
		{
		}

		/// <summary>The first node below this level after startAfter whose text (when given) or tag equals the one sought.</summary>
		public Node Search(string text, object tag, Node startAfter, bool caseSensitive)
		{
			NodeEnumerator e = new NodeEnumerator(this, startAfter);
			while (e.MoveNext())
			{
				Node node = (Node)e.Current;
				if (text != null ? Equal(text, node.Text, caseSensitive) : tag.Equals(node.Tag))
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>The first node below this level after startAfter whose TargetUrl equals url.</summary>
		public Node SearchByTargetURL(string url, Node startAfter, bool caseSensitive)
		{
			NodeEnumerator e = new NodeEnumerator(this, startAfter);
			while (e.MoveNext())
			{
				Node node = (Node)e.Current;
				if (Equal(url, node.TargetUrl, caseSensitive))
				{
					return node;
				}
			}
			return null;
		}

		private static bool Equal(string a, string b, bool caseSensitive)
		{
			return string.Compare(a, b, !caseSensitive, System.Globalization.CultureInfo.CurrentCulture) == 0;
		}
	}

	/// <summary>Walks all nodes depth first, parents before their children.</summary>
	public class NodeEnumerator : NavEnumerator
	{
		public NodeEnumerator(UltraWebTree tree) : this(tree.Nodes, null)
		{
		}

		/// <summary>Walks the nodes below the level, from just after startAfter when it is given.</summary>
		public NodeEnumerator(Nodes nodes, Node startAfter) : base(nodes, node => ((Node)node).HasNodes ? ((Node)node).Nodes : null, startAfter)
		{
		}
	}
}
