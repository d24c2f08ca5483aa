using System;
using System.Collections.Generic;

namespace MellaRix
{
    /// <summary>
    /// The scene's undo/redo history, reached as Singleton&lt;ICommandManager&gt;.Instance. Listeners
    /// hear each command executed (also by redo) and each command undone.
    /// </summary>
    public abstract class ICommandManager : Singleton<ICommandManager>, ISynchronizable
    {
        public Action<Command> OnCommandExecuted = command => { };
        public Action<Command> OnCommandUndo = command => { };

        public abstract Stack<Command> UndoStack { get; }
        public abstract Stack<Command> RedoStack { get; }

        /// <summary>
        /// Executes the command (on every peer) and puts it on the undo stack.
        /// </summary>
        public abstract void ExecuteCommand(Command command);

        public abstract void Undo();

        public abstract void Redo();

        /// <summary>
        /// Undoes every command, clears the history, then calls the callback.
        /// </summary>
        public abstract void ReturnToOriginal(Action callback);

        public abstract void Clear();

        /// <summary>
        /// Sends the history to the peer with this actor number.
        /// </summary>
        public abstract void Synchronize(int actorNumber);
    }
}
