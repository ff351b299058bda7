using UnityEngine;

//Main class of every node

namespace Common.BehaviourTrees {
	/// <summary>
	/// A new node reports SUCCESS until its first Update changes it.
	/// </summary>
	public abstract class Node {
		public Status status{get;protected set; }
		public Node(){
			status = Status.SUCCESS;
		}

		public abstract void Update ();
	}

}
