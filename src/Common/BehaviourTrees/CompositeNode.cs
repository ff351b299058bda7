/*
 * Base for nodes with an ordered child list, kept in constructor order, with Add appending after
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common.BehaviourTrees {
	public abstract class CompositeNode : Node{
		protected List<Node> children = new List<Node>();

		public CompositeNode(params Node[] nodes){
			foreach(Node node in nodes){
				children.Add (node);
			}
		}

		public void Add(params Node[] nodes){
			foreach(Node node in nodes){
				children.Add (node);
			}
		}
	}

}
