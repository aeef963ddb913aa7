/// <summary>
/// Something that knocks down a character standing in it while IsKnockingOff is true.
/// </summary>
public interface KnockOffBehaviour
{
	bool IsKnockingOff ();
}
