namespace Phoenix.Helpers.Winforms
{
    /// <summary>
    /// The result of a drag.
    /// </summary>
    public class DragResult
    {
    }
}
