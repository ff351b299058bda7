using System.Collections.Generic;
using UnityEngine;

namespace Common.Managers
{
	/// <summary>
	/// Builds its modules once and fills each from the game's model, the text asset
	/// "Model" + modelVersion under Resources: one JSON object a line, whose "module" names the
	/// module it fills.
	/// </summary>
	public abstract class AbstractModelManager : Manager
	{
		[System.Serializable]
		class ModuleEntry
		{
			public string module;
		}

		protected AbstractModelManager()
		{
			List<ModelModule> modules = ConstructModelModules();
			TextAsset model = Resources.Load<TextAsset>("Model" + modelVersion);
			if (model == null)
			{
				Debug.LogError("No model " + modelVersion);
				return;
			}
			foreach (string line in model.text.Split('\n'))
			{
				if (line.Trim().Length == 0)
					continue;
				ModuleEntry entry = new ModuleEntry();
				JsonUtility.FromJsonOverwrite(line, entry);
				foreach (ModelModule module in modules)
				{
					if (module.GetType().Name == entry.module)
						JsonUtility.FromJsonOverwrite(line, module);
				}
			}
		}

		protected abstract List<ModelModule> ConstructModelModules();

		protected abstract int modelVersion { get; }
	}
}
