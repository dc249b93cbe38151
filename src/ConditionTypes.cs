/// <summary>
/// The kinds of level goal a Condition can hold.
/// </summary>
public enum ConditionTypes
{
    Collectable,
    Jump,
    Timer
}
