using UnityEngine;

/// <summary>
/// Holds the current state and the game time at which it began.
/// </summary>
public class CharacterStateManager<T>
{
	public T CurrentState { get; private set; }

	private float StartTime;

	public CharacterStateManager (T initialState)
	{
		ChangeState (initialState, null);
	}

	/// <summary>
	/// Sets the state and restarts its time; onChanged, when given, runs after the change.
	/// </summary>
	public void ChangeState (T state, System.Action onChanged)
	{
		CurrentState = state;
		StartTime = Time.time;
		if (onChanged != null) {
			onChanged ();
		}
	}

	public float TimeSinceStart ()
	{
		return Time.time - StartTime;
	}
}
