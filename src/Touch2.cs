/// <summary>
/// Touch for objects with a 2D collider.
/// </summary>
public class Touch2 : Touch
{
}
