/// <summary>
/// A widget whose tilt and left/right fill can be changed.
/// </summary>
public interface ITiltCutValueTransformable
{
}
