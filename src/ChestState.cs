/// <summary>
/// Closed casts to 0 and Opened to 1, matching false and true.
/// </summary>
public enum ChestState
{
    // true if the chest is opened
    Closed,     // false
    Opened      // true
}
