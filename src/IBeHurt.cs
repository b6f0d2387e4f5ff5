/// <summary>
/// Anything that a bottle or a stomp can hit.
/// </summary>
public interface IBeHurt
{
    void BeHurt();
}
