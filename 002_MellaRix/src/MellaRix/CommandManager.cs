/*
 * Records undoable commands and keeps them in step across a Photon room. ExecuteCommand serializes
 * a command, runs it locally, and sends the bytes to the other clients, which deserialize and run
 * it through the same ExecuteLocal path. In an online room, Undo and Redo are sent as RPCs to all
 * clients via the server, so every client pops its own stacks in the same order. A client that
 * joins later receives the whole history from the master and rebuilds it by replaying the commands
 * and undoing the redo part. Each successful model import wipes the history.
 */
using MellaRix.Data.Import;
using MellaRix.Networking;
using MellaRix.Selection;
using Photon.Pun;
using Photon.Realtime;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix
{
    /// <summary>
    /// Class responsible for the command management, the user can undo and redo efault
    /// </summary>
    [RequireComponent(typeof(PhotonView))]
    public class CommandManager : ICommandManager
    {
        #region Properties

        /// <summary>
        /// The top of _undoStack is the most recently executed command. _redoStack holds undone
        /// commands, with the next one to redo on top.
        /// </summary>
        private Stack<Command> _undoStack = new Stack<Command>();
        private Stack<Command> _redoStack = new Stack<Command>();

        /// <summary>
        /// the command undo stack
        /// </summary>
        public override Stack<Command> UndoStack
        {
            get => _undoStack;
        }

        /// <summary>
        /// the command redo stack
        /// </summary>
        public override Stack<Command> RedoStack
        {
            get => _redoStack;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Cached in Start. The RequireComponent attribute guarantees that a PhotonView exists on
        /// the same object.
        /// </summary>
        PhotonView _photonView;
        // Start is called before the first frame update
        private void Start()
        {
            _photonView = GetComponent<PhotonView>();
            ModelImportBase.Instance.OnImportSucceed += SetScene;
        }

        private void SetScene(ISceneScript obj)
        {
            Clear();
        }
        /// <summary>
        /// Each flag set to true triggers one Undo or Redo on the next Update, then resets itself.
        /// </summary>
        public bool UndoButton;
        public bool RedoButton;

        private void Update()
        {
            if (UndoButton)
            {
                UndoButton = false;
                Undo();
            }

            if (RedoButton)
            {
                RedoButton = false;
                Redo();
            }
        }


        /// <summary>
        /// executes the command and adds it to the undostack
        /// </summary>
        /// <param name="cmd"></param>
        public override void ExecuteCommand(Command cmd)
        {
            TransmitCommand(cmd);
        }

        public void ExecuteLocal(Command cmd)
        {
            // Only a command whose Execute returns true is recorded. Recording a new command
            // empties the redo stack: after undoing C from A,B,C and then executing D, C can no
            // longer be redone.
            if (cmd.Execute())
            {
                _undoStack.Push(cmd);
                _redoStack.Clear();
                OnCommandExecuted.Invoke(cmd);
            }
        }

        /// <summary>
        /// executes an removeCommand and adds it to the redromstack
        /// </summary>
        public override void Undo()
        {
            // In a room, the sender does not call UndoLocal directly. It receives its own
            // AllViaServer RPC like every other client, so all clients apply undos in the same
            // server order.
            if (UserPermissions.IsInOnlineRoom)
                _photonView.RPC("UndoLocal", RpcTarget.AllViaServer);
            else
                UndoLocal();
            SelectionManager.Instance.Synchronize();
        }
        [PunRPC]
        void UndoLocal()
        {
            // An empty undo stack makes this a no-op, so extra undo requests are harmless.
            if (_undoStack.Count > 0)
            {
                Command cmd = _undoStack.Pop();
                _redoStack.Push(cmd);
                cmd.Undo();
                OnCommandUndo.Invoke(cmd);
            }
        }
        /// <summary>
        /// Public wrapper used by SetCommand to undo locally without sending an RPC.
        /// </summary>
        public void ExecuteUndoLocal()
        {
            UndoLocal();
        }

        /// <summary>
        /// executes an addCommand and adds it to the undostack
        /// </summary>
        public override void Redo()
        {
            if (UserPermissions.IsInOnlineRoom)
                _photonView.RPC("RedoLocal", RpcTarget.AllViaServer);
            else
                RedoLocal();
            SelectionManager.Instance.Synchronize();
        }
        [PunRPC]
        void RedoLocal()
        {
            // Redo moves the command back to the undo stack and re-runs Execute without checking
            // its result, and leaves the remaining redo stack untouched.
            if (_redoStack.Count > 0)
            {
                Command cmd = _redoStack.Pop();
                _undoStack.Push(cmd);
                cmd.Execute();
                OnCommandExecuted.Invoke(cmd);
            }
        }

        /// <summary>
        /// This runs locally only. Example: with 3 commands to undo and 2 to redo, all 3 are undone
        /// (the redo stack grows to 5), then both stacks are emptied, and only after that is the
        /// callback p invoked.
        /// </summary>
        public override void ReturnToOriginal(Action p)
        {
            while (_undoStack.Count != 0)
            {
                UndoLocal();
            }
            Clear();
            p();
        }

        public override void Clear()
        {
            _undoStack.Clear();
            _redoStack.Clear();
        }

        public void TransmitCommand(Command cmd)
        {
            // The command is serialized before it runs locally, so the bytes sent to others hold
            // its state from before Execute.
            byte[] cmdData = cmd.Serialize();
            ExecuteCommandLocal(cmd);
            // RpcTarget.Others is used because the sender has already executed the command in the
            // line above.
            if (UserPermissions.IsInOnlineRoom)
                _photonView.RPC("RpcExecuteCommand", RpcTarget.Others, cmdData);
        }

        private void ExecuteCommandLocal(Command command)
        {
            ExecuteLocal(command);
        }

        [PunRPC]
        private void RpcExecuteCommand(byte[] cmdData, PhotonMessageInfo info)
        {
            // A received command goes through ExecuteLocal, so it also lands on this client's undo
            // stack and clears its redo stack.
            Command cmd = Command.Deserialize(cmdData);
            ExecuteCommandLocal(cmd);
        }

        #endregion Methods

        public override void Synchronize(int id)
        {
            // Only the master client that owns this view answers. The history is sent to the one
            // player whose network user id was given.
            if (_photonView.IsMine && UserPermissions.IsMaster)
            {
                int commandNumber;
                byte[] data = GetCommandData(out commandNumber);
                // A null result (no history) is replaced by an empty array, which SetCommand
                // treats as nothing to replay.
                if (data == null)
                    data = new byte[0];
                Photon.Realtime.Player p = NetworkUserManager.Instance.GetNetworkUser(id).Player;
                _photonView.RPC("LocalCommandManagerSynchronization", p,
                    data, commandNumber);
            }
        }

        protected byte[] GetCommandData(out int nbRedoCommands)
        {
            // Stack.ToArray lists items from top to bottom. The undo array is reversed to
            // oldest-first; the redo array is appended as it stands, next-to-redo first. Example:
            // after executing A,B,C,D and undoing D then C, the list is A,B,C,D and nbRedoCommands
            // is 2.
            Command[] redoCommands = RedoStack.ToArray();
            Command[] undoCommands = UndoStack.ToArray();
            nbRedoCommands = redoCommands.Length;
            List<Command> commands = new List<Command>();

            if (undoCommands.Length > 0)
            {
                for (int i = undoCommands.Length; i > 0; i--)
                {
                    commands.Add(undoCommands[i - 1]);
                }
            }
            if (redoCommands.Length > 0)
            {
                for (int i = 0; i < redoCommands.Length; i++)
                {
                    commands.Add(redoCommands[i]);
                }
            }
            // if there are no commands performed, we return no command data
            if (commands.Count == 0)
            {
                return null;
            }

            return NetworkUtility.Serialize(commands);
        }

        /// <summary>
        /// Continuing the example: the receiver executes A,B,C,D, then undoes twice (D, then C),
        /// which leaves C on top of its redo stack, matching the master. An empty array returns
        /// without deserializing.
        /// </summary>
        private void SetCommand(int redoCount, byte[] commandData)
        {
            // Suppress deserialize for the first command ?
            if (commandData.Length == 0)
            {
                return;
            }
            Command[] unserializedCommands = NetworkUtility.Deserialize<Command[]>(commandData);

            for (int i = 0; i < unserializedCommands.Length; i++)
            {
                // ExecuteLocal does not transmit, so replaying the history produces no RPCs to the
                // room.
                ExecuteLocal(unserializedCommands[i]);
            }
            for (int i = 0; i < redoCount; i++)
            {
                ExecuteUndoLocal();
            }
        }

        /// <summary>
        /// RPC entry point for the data sent by Synchronize; the argument order is swapped when
        /// passed to SetCommand.
        /// </summary>
        [PunRPC]
        public void LocalCommandManagerSynchronization(byte[] data, int nbRedoCommands)
        {
            SetCommand(nbRedoCommands, data);
        }
    }
}
