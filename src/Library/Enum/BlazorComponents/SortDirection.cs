namespace Adviser.NetStd.Library.Enum.BlazorComponents
{
    /// <summary>
    /// Direction of a sort on a column.
    /// </summary>
    public enum SortDirection
    {
        Ascending,
        Descending
    }
}
