/// <summary>
/// A sprite whose four corner vertices can be offset.
/// </summary>
public interface ISpriteVertexTransfomable
{
}
