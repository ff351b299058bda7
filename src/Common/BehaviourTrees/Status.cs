/*
 * Three behaviour-tree result values: SUCCESS, FAILURE and RUNNING.
 */
namespace Common.BehaviourTrees
{	
	public enum Status
	{
		SUCCESS,
		FAILURE,
		RUNNING,
	}
}
