/*
 * Updates all children each call; it reports SUCCESS only while every child is still RUNNING, and
 * FAILURE once any finishes either way.
 */
using UnityEngine;


namespace Common.BehaviourTrees {
	public class ParallelNode : CompositeNode{
		public ParallelNode(params Node[] nodes) : base(nodes){

		}
		public override void Update ()
		{
			bool isSuccess = true;
			for(int i = 0; i<children.Count;i++){
				Node node = children [i];
				node.Update ();
				if(node.status!=Status.RUNNING)
					isSuccess = false;
			}
			status = isSuccess ? Status.SUCCESS : Status.FAILURE;
		}
	}

}
