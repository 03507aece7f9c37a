// Stand-in for SerializableDictionary: dictionaries that Unity can serialize; here plain dictionaries.
using System.Collections.Generic;

namespace SerializableDictionary
{
    public class SerializableDictionary
    {
        public class Storage<T> { }
    }

    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue> { }

    public class SerializableDictionary<TKey, TValue, TValueStorage> : Dictionary<TKey, TValue> { }
}
