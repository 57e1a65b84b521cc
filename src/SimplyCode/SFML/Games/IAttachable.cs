using System.Collections.Generic;

namespace SimplyCode.SFML.Games
{
    // Marks an object as attachble to the given type (e.g. our element)
    public interface IAttachable<T>
    {
        /// <summary>
        /// Joins other to this object; Attached lists what has been joined.
        /// </summary>
        void Attach(T other);
        IEnumerable<T> Attached { get; }
    }
}
