/// <summary>
/// The kinds of slow patch on the pitch.
/// </summary>
public enum SlowPatchType
{
    Mud,
    Snow,
    Rain
}
