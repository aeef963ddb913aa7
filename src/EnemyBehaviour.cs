/*
 * An enemy that walks in its facing direction and, while rising from a trampoline, leaves at a
 * randomly chosen exit. Each bounce draws SelectedExit at random, and each rising step adds the
 * side platforms seen to ExitCount. Once ExitCount reaches SelectedExit, the enemy takes the next
 * exit offered.
 */
using UnityEngine;

public class EnemyBehaviour : CharacterMovement {

	public int ExitCount = 0;
	public int LastCount = 0;
	public int SelectedExit = 0;

	Vector3 InitialPosition;

	protected override void Start()
	{
		base.Start();
		InitialPosition = this.transform.position;
	}

	public void RestartPosition()
	{
		this.transform.position = InitialPosition;
	}

	bool RandomExit(){
		if (CurrentState.CurrentState == CharacterState.GOING_UP) {
			if (ExitCount >= SelectedExit) {
				// With one platform in view the exit is taken. With two, a coin flip either picks
				// right or sets LastCount to 1, so the left query that follows accepts.
				if (LastCount == 1) {
					return true;
				}
				if (LastCount == 2) {
					int op = Random.Range (0, 2);

					if (op == 0) {
						return true;
					} else {
						LastCount = 1;
						return false;
					}
				}
				Debug.LogWarning ("Should not happen... never never never!!!"); 
			} else {
				return false;
			}
		}
		return true;
	}

	protected override void BounceAndGoUp(Collider2D trampolineCollider)
	{
        base.BounceAndGoUp (trampolineCollider);
		ExitCount = 0;
		// 9999 keeps exits closed when the trampoline has no counter. Otherwise a value from 1 to
		// NumberOfExits + 1 is drawn, because the int form of Random.Range excludes its upper
		// bound.
		SelectedExit = 9999;
		TrampolineCountExits counter = trampolineCollider.gameObject.GetComponent<TrampolineCountExits> ();
		if (counter == null) {
			Debug.LogWarning (trampolineCollider.name + " does not have a TrampolineCountExits component");
			return;
		}
		this.SelectedExit = Random.Range (1, counter.NumberOfExits + 2);

	}

	protected override void ProcessPreState()
	{
		if (CurrentState.CurrentState == CharacterState.GOING_UP) {
			LastCount = 0;
			if (hasPlatformRight ()) {
				LastCount++;
				ExitCount++;
			}
			if (hasPlatformLeft ()) {
				LastCount++;
				ExitCount++;
			}
		}

	}
		
	override protected bool WantToMoveRight()
	{
		if (CurrentState.CurrentState == CharacterState.IDLE ||
			CurrentState.CurrentState == CharacterState.WALKING) {
			return Direction == 1;
		}
		return this.RandomExit ();
	}

	override protected bool WantToMoveLeft()
	{
		if (CurrentState.CurrentState == CharacterState.IDLE ||
			CurrentState.CurrentState == CharacterState.WALKING) {
			return (Direction == -1);
		}
		return this.RandomExit ();
	}
}
