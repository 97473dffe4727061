namespace Phoenix.Helpers.Winforms
{
    /// <summary>
    /// Form parameters used in the drag icon generation.
    /// </summary>
    public class FormParameters
    {
    }
}
