/*
 * Queues flow commands for devices, rewrites the queue to drop or merge redundant steps, then
 * starts them all asynchronously and blocks until each one is accounted for or a timeout passes.
 * AddCommand builds each command through AsyncCommand.CreateCommand and appends it.
 * ExecuteCommands runs four rewriting passes in a fixed order, each producing a new list through
 * UpdateCommandList, and subscribes to each surviving command's completion event.
 * OnAsyncCommandCompleted counts completions, records failures and sets a manual-reset event once
 * the count reaches the queue length, which releases the waiting ExecuteCommands. After the wait
 * the queue is emptied and its commands disposed, so each batch runs once.
 */
namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    using Ixdalin.Omneo.MelriRia.Business.Services;
    using Oca.HostInterface.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Owns the wait handle that ExecuteCommands creates for each batch; Dispose releases it.
    /// </summary>
    public class AsyncCommandHelper : IDisposable
    {
        /// <summary>
        /// Pending batch. ExecuteCommands replaces it with the optimized list, and the completion
        /// callback compares its count against m_completedCommands, so it must not change while a
        /// batch runs.
        /// </summary>
        private List<AsyncCommand> m_asyncCommands = new List<AsyncCommand>();
        /// <summary>
        /// Set for the duration of a batch; a second ExecuteCommands call made while it is set
        /// returns false without touching the queue.
        /// </summary>
        private bool m_executing;
        /// <summary>
        /// Counts both commands whose BeginExecute returned false and completion callbacks; reset
        /// to zero at the start of each batch.
        /// </summary>
        private int m_completedCommands;
        /// <summary>
        /// Manual-reset event created unsignaled for each batch, set by the completion callback and
        /// waited on by ExecuteCommands.
        /// </summary>
        private EventWaitHandle m_event;
        /// <summary>
        /// Only AddCommand takes this lock; execution and the callback read and write the other
        /// fields without it.
        /// </summary>
        private object m_locker = new object(); // To lock critical section..
        /// <summary>
        /// Set by the completion callback when any command reports failure; ExecuteCommands turns
        /// it into a false result.
        /// </summary>
        private bool m_bExecutingErrors = false;


        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncCommandHelper"/> class.
        /// </summary>
        public AsyncCommandHelper()
        {
        }

        #region Destructor

        /// <summary>
        /// This is a cleanup method called when the class object gets deallocated
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="AsyncCommandHelper"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">True when disposing, false if not</param>
        protected virtual void Dispose(bool disposing)
        {
            // When disposing is false nothing is released.
            if (disposing)
            {
                // Because we derive from IDisposable, we always follow the below
                // pattern for managing resources:
                if (m_event != null)
                {
                    m_event.Dispose();
                    // Nulled so a second Dispose skips it, and so a later completion callback logs
                    // an error instead of setting a disposed handle.
                    m_event = null;
                }
            }
        }

        #endregion Destructor

        /// <summary>
        /// Ads the command.
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        /// <param name="deviceReferenceId">The device reference id.</param>
        /// <param name="flowIpAddress">The flow ip address.</param>
        /// <param name="flowPort">The flow port.</param>
        /// <param name="arguments">The command-specific arguments to use</param>
        /// <returns>True if added, false if not.</returns>
        public bool AddCommand(CommandsEnum commandType, Guid deviceReferenceId, string flowIpAddress, ushort flowPort, params object[] arguments)
        {
            bool returnStatement = false;
            AsyncCommand command = AsyncCommand.CreateCommand(commandType, deviceReferenceId, flowIpAddress, flowPort, arguments);
            // A null from CreateCommand makes the method return false and queue nothing.
            if (command != null)
            {
                lock (m_locker)
                {
                    m_asyncCommands.Add(command);
                }
                returnStatement = true;
            }
            return returnStatement;
        }

        /// <summary>
        /// Executes the commands.
        /// </summary>
        /// <param name="timeOut">The time out.</param>
        /// <returns>
        /// True if the execution was OK
        /// </returns>
        public bool ExecuteCommands(int timeOut)
        {
            // Inverted flag: true means something failed, and the method returns its negation.
            bool returnStatement = false;
            if (m_executing == false)
            {
                // An empty queue skips all work and returns true, unless m_bExecutingErrors is
                // still set from an earlier batch, since it is reset only inside this branch.
                if (m_asyncCommands.Count > 0)
                {
                    // A fresh unsignaled event per batch so a signal from an earlier batch cannot
                    // release this wait.
                    m_event = new ManualResetEvent(false);
                    m_completedCommands = 0;
                    m_bExecutingErrors = false;
                    // Optimizing before subscribing means only surviving and replacement commands
                    // are started, and the completion threshold becomes the optimized count.
                    m_asyncCommands = OptimizeCommands(m_asyncCommands);
                    m_executing = true;
                    foreach (AsyncCommand command in m_asyncCommands)
                    {
                        // Subscribing before BeginExecute lets a command that completes straight
                        // away still be counted.
                        command.CommandCompleted += OnAsyncCommandCompleted;
                        // A command that fails to start is counted as completed so the threshold
                        // can still be reached, and the batch is marked failed.
                        if (command.BeginExecute() == false)
                        {
                            returnStatement = true;
                            m_completedCommands++;
                            OcfHostInterface.LogError("Failed to execute command");
                        }
                    }
                    // If every command failed to start, the counter already equals the count and
                    // no wait happens. Example: three commands, one fails to start (count 1), then
                    // two callbacks raise it to 3 and set the event.
                    if (m_completedCommands < m_asyncCommands.Count)
                    {
                        OcfHostInterface.LogInfo("WaitOne entered");
                        // WaitOne takes milliseconds and returns false on timeout; the batch is
                        // then reported failed but still torn down below.
                        if (!m_event.WaitOne(timeOut))
                        {
                            returnStatement = true;
                            OcfHostInterface.LogError("m_event.WaitOne timeout");
                        }

                    }
                    // Unsubscribing before disposal keeps a completion that arrives after the wait
                    // from changing this helper's counter.
                    foreach (AsyncCommand command in m_asyncCommands)
                    {
                        command.CommandCompleted -= OnAsyncCommandCompleted;
                        command.Dispose();
                    }
                    // Clearing means a later ExecuteCommands runs only commands added afterwards.
                    m_asyncCommands.Clear();
                    m_executing = false;
                }
            }
            else
            {
                returnStatement = true;
            }
            // Checked on every path, so a failure reported by any callback before this point makes
            // the result false.
            if (m_bExecutingErrors == true)
            {
                returnStatement = true;
            }
            return (!returnStatement);
        }

        /// <summary>
        /// Optimizes the commands.
        /// </summary>
        /// <param name="inputCommands">The input commands.</param>
        /// <returns></returns>
        private static List<AsyncCommand> OptimizeCommands(List<AsyncCommand> inputCommands)
        {
            // Passes run in this order: deletes clear earlier commands on their flow,
            // delete/create pairs become modifies, duplicate modifies collapse, then remaining
            // modifies fold into their creates; each pass sees the previous pass's output.
            List<AsyncCommand> outputCommands = new List<AsyncCommand>(OptimizeDeleteFlows(inputCommands));
            outputCommands = new List<AsyncCommand>(OptimizeDeleteCreateFlows(outputCommands));
            outputCommands = new List<AsyncCommand>(OptimizeModifyFlows(outputCommands));
            outputCommands = new List<AsyncCommand>(OptimizeCreateModifyFlows(outputCommands));
            return outputCommands;
        }

        /// <summary>
        /// Optimizes the delete flows.
        /// </summary>
        /// <param name="inputCommands">The input commands.</param>
        /// <returns></returns>
        private static List<AsyncCommand> OptimizeDeleteFlows(List<AsyncCommand> inputCommands)
        {
            List<int> indexesToBeRemoved = new List<int>();
            // Walks backward so each delete looks only at commands queued before it.
            for (int i = inputCommands.Count - 1; i >= 0; i--)
            {
                switch (inputCommands[i].CommandType)
                {
                    case CommandsEnum.DeleteTxFlow:
                    case CommandsEnum.DeleteRxFlow:
                        // Starts true for ordinary flow IDs; a temporary ID sets it false until an
                        // earlier create of the matching kind is found.
                        bool tempFlowIdMatched = true;
                        // A delete on a temporary flow ID is removed itself, along with the
                        // earlier commands on that flow.
                        if (FlowConnectionService.Instance.IsTempFlowId(inputCommands[i].FlowId) == true)
                        {
                            indexesToBeRemoved.Add(i);
                            tempFlowIdMatched = false;
                        }
                        // Every earlier command on the same device and flow ID is removed whatever
                        // its type, for ordinary IDs too, where the delete itself stays. Example:
                        // CreateSinkFlow, ModifySinkFlow and DeleteRxFlow on one device and a
                        // temporary flow ID all vanish, with no warning.
                        for (int j = i - 1; j >= 0; j--)
                        {
                            if ((inputCommands[j].DeviceRefenceId.Equals(inputCommands[i].DeviceRefenceId)) && (inputCommands[j].FlowId == inputCommands[i].FlowId))
                            {
                                indexesToBeRemoved.Add(j);
                                // Only a CreateSinkFlow for an Rx delete, or a CreateSourceFlow
                                // for a Tx delete, counts as the matching create that suppresses
                                // the warning.
                                if ((tempFlowIdMatched == false) && ((inputCommands[i].CommandType == CommandsEnum.DeleteRxFlow && inputCommands[j].CommandType == CommandsEnum.CreateSinkFlow) ||
                                    (inputCommands[i].CommandType == CommandsEnum.DeleteTxFlow && inputCommands[j].CommandType == CommandsEnum.CreateSourceFlow)))
                                {
                                    tempFlowIdMatched = true;
                                }
                            }
                        }
                        if (tempFlowIdMatched == false)
                        {
                            OcfHostInterface.LogWarning("OptimizeCommands: Found a DeleteFlow with a temporary flow ID without a matching CreateFlow");
                        }
                        break;
                }
            }
            // An index can be marked more than once when several deletes share a flow;
            // UpdateCommandList only tests membership, so repeats do no harm.
            return UpdateCommandList(inputCommands, indexesToBeRemoved, null);
        }

        /// <summary>
        /// Optimizes the delete create flows.
        /// </summary>
        /// <param name="inputCommands">The input commands.</param>
        /// <returns></returns>
        private static List<AsyncCommand> OptimizeDeleteCreateFlows(List<AsyncCommand> inputCommands)
        {
            List<int> indexesToBeRemoved = new List<int>();
            // Maps an index to the command emitted in its place; UpdateCommandList uses an entry
            // only when that index is also marked for removal.
            Dictionary<int, AsyncCommand> replacementCommands = new Dictionary<int, AsyncCommand>();
            for (int i = 0; i < inputCommands.Count; i++)
            {
                switch (inputCommands[i].CommandType)
                {
                    case CommandsEnum.DeleteRxFlow:
                        // Looks for a later sink create on the same device, IP address and port;
                        // the ContainsKey check stops one create being claimed by two deletes.
                        for (int j = i + 1; j < inputCommands.Count; j++)
                        {
                            if ((CommandsEnum.CreateSinkFlow == inputCommands[j].CommandType))
                            {
                                if ((inputCommands[i].DeviceRefenceId.Equals(inputCommands[j].DeviceRefenceId)) && (inputCommands[i].IpAddress.Equals(inputCommands[j].IpAddress)) && (inputCommands[i].Port == inputCommands[j].Port) && !replacementCommands.ContainsKey(j))
                                {
                                    AsyncCreateSinkFlow createRxFlow = inputCommands[j] as AsyncCreateSinkFlow;
                                    // Delete and create collapse into one modify that keeps the
                                    // delete's existing flow ID and takes the create's receive
                                    // channels, emitted at the create's position, so the delete's
                                    // slot disappears.
                                    AsyncModifySinkFlow modifyRxFlow = new AsyncModifySinkFlow(inputCommands[i].DeviceRefenceId, inputCommands[i].IpAddress, inputCommands[i].Port, inputCommands[i].FlowId, createRxFlow.ReceiveChannels);
                                    indexesToBeRemoved.Add(i);
                                    indexesToBeRemoved.Add(j);
                                    replacementCommands.Add(j, modifyRxFlow);
                                    // Later sink modifies aimed at the create's flow ID are
                                    // rewritten to use the delete's flow ID, because the create is
                                    // removed.
                                    for (int k = j + 1; k < inputCommands.Count; k++)
                                    {
                                        if (CommandsEnum.ModifySinkFlow == inputCommands[k].CommandType)
                                        {
                                            if (createRxFlow.DeviceRefenceId.Equals(inputCommands[k].DeviceRefenceId) && createRxFlow.FlowId == inputCommands[k].FlowId)
                                            {
                                                AsyncModifySinkFlow multipleModify = inputCommands[k] as AsyncModifySinkFlow;
                                                AsyncModifySinkFlow newModify = new AsyncModifySinkFlow(multipleModify.DeviceRefenceId, multipleModify.IpAddress, multipleModify.Port, inputCommands[i].FlowId, multipleModify.RxChannels);
                                                indexesToBeRemoved.Add(k);
                                                replacementCommands.Add(k, newModify);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Mirror of the Rx case for source flows, matching CreateSourceFlow and
                    // carrying its transmit channels.
                    case CommandsEnum.DeleteTxFlow:
                        for (int j = i + 1; j < inputCommands.Count; j++)
                        {
                            if ((CommandsEnum.CreateSourceFlow == inputCommands[j].CommandType))
                            {
                                if ((inputCommands[i].DeviceRefenceId.Equals(inputCommands[j].DeviceRefenceId)) && (inputCommands[i].IpAddress.Equals(inputCommands[j].IpAddress)) && (inputCommands[i].Port == inputCommands[j].Port) && !replacementCommands.ContainsKey(j))
                                {
                                    AsyncCreateSourceFlow createTxFlow = inputCommands[j] as AsyncCreateSourceFlow;
                                    AsyncModifySourceFlow newModifyTxFlow = new AsyncModifySourceFlow(inputCommands[i].DeviceRefenceId, inputCommands[i].IpAddress, inputCommands[i].Port, inputCommands[i].FlowId, createTxFlow.TransmitChannels);
                                    indexesToBeRemoved.Add(i);
                                    indexesToBeRemoved.Add(j);
                                    replacementCommands.Add(j, newModifyTxFlow);
                                    // Later source modifies on the create's flow ID are rewritten
                                    // to the delete's flow ID, as in the Rx case.
                                    for (int k = j + 1; k < inputCommands.Count; k++)
                                    {
                                        if (CommandsEnum.ModifySourceFlow == inputCommands[k].CommandType)
                                        {
                                            if (createTxFlow.DeviceRefenceId.Equals(inputCommands[k].DeviceRefenceId) && createTxFlow.FlowId == inputCommands[k].FlowId)
                                            {
                                                AsyncModifySourceFlow multipleModifyTx = inputCommands[k] as AsyncModifySourceFlow;
                                                AsyncModifySourceFlow newModifyTx = new AsyncModifySourceFlow(multipleModifyTx.DeviceRefenceId, multipleModifyTx.IpAddress, multipleModifyTx.Port, inputCommands[i].FlowId, multipleModifyTx.TxChannels);
                                                indexesToBeRemoved.Add(k);
                                                replacementCommands.Add(k, newModifyTx);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            return UpdateCommandList(inputCommands, indexesToBeRemoved, replacementCommands);
        }

        /// <summary>
        /// Optimizes the modify flows.
        /// </summary>
        /// <param name="inputCommands">The input commands.</param>
        /// <returns></returns>
        private static List<AsyncCommand> OptimizeModifyFlows(List<AsyncCommand> inputCommands)
        {
            List<int> indexesToBeRemoved = new List<int>();
            // Only the last modify of each kind per device and flow ID survives. Example: sink
            // modifies at 1, 4 and 6 on one flow: at i=6 indexes 1 and 4 are marked, at i=4 index
            // 1 again, leaving 6.
            for (int i = inputCommands.Count - 1; i >= 0; i--)
            {
                switch (inputCommands[i].CommandType)
                {
                    case CommandsEnum.ModifySinkFlow:
                        for (int j = 0; j < i; j++)
                        {
                            if (CommandsEnum.ModifySinkFlow == inputCommands[j].CommandType)
                            {
                                if (inputCommands[i].DeviceRefenceId.Equals(inputCommands[j].DeviceRefenceId) && inputCommands[i].FlowId == inputCommands[j].FlowId)
                                {
                                    indexesToBeRemoved.Add(j);
                                }
                            }
                        }
                        break;
                    // Same rule for source modifies; sink and source modifies never remove each
                    // other.
                    case CommandsEnum.ModifySourceFlow:
                        for (int j = 0; j < i; j++)
                        {
                            if (CommandsEnum.ModifySourceFlow == inputCommands[j].CommandType)
                            {
                                if (inputCommands[i].DeviceRefenceId.Equals(inputCommands[j].DeviceRefenceId) && inputCommands[i].FlowId == inputCommands[j].FlowId)
                                {
                                    indexesToBeRemoved.Add(j);
                                }
                            }
                        }
                        break;
                }
            }
            return UpdateCommandList(inputCommands, indexesToBeRemoved, null);
        }

        /// <summary>
        /// Optimizes the create modify flows.
        /// </summary>
        /// <param name="inputCommands">The input commands.</param>
        /// <returns></returns>
        private static List<AsyncCommand> OptimizeCreateModifyFlows(List<AsyncCommand> inputCommands)
        {
            List<int> indexesToBeRemoved = new List<int>();
            Dictionary<int, AsyncCommand> replacementCommands = new Dictionary<int, AsyncCommand>();
            for (int i = 0; i < inputCommands.Count; i++)
            {
                switch (inputCommands[i].CommandType)
                {
                    case CommandsEnum.CreateSourceFlow:
                        // Scanning from the end means the first match is the last queued modify,
                        // whose channels win.
                        bool firstModifiedCmdFound = false;
                        for (int j = inputCommands.Count - 1; j > i; j--)
                        {
                            if (inputCommands[j].CommandType == CommandsEnum.ModifySourceFlow)
                            {
                                if ((inputCommands[j].DeviceRefenceId.Equals(inputCommands[i].DeviceRefenceId)) && (inputCommands[j].FlowId == inputCommands[i].FlowId))
                                {
                                    if (firstModifiedCmdFound == false)
                                    {
                                        firstModifiedCmdFound = true;
                                        AsyncModifySourceFlow modifiedCmd = inputCommands[j] as AsyncModifySourceFlow;
                                        // The new create keeps the original device, IP address,
                                        // port and latency and takes the last modify's transmit
                                        // channels; it replaces index i, and every matching modify
                                        // is removed. A create with no matching modify is left
                                        // untouched.
                                        AsyncCreateSourceFlow newCreateCmd = new AsyncCreateSourceFlow(inputCommands[i].DeviceRefenceId, inputCommands[i].IpAddress, inputCommands[i].Port, modifiedCmd.TxChannels, inputCommands[i].Latency);
                                        replacementCommands.Add(i, newCreateCmd);
                                        indexesToBeRemoved.Add(i);
                                    }
                                    indexesToBeRemoved.Add(j);
                                }
                            }
                        }
                        break;
                    // Same folding for sink creates, taking the receive channels of the last
                    // matching sink modify.
                    case CommandsEnum.CreateSinkFlow:
                        bool firstModifiedCmdFound2 = false;
                        for (int j = inputCommands.Count - 1; j > i; j--)
                        {
                            if (inputCommands[j].CommandType == CommandsEnum.ModifySinkFlow)
                            {
                                if ((inputCommands[j].DeviceRefenceId.Equals(inputCommands[i].DeviceRefenceId)) && (inputCommands[j].FlowId == inputCommands[i].FlowId))
                                {
                                    if (firstModifiedCmdFound2 == false)
                                    {
                                        firstModifiedCmdFound2 = true;
                                        AsyncModifySinkFlow modifiedCmd = inputCommands[j] as AsyncModifySinkFlow;
                                        AsyncCreateSinkFlow newCreateCmd = new AsyncCreateSinkFlow(inputCommands[i].DeviceRefenceId, inputCommands[i].IpAddress, inputCommands[i].Port, modifiedCmd.RxChannels, inputCommands[i].Latency);
                                        replacementCommands.Add(i, newCreateCmd);
                                        indexesToBeRemoved.Add(i);
                                    }
                                    indexesToBeRemoved.Add(j);
                                }
                            }
                        }
                        break;
                }
            }
            return UpdateCommandList(inputCommands, indexesToBeRemoved, replacementCommands);
        }

        /// <summary>
        /// Updates the command list.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="indexesToBeRemoved">The indexes to be removed.</param>
        /// <param name="replacementCommands">The replacement commands.</param>
        /// <returns></returns>
        static private List<AsyncCommand> UpdateCommandList(List<AsyncCommand> input, List<int> indexesToBeRemoved, Dictionary<int, AsyncCommand> replacementCommands)
        {
            // Walking backward and inserting at the front keeps survivors in their original
            // relative order, and each replacement takes the slot of the index it is keyed by.
            List<AsyncCommand> updatedCommandList = new List<AsyncCommand>();
            for (int i = input.Count - 1; i >= 0; i--)
            {
                // Unmarked indexes are copied unchanged; marked ones are dropped unless a
                // replacement is keyed to them. Example: input [A,B,C], removed {0,1},
                // replacements {1:B'} gives [B',C].
                if (indexesToBeRemoved.Contains(i) == false)
                {
                    updatedCommandList.Insert(0, input[i]);
                }
                else if ((replacementCommands != null) && (replacementCommands.ContainsKey(i)))
                {
                    updatedCommandList.Insert(0, replacementCommands[i]);
                }
            }
            return updatedCommandList;
        }

        /// <summary>
        /// Called when [async command completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CommandCompletedEventArgs"/> instance containing the event data.</param>
        private void OnAsyncCommandCompleted(object sender, CommandCompletedEventArgs e)
        {
            // One failed command marks the whole batch failed, but it is still counted so the wait
            // can end.
            if (e.Success == false)
            {
                m_bExecutingErrors = true;
            }
            m_completedCommands++;

            // Uses >= rather than == so the event is still set if the count passes the queue
            // length.
            if (m_completedCommands >= m_asyncCommands.Count)
            {
                OcfHostInterface.LogInfo("command_CommandCompleted DONE {0} / {1}", m_completedCommands, m_asyncCommands.Count);
                // m_event is null only after Dispose; the callback then logs instead of signaling.
                if (m_event != null)
                {
                    if (m_event.Set() == true)
                    {
                        OcfHostInterface.LogInfo("m_event.Set() OK");
                    }
                    else
                    {
                        OcfHostInterface.LogError("m_event.Set() NOTOK");
                    }
                }
                else
                {
                    OcfHostInterface.LogError("m_event == null");
                }
            }
            else
            {
                OcfHostInterface.LogInfo("command_CommandCompleted count = {0} / {1}", m_completedCommands, m_asyncCommands.Count);
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            StringBuilder returnStatement = new StringBuilder();

            returnStatement.AppendLine("AsyncCommandHelper Q:");
            // Lists queued commands by position; after ExecuteCommands returns the queue is empty,
            // so this shows only commands added since.
            for (int i = 0; i < m_asyncCommands.Count; i++)
            {
                returnStatement.AppendLine(string.Format("[{0}]: {1}", i, m_asyncCommands[i]));
            }
            return returnStatement.ToString();
        }
    }
}
