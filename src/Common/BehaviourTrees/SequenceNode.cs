/*
 * Runs children in order each call, stopping at and copying the first non-SUCCESS status; all
 * succeeding, or none, gives SUCCESS.
 */
using UnityEngine;


namespace Common.BehaviourTrees {
	public class SequenceNode : CompositeNode{


		public SequenceNode(params Node[] nodes) : base(nodes){
		}

		public override void Update ()
		{
			for(int i = 0; i<children.Count;i++){
				Node node = children [i];
				node.Update ();
				if(node.status!=Status.SUCCESS){
					status = node.status;
					return;				
				}
			}
			status = Status.SUCCESS;
		}
	}
}
