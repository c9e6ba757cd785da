/*
 * Keeps undo and redo histories of replayable commands in two disk-backed stacks that page every
 * 10 commands to TempFolder. Callers record inverse operations with PushUndo or PushRedo; Undo and
 * Redo pop one batch and run it, but never move commands between stacks themselves, so the
 * executed code must push whatever should be reversible. CanUndo and CanRedo mirror whether each
 * stack is non-empty and raise their change events only on transitions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ContourTool.Editor
{
    public class UndoManager
    {
        private static string TempFolder_p;

        /// <summary>
        /// TempFolder is read when each manager is built, so set it before construction; the fixed
        /// names mean all managers sharing a folder share page directories, and each new stack
        /// wipes its directory.
        /// </summary>
        private ExternalStack<ICommand> UndoStack = new ExternalStack<ICommand>("Undo", 10, TempFolder);
        private ExternalStack<ICommand> RedoStack = new ExternalStack<ICommand>("Redo", 10, TempFolder);

        public void PushUndo(int aBatchCount, MethodInfo.MethodType aMethod, params object[] anArgs)
        {
            UndoStack.Push(new Command(aBatchCount, aMethod, anArgs));
            CanUndo = (UndoStack.Count > 0);
        }
        /// <summary>
        /// A batch count of 0 makes Undo pop just this command.
        /// </summary>
        public void PushUndo(MethodInfo.MethodType aMethod, params object[] anArgs)
        {
            PushUndo(0, aMethod, anArgs);
        }

        public void PushRedo(int aBatchCount, MethodInfo.MethodType aMethod, params object[] anArgs)
        {
            RedoStack.Push(new Command(aBatchCount, aMethod, anArgs));
            CanRedo = (RedoStack.Count > 0);
        }
        public void PushRedo(MethodInfo.MethodType aMethod, params object[] anArgs)
        {
            PushRedo(0, aMethod, anArgs);
        }

        public void Do(MethodInfo.MethodType aMethod, params object[] anArgs)
        {
            // Runs the action directly without recording it, then discards the redo history,
            // including its page files.
            aMethod(anArgs);

            RedoStack.Clear();
            CanRedo = (RedoStack.Count > 0);
        }

        public void Undo()
        {
            if (UndoStack.Count < 1)
            {
                return;
            }

            Stack<ICommand> RedoCommands = new Stack<ICommand>();
            int index = 0;
            int batchCount = 0;

            do
            {
                ICommand command;
                command = UndoStack.Pop();
                // Only the first popped, most recently pushed command sets the batch size, so a
                // batch's last push carries its count; 0 or 1 pops one command.
                if (index <= 0)
                {
                    batchCount = command.BatchCount;
                }
                RedoCommands.Push(command);
            }
            while (++index < batchCount);

            // Set before the commands run, so any pushes they make update CanUndo again
            // afterwards.
            CanUndo = (UndoStack.Count > 0);

            // A Stack enumerates newest first, so commands popped C, B, A run as A, B, C, in their
            // original push order.
            foreach (ICommand c in RedoCommands)
            {
                c.Execute();
            }
        }

        public void Redo()
        {
            if (RedoStack.Count <  1)
            {
                return;
            }
            // Mirrors Undo with the stacks swapped: the top command's batch count decides how many
            // pop, and they run in push order.
            Stack<ICommand> UndoCommands = new Stack<ICommand>();
            int index = 0;
            int batchCount = 0;

            do
            {
                ICommand command;
                command = RedoStack.Pop();
                if (index <= 0)
                {
                    batchCount = command.BatchCount;
                }
                UndoCommands.Push(command);
            }
            while (++index < batchCount);

            CanRedo = (RedoStack.Count > 0);

            foreach (ICommand c in UndoCommands)
            {
                c.Execute();
            }
        }

        public void Clear()
        {
            UndoStack.Clear();
            CanUndo = (UndoStack.Count > 0);
            RedoStack.Clear();
            CanRedo = (RedoStack.Count > 0);
        }

        public static string TempFolder
        {
            get
            {
                // Computed once and cached: TEMP or else TMP plus the product name, else the local
                // app-data path plus Temp, else a relative Temp folder.
                if (TempFolder_p == null)
                {
                    string tempFolder;
                    tempFolder = System.Environment.GetEnvironmentVariable("TEMP");
                    if (!string.IsNullOrEmpty(tempFolder))
                    {
                        tempFolder += "\\" + Application.ProductName;
                    }
                    else
                    {
                        tempFolder = System.Environment.GetEnvironmentVariable("TMP");
                        if (!string.IsNullOrEmpty(tempFolder))
                        {
                            tempFolder += "\\" + Application.ProductName;
                        }
                        else
                        {
                            tempFolder = Application.LocalUserAppDataPath;
                            if (tempFolder != "")
                            {
                                tempFolder = tempFolder + "\\Temp";
                            }
                            else
                            {
                                tempFolder = ".\\Temp";
                            }
                        }
                    }

                    TempFolder_p = tempFolder;
                }
                return TempFolder_p;
            }
            set
            {
                // Assigning null makes the next read recompute the default.
                TempFolder_p = value;
            }
        }

        public event EventHandler CanUndoChange;
        private bool CanUndo_p = false;
        public bool CanUndo
        {
            get
            {
                return CanUndo_p;
            }
            private set
            {
                // Raises the event only when the value actually changes.
                if (CanUndo_p != value)
                {
                    CanUndo_p = value;
                    if (CanUndoChange != null)
                    {
                        CanUndoChange(this, EventArgs.Empty);
                    }
                }
            }
        }

        public event EventHandler CanRedoChange;
        private bool CanRedo_p = false;
        public bool CanRedo
        {
            get
            {
                return CanRedo_p;
            }
            private set
            {
                // Same change-only notification as CanUndo.
                if (CanRedo_p != value)
                {
                    CanRedo_p = value;
                    if (CanRedoChange != null)
                    {
                        CanRedoChange(this, EventArgs.Empty);
                    }
                }
            }
        }

        public int UndoCount
        {
            get
            {
                return UndoStack.Count;
            }
        }

        public int RedoCount
        {
            get
            {
                return RedoStack.Count;
            }
        }
    }
}
