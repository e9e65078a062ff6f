/*
 * Rebuilds a node tree from a serialized state string made of entries shaped
 * address=text|expanded<%;, where the address is underscore-separated. getAddressComponents reads
 * one entry at loadIndex. LoadNodes places each node by comparing the address length with the
 * current depth, recursing to go down and climbing through parent collections to go up.
 * NodeFromAddress follows a 1-based address from the top nodes.
 */
using System;
using System.Collections;
using Infragistics.WebUI.Shared;



namespace Infragistics.WebUI.UltraWebNavigator
{
	internal class Utility
	{
		/// <summary>
		/// Read cursor into the state string; it only moves forward, so one instance reads one
		/// string once.
		/// </summary>
		private int loadIndex = 0;

		private bool LoadNodes( Nodes nodes, string state, 
			int level, ArrayList arrayList, Nodes topNodes)
		{
			while (true)
			{
				string nodeValue = getAddressComponents(state, arrayList);
		
				if (nodeValue == null)
					return false;

				string[] arraynode = nodeValue.Split('|');
				string text = null;
				string expanded = null;
				// A value without exactly one | leaves text null and the node collapsed.
				if (arraynode.Length == 2)
				{
					text = arraynode[0];
					expanded = arraynode[1];
				}

				Node node  = new Node( text, null );

				if (expanded == "1")
					node.Expanded = true;
				else
					node.Expanded = false;

				if (arrayList.Count == level)
					nodes.Add(node);
				else if (arrayList.Count > level)
				{	
					int count = nodes.Count;
					// An address deeper than the current level with no earlier node at this level
					// has no parent to attach to, so it throws.
					if (count == 0)
						throw new Exception();
					else
					{
						Node lastNode = nodes[count - 1];
						lastNode.Nodes.Add(node);
						if (LoadNodes(lastNode.Nodes, state, level + 1, arrayList, topNodes))
							continue;
						else if (arrayList.Count < level)
						{
							return false;
						}
					}
				}
				else if (arrayList.Count < level)
				{
					// Climbs one collection for each missing component; for example, depth 4 with
					// a 2-component address goes up twice.
					int levelsUp = level - arrayList.Count;
					Nodes currentNodes = nodes;
					for (int i = 1; i <= levelsUp; i++)
					{
						Node n = currentNodes.OwnerNode;	
						Node p = n.Parent;
						if (p == null)
							currentNodes = topNodes;
						else
							currentNodes = p.Nodes;
					}
					currentNodes.Add(node);
					return false;
				}
			}
		}

		private string getAddressComponents(string state, ArrayList arrayList)
		{

			string nodeValue;
			int index1 = state.IndexOf("=",loadIndex);
			if (index1 == -1)
				return null;
			arrayList.Clear();
			string components = state.Substring(loadIndex, index1 - loadIndex);
			string[] componentsArray = components.Split('_');
			arrayList.AddRange(componentsArray);
			// The value runs from just after = up to the next <%; and loadIndex then skips the
			// three delimiter characters.
			loadIndex = state.IndexOf("<%;",loadIndex);
			if ( loadIndex == -1)
				return null;

			index1++;
			nodeValue = state.Substring(index1, loadIndex - index1);
			loadIndex += 3;
			return nodeValue;
		}

		protected Node NodeFromAddress( string address, Nodes topNodes )
		{
			string[] addressComponents = address.Split("_".ToCharArray());
			int length = addressComponents.Length;
			Nodes nodes = topNodes;
			Node node = null;
			for( int i = 1; i < length; ++i )
			{
				// Components after the first are 1-based, so "0_2_1" picks topNodes[1].Nodes[0]; a
				// one-component address returns null.
				int index = Convert.ToInt16( addressComponents[ i ] ) - 1;
				if( index < 0 || index >= nodes.Count )
					return null;
				node = nodes[index];
				if (node == null)
					return null;
				nodes = node.Nodes;
			}
			return node;
		}
	}
}
