/// <summary>
/// Abstract base requiring each derived type to supply IsLoaded and Init.
/// </summary>
public abstract class RefBase
{
    public abstract bool IsLoaded { get; }

    public abstract void Init();
}
