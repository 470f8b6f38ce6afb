// Stand-in of UnityScript's Array, for running the game's scripts here.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        List<object> _items = new List<object>();

        public void Add(object value) { _items.Add(value); }

        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }
}
