/*
 * Contract for a runnable command that also reports a batch count.
 */
namespace ContourTool.Editor
{
    public interface ICommand
    {
        void Execute();
        int BatchCount { get; }
    }
}
