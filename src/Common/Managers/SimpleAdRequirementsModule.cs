using System.Collections.Generic;

namespace Common.Managers
{
	public class SimpleAdRequirementsModule : ModelModule
	{
		readonly List<string> contexts;

		public List<string> enabledContexts = new List<string>();

		public SimpleAdRequirementsModule(List<string> contexts)
		{
			this.contexts = contexts;
		}

		/// <summary>
		/// Only the contexts given to the constructor can be turned on by the model.
		/// </summary>
		public bool HasToShowAdForContext(string context)
		{
			return contexts.Contains(context) && enabledContexts.Contains(context);
		}
	}
}
