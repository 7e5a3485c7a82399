/// <summary>
/// Base of the parameter blocks that are kept as XML files (diagnostics, profile states, the
/// device parameters).
/// </summary>
public class MyBlock
{
}
