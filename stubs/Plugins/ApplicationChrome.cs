// Stand-in for the ApplicationChrome plugin (Android status/navigation bars; the device can't be had here); only the members src/ calls.
public static class ApplicationChrome
{
    public enum States { Unknown, Visible, VisibleOverContent, TranslucentOverContent, Hidden }

    // Keeps the state it is given.
    public static States navigationBarState { get; set; } = States.Unknown;
}
