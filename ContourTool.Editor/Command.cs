/*
 * Wraps one recorded method call with its arguments so it can be marked serializable, carry a
 * batch size and be replayed later through Execute.
 */
using System;

namespace ContourTool.Editor
{
    [Serializable]
    public class Command : ICommand
    {
        private MethodCall MethodCall;

        public int BatchCount { get; private set; }

        public Command(int batchCount, MethodInfo.MethodType method, params object[] args)
        {
            BatchCount = batchCount;
            MethodCall = new MethodCall(method, args);
        }

        public void Execute()
        {
            MethodCall.Execute();
        }
    }
}
