using System.Management;
using System.Windows;

namespace ObreVik
{   
    /// <summary>
    /// Possible types of recommendations
    /// </summary>
    public enum RecommendationType
    {
        /// <summary>
        /// Should be set
        /// </summary>
        recommended = 0b0001,

        /// <summary>
        /// Confirm before setting
        /// </summary>
        limited = 0b0010,

        /// <summary>
        /// Can cause problems
        /// </summary>
        critical = 0b0100
    }
}
