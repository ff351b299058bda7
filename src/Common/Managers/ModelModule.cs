namespace Common.Managers
{
	/// <summary>
	/// One part of the game's model; its public fields are filled from the model's line for it.
	/// </summary>
	public abstract class ModelModule
	{
	}
}
