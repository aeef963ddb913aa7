/// <summary>
/// Five movement states of a character: idle, walking, jumping, going down and going up.
/// </summary>
public enum CharacterState
{
	IDLE,
	WALKING,
	JUMPING,
	GOING_DOWN,
	GOING_UP
}
