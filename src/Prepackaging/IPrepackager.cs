using System.Collections.Generic;

namespace Puzzler.Prepackaging
{
    /// <summary>
    /// Source of ready-made puzzle categories.
    /// </summary>
    public interface IPrepackager
    {
        /// <summary>
        /// Loads the prepackaged categories
        /// </summary>
        /// <returns></returns>
        IEnumerable<PrepackagedCategory> Load();
    }
}
