/*
 * Cycles through its children endlessly, updating one per call and moving on once it stops
 * RUNNING; its own status stays RUNNING.
 */
using UnityEngine;


namespace Common.BehaviourTrees {
	public class LoopNode : CompositeNode{
		int currentNodeIndex;
		public LoopNode (params Node[] nodes) : base(nodes){
			status = Status.RUNNING;
		}
		public override void Update ()
		{
			if(currentNodeIndex==children.Count)
				currentNodeIndex = 0;
			Node node = children [currentNodeIndex];
			node.Update ();
			if(node.status!=Status.RUNNING){
				currentNodeIndex++;
			}
		}
	}
}
