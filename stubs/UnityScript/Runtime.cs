// Small replacement for the UnityScript runtime piece the scripts call (not the real runtime).
using System;
using System.Collections;

namespace UnityScript.Lang
{
    // UnityScript's growable array of objects.
    public class Array : CollectionBase
    {
        public Array() { }
        public Array(string[] items) { foreach (string s in items) InnerList.Add(s); }
        public int length { get { return InnerList.Count; } }
        public void Add(object item) { InnerList.Add(item); }
        public void Remove(object item) { InnerList.Remove(item); }
        // Setting past the end grows the array, as UnityScript does.
        public object this[int index]
        {
            get { return InnerList[index]; }
            set { while (InnerList.Count <= index) InnerList.Add(null); InnerList[index] = value; }
        }
        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, InnerList.Count);
            InnerList.CopyTo(result, 0);
            return result;
        }
    }
}
