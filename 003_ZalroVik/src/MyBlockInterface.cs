/// <summary>
/// Marks a class as a parameter block kept as an XML file.
/// </summary>
public interface MyBlockInterface
{
}
