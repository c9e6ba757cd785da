// The undo stacks of every Editor page to the same folders, and WinForms wants one thread at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
