/*
 * Turns delegates into integer indices, then names or invokes them by index. Entries are only ever
 * added, so a returned index keeps pointing at the same entry.
 */
using System;

namespace ContourTool.Editor
{
    [Serializable]
    public class MethodManager
    {
        private MethodCollection MethodInfos = new MethodCollection();

        /// <summary>
        /// Returns method index, and registers a method if it does not exist
        /// </summary>
        public int GetIndex(MethodInfo.MethodType method)
        {
            var m = new MethodInfo(method);
            // Contains matches by name, so the delegate registered first under a name is the one
            // Execute calls.
            if (!MethodInfos.Contains(m))
            {
                MethodInfos.Add(m);
            }
            return MethodInfos.IndexOf(m);
        }

        public string GetName(int methodIndex)
        {
            return MethodInfos[methodIndex].Name;
        }

        public void Execute(int methodIndex, object[] methodArgs)
        {
            MethodInfos[methodIndex].Method(methodArgs);
        }
    }
}
