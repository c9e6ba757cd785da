/*
 * Records a call as an index into one method registry shared by every instance, plus its
 * arguments, so Execute can replay it later.
 */
using System;

namespace ContourTool.Editor
{
    [Serializable]
    public class MethodCall
    {
        /// <summary>
        /// Static, so equal names share one index.
        /// </summary>
        private static MethodManager MethodManager = new MethodManager();
        private int Index;
        private object[] Args;

        public MethodCall(MethodInfo.MethodType method, params object[] args)
        {
            Index = MethodManager.GetIndex(method);
            Args = args;
        }

        public void Execute()
        {
            MethodManager.Execute(Index, Args);
        }
    }
}
