using System;
using System.Collections.Generic;

namespace Common.Managers
{
	/// <summary>
	/// Base of the game's managers: Get gives the one instance of each, made on first use.
	/// </summary>
	public abstract class Manager
	{
		static readonly Dictionary<Type, Manager> managers = new Dictionary<Type, Manager>();

		public static T Get<T>() where T : Manager, new()
		{
			Manager manager;
			if (!managers.TryGetValue(typeof(T), out manager))
			{
				manager = new T();
				managers[typeof(T)] = manager;
			}
			return (T)manager;
		}
	}
}
