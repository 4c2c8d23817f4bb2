/// <summary>
/// How a pass finds its receiver: one in the view cone, one close by, or none.
/// </summary>
public enum PassType
{
    None,
    Directional,
    Local
}
