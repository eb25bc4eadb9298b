namespace Portals.Static
{
    /// <summary>
    /// Ordered from the most to the least detailed; Log writes a message whose level is at or
    /// above Log.Level.
    /// </summary>
    public enum LogLevel
    {
        VERBOSE,
        DEBUG,
        INFO,
        WARNING,
        ERROR
    }
}
