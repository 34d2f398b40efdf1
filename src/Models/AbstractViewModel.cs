namespace Adviser.NetStd.Blazor.Models
{
    /// <summary>
    /// Base of every item shown by the components: an item is known by its Id.
    /// </summary>
    public abstract class AbstractViewModel
    {
        /// <summary>
        /// Get or Set the identifier of the item
        /// </summary>
        public string Id { get; set; }
    }
}
