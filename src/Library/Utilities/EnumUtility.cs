using System.ComponentModel;
using System.Reflection;

namespace Adviser.NetStd.Library.Utilities
{
    /// <summary>
    /// Texts of enum members.
    /// </summary>
    public static class EnumUtility
    {
        /// <summary>
        /// The member's [Description] text when it has one, else its name.
        /// </summary>
        public static string StringValueOf(System.Enum value)
        {
            var name = value.ToString();
            var description = value.GetType().GetField(name)?.GetCustomAttribute<DescriptionAttribute>();
            return description?.Description ?? name;
        }
    }
}
