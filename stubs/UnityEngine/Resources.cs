// Stand-in for the engine (Unity): assets read from the Resources folder beside the program.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type) => throw new NotImplementedException(); // engine helper
        public static T[] LoadAll<T>(string path) where T : Object => throw new NotImplementedException(); // engine helper
    }
}
