namespace Adviser.NetStd.Library.Enum.BlazorComponents
{
    /// <summary>
    /// How the entries of a checkbox list are laid out.
    /// </summary>
    public enum CheckboxDirection
    {
        Vertical,
        Horizontal
    }
}
