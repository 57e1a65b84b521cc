/*
 * A collection of items that can be enumerated, added to and emptied.
 */
using System.Collections.Generic;

namespace Puzzler.Behavior
{
    public interface IDraggableGroup<T> : IEnumerable<T>
    {
        void Add(T obj);
        void Clear();
    }
}
