// Stand-in for Unity Visual Scripting (Unity.VisualScripting): its AddRange extension on collections.
using System.Collections.Generic;

namespace Unity.VisualScripting
{
    public static class XCollection
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items) collection.Add(item);
        }
    }
}
