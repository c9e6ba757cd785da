/*
 * Wraps a delegate that takes a params object array and gives it a name built from its reflected
 * type and method name. That name is both the equality test and the key of MethodCollection, so
 * delegates sharing a type and method name count as one entry.
 */
using System;
using System.Collections.ObjectModel;

namespace ContourTool.Editor
{
    /// <summary>
    /// Hold statically reflected info about a method
    /// </summary>
    [Serializable]
    public class MethodInfo : IEquatable<MethodInfo>
    {
        public string Name;
        public MethodType Method;

        public MethodInfo(MethodType method)
        {
            if (method.Method.ReflectedType != null)
            {
                // For example, method Redo reflected on type ContourTool.Editor.Foo is named
                // "ContourTool.Editor.Foo.Redo".
                Name = String.Format("{0}.{1}", method.Method.ReflectedType.ToString(), method.Method.Name);
            }
            else
            {
                Name = method.Method.Name;
            }
            Method = method;
        }

        /// <summary>
        /// The delegate's target object is ignored, so calls to the same method on different
        /// instances compare equal.
        /// </summary>
        public bool Equals(MethodInfo other)
        {
            return Name == other.Name;
        }

        public delegate void MethodType(params object[] args);
    }

    /// <summary>
    /// List of MethodInfos keyed by the method name
    /// </summary>
    public class MethodCollection : KeyedCollection<string, MethodInfo>
    {
        public MethodCollection() { }
        protected override string GetKeyForItem(MethodInfo item)
        {
            return item.Name;
        }
    }
}
