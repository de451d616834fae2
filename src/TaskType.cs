/// <summary>
/// Task kinds; Health reports each counted kill as Kill.
/// </summary>
public enum TaskType
{
    None,
    Kill
}
