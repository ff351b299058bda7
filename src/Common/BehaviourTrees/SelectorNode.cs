/*
 * Tries children in order from the first each call, taking the first non-FAILURE status and
 * skipping the rest; all failing, or none, gives FAILURE.
 */
using UnityEngine;


namespace Common.BehaviourTrees {
	public class SelectorNode : CompositeNode{


		public SelectorNode(params Node[] nodes) : base(nodes){
		}

		public override void Update ()
		{
			for(int i = 0; i<children.Count;i++){
				Node node = children [i];
				node.Update ();
				if(node.status!=Status.FAILURE){
					status = node.status;
					return;				
				}
			}
			status = Status.FAILURE;
		}
	}
}
