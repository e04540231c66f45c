/*
 * Turns a main logic scheme into an ordered list of evaluation steps, once for the regular logic
 * and once for the flex logic. The shared `_resolvedAddressList` records which bit addresses
 * already hold a computed value. `Compile` validates connections, assigns addresses, then calls
 * `ComputeLogicFunctions` per logic kind. That call first resolves the outputs of protection and
 * reception elements. It then walks back from the matrix inputs depth-first, emitting each
 * function element after its inputs, plus groups of `LogicSender` copies wherever a source and
 * destination bit address differ.
 */
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

using LogicScheme = LogicEditor.Graph.LogicScheme;

namespace LogicEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Syrotec.AltFXtension;

    using NLog;

    internal class LogicSchemeCompiler
    {
        public LogicSchemeCompiler()
        {            
        }

        /// <summary>
        /// Bit addresses, as buffer code, address and mask, whose value is already available.
        /// Connectors sharing the same triple count as resolved together. Cleared only at the start
        /// of `Compile`, so the flex pass starts with everything the regular pass resolved.
        /// </summary>
        internal readonly List<LogicBitAddress> _resolvedAddressList = new List<LogicBitAddress>();

        /// <summary>
        /// Handed to the address initializer in `Compile` before it assigns addresses.
        /// </summary>
        public bool GenerateAddressesForCalculatedProtectOutputs
        {
            get;
            set;
        }

        /// <summary>
        /// Compared in `GetInputsDefiningTheOutput` and the worklist loop to switch between the
        /// `Version_3`-and-earlier behaviour and the later one.
        /// </summary>
        protected LogicSchemeVersion LogicVersion
        {
            get;
            set;
        }

        public DSPBit DSPBit
        {
            get
            {
                // Only `Version_5_0` maps to 32-bit; every other version, older or newer, gets
                // 16-bit.
                return LogicVersion == LogicSchemeVersion.Version_5_0 ? DSPBit.Bit32 : DSPBit.Bit16;
            }
        }

        public virtual CompiledLogicScheme Compile(MainLogicScheme logicScheme, bool useRelatedAddresses)
        {
            // Elements with every connector disconnected are tolerated; only partly connected ones
            // are errors.
            var funcNotConnectInputs = GetLogicFunctionsWithNotConnectedConnectors(logicScheme)
                .Where(item => !ElementDisconnectedCompletely(item));

            if (funcNotConnectInputs.Any())
            {
                var connectorList = new StringBuilder();
                foreach (LogicalElement func in funcNotConnectInputs)
                    connectorList.Append(", " + func.Name);
                // Each name was prefixed with ", ", so dropping the first two characters turns ",
                // A, B" into "A, B".
                connectorList.Remove(0, 2);
                throw new LogicSchemeCompilerException(Properties.Resources.CompileError_ExistNotConnectedConnectors + connectorList + Properties.Resources.LogicElementsMustBeConnectedOrDisconnected);
            }

            // Resolution state from a previous compile must not leak into this one.
            _resolvedAddressList.Clear();

            LogicSchemeAddressesInitializer logicSchemeAddressesInitializer = GetLogicSchemeAddressesInitializer();
            logicSchemeAddressesInitializer.GenerateAddressesForCalculatedProtectOutputs = this.GenerateAddressesForCalculatedProtectOutputs;
            LogicSchemeInitializeAddressesResult initResult = logicSchemeAddressesInitializer.InitializeAddresses(logicScheme, useRelatedAddresses);
            // Regular logic runs first, so addresses it resolves are seen as already resolved by
            // the flex pass.
            List<object> logicFunctions = ComputeLogicFunctions(logicScheme, false).ToList();
            List<object> logicFunctionsFlexLogic = ComputeLogicFunctions(logicScheme, true).ToList();
            // Only entries of the flex result that are elements with `IsFlex` false are moved.
            // Sender lists are not `LogicalElement` and stay in the flex list.
            List<object> flexObjects = logicFunctionsFlexLogic.Where(func => (func as LogicalElement) is {IsFlex: false}).ToList();
            logicFunctions.AddRange(flexObjects);
            logicFunctionsFlexLogic.RemoveItems(flexObjects);

            var res = new CompiledLogicScheme(logicFunctions, logicFunctionsFlexLogic, initResult.TempAddresses, initResult.TempAddressesFlexLogic, logicScheme.LogicSchemeVersion);

            return res;
        }

        protected static bool AddressesOfConnectorsEqual(BlockConnector conn1, BlockConnector conn2)
        {
            if (conn1 == null)
                throw new ArgumentNullException(nameof(conn1));
            if (conn2 == null)
                throw new ArgumentNullException(nameof(conn2));

            // Only the first address, the mask and the buffer code are compared. Two connectors
            // matching on all three refer to the same bit, so no copy between them is needed.
            return conn1.GetAddress(0) == conn2.GetAddress(0) && conn1.GetMask() == conn2.GetMask() && conn1.BufferCode == conn2.BufferCode;
        }

        protected static LogicSender CreateSender(BlockConnector src, BlockConnector dst)
        {
            // Returns null when both sides already share the bit. Callers must handle a null
            // sender.
            return AddressesOfConnectorsEqual(src, dst) ? null : new LogicSender(src, dst);
        }

        protected static LogicSender CreateSenderForInvertDst(BlockConnector src, BlockConnector dst)
        {
            if (src == null)
                throw new ArgumentNullException(nameof(src));
            if (dst == null)
                throw new ArgumentNullException(nameof(dst));

            // For an inverted destination, the relevant target is its real inverted address, mask
            // and buffer code, not its direct ones.
            if (src.GetAddress(0) == dst.RealInvertAddress
                && src.GetMask() == dst.RealInvertMask
                && src.BufferCode == dst.realBufferCode)
                return null;

            // The copy is switched to direct mode but keeps the original parent. The sender
            // therefore writes into the inverted slot as a plain destination, leaving `dst` itself
            // unchanged.
            var virtualConnector = dst.Copy() as BlockConnector;
            virtualConnector.connectLineMode = ConnectLineMode.Direct;
            virtualConnector.Parent = dst.Parent;
            
            return new LogicSender(src, virtualConnector);
        }

        protected static void AddNewSender(List<LogicSender> sendersList, BlockConnector output, BlockConnector input)
        {
            var sender = CreateSender(output, input);
            // Duplicates are skipped by `List.Contains`, which uses `LogicSender` equality.
            if (sender != null && !sendersList.Contains(sender))
                sendersList.Add(sender);
        }

        protected void MarkConnentorAddressResolved(BlockConnector conn)
        {
            // Resolution is tracked per address triple, not per connector object.
            var la = new LogicBitAddress(conn.BufferCode, conn.GetAddress(0), conn.GetMask());
            if (!_resolvedAddressList.Contains(la))
                _resolvedAddressList.Add(la);
        }

        protected bool ConnectorAddressResolved(BlockConnector conn)
        {
            var la = new LogicBitAddress(conn.BufferCode, conn.GetAddress(0), conn.GetMask());
            return _resolvedAddressList.Contains(la);
        }

        /// <summary>
        /// Decides which elements are emitted as functions in the result list; overridable so other
        /// compilers can widen the set.
        /// </summary>
        protected virtual bool LogicElementIsFunction(LogicalElement logicElement)
        {
            return logicElement is CommonElement || logicElement is XorElement;
        }

        protected virtual LogicSchemeAddressesInitializer GetLogicSchemeAddressesInitializer()
        {
            return new LogicSchemeAddressesInitializer();
        }

        /// <summary>
        /// Returns the inputs that must be computed before `output` has a value. For an element
        /// with a subscheme, this is the inner side. For an "in" boundary element, it is the outer
        /// connector it mirrors. Otherwise it is the parent's own inputs.
        /// </summary>
        protected IList<BlockConnector> GetInputsDefiningTheOutput(BlockConnector output)
        {
            var outputParent = output.Parent;
            if (outputParent.Subscheme != null)
            {
                BlockConnector inTwinConnector =
                    outputParent.Subscheme.Elements.OfType<InOutElement>().Where(
                        inOutElement => inOutElement.IsOut && inOutElement.Connector.ParentTwinConnector == output).
                        Select(inOutElement => inOutElement.Connector).FirstOrDefault();

                // Up to `Version_3` the inner "out" boundary connector itself is the dependency.
                if (LogicVersion <= LogicSchemeVersion.Version_3)
                    return inTwinConnector == null ? new BlockConnector[] { } : new BlockConnector[] { inTwinConnector };

                // Later versions skip the boundary and depend on all inputs of the inner element
                // that drives it. A missing link anywhere yields an empty array.
                BlockConnector[] outTwinConnector = (inTwinConnector?.ConnectedOutputConnector() as BlockConnector)?.Parent.Inputs.ToArray();
                return outTwinConnector ?? new BlockConnector[] { }; 
            }

            // An "in" boundary element inside a subscheme takes its value from the outer connector
            // it mirrors.
            if (outputParent.As<InOutElement>().Maybe(x => x.IsIn, false))
            {
                var inConnector = ((InOutElement) outputParent).Connector.ParentTwinConnector;
                return inConnector != null ? new[] { inConnector } : new BlockConnector[] { };
            }

            return outputParent.Inputs.ToArray();
        }

        /// <summary>
        /// Marks the outputs of a protection or reception element as resolved. It returns the
        /// senders needed where connectors hanging off those outputs use a different address.
        /// </summary>
        protected virtual IEnumerable<LogicSender> GetSendersFromLogicInputElementWithResolvingConnectors(LogicalElement element)
        {
            var senders = new List<LogicSender>();

            // A protection element with a subscheme is resolved through the first protection
            // element inside it rather than its own outputs.
            if (element is ProtectElement logicElement && element.Subscheme != null)
            {
                var logicElementIn = logicElement.Subscheme.Elements.OfType<ProtectElement>().FirstOrDefault();
                if (logicElementIn != null)
                {
                    // Resolve output->child output and child outputs connected to parent output
                    foreach (var output in logicElementIn.Outputs.Where(item => !item.NotUsedInCompile))
                    {
                        MarkConnentorAddressResolved(output);

                        // Если выход подсхемы является дочерним выходом (и выходом ЯВЗ) и имеет разные с родительским выходом 
                        // адреса, то нужно формировать связь от выхода ЯВЗ к дочернему выходу
                        foreach (var childOut in output.GetChildConnectors().OfType<BlockConnector>())
                        {
                            if (!AddressesOfConnectorsEqual(output, childOut))
                            {
                                AddNewSender(senders, output, childOut);
                                MarkConnentorAddressResolved(childOut);
                            }
                        }
                    }
                }
            }
            else
            {
                // Outputs flagged `NotUsedInCompile` are never marked, so connectors fed only by
                // them stay unresolved.
                foreach (var output in element.Outputs.Where(item => !item.NotUsedInCompile))
                    MarkConnentorAddressResolved(output);
            }

            // Resolve child outputs connected to output
            foreach (var output in element.Outputs.Where(item => !item.NotUsedInCompile && ConnectorAddressResolved(item)))
            {
                foreach (var childOut in output.GetChildConnectors().OfType<BlockConnector>())
                {
                    // Inverted inputs of common elements get no sender here; the worklist handles
                    // them through `CreateSenderForInvertDst`.
                    if ((childOut.Parent is CommonElement) && (childOut.connectLineMode == ConnectLineMode.Inverse))
                        continue;
                    if (!AddressesOfConnectorsEqual(output, childOut))
                    {
                        AddNewSender(senders, output, childOut);
                        MarkConnentorAddressResolved(childOut);
                    }
                }
            }
            return senders;
        }

        /// <summary>
        /// Builds the ordered step list for one logic kind. It returns an optional leading sender
        /// list from input elements, then functions and intermediate sender lists, then an optional
        /// trailing sender list feeding the matrix inputs.
        /// </summary>
        protected IEnumerable<object> ComputeLogicFunctions(LogicScheme logicScheme, bool isflex)
        {
            // A disabled flex logic contributes nothing; no matrix inputs are required for it.
            if (isflex && !logicScheme.EnabledFlexLogic)
                return new List<object>();

            List<LogicSender> logicFunctionsOutputConnectors = new List<LogicSender>();
            
            // A matrix inputs element of the requested kind must exist, since it is the root the
            // dependency walk starts from.
            var matrixInput = logicScheme.Elements.OfType<MatrixInputs>().FirstOrDefault(mi => mi.IsFlex == isflex);

            if (matrixInput == null)
            {
                throw new LogicSchemeCompilerException(Properties.Resources.CompileError_NotExistsMatrixInputs);
            }

            // Ordering by the Y coordinate fixes the order of the leading senders.
            var elementsOfMainSchemeConnectedToMatrixInputs = 
                logicScheme.GetElementsWithSubsystemElements()
                .Where(item => 
                    item.IsFlex == isflex
                    && (item is ProtectElement || item is ReceptionChain))
                    .OrderBy(item => item.Y)
                    .Cast<LogicalElement>();
            
            List<LogicSender> senders = elementsOfMainSchemeConnectedToMatrixInputs
                .SelectMany(GetSendersFromLogicInputElementWithResolvingConnectors).ToList();

            var initUnresolvedConnectors = new List<BlockConnector>();

            // Matrix inputs whose address is already resolved, for example fed directly by a
            // protection output, need no walk.
            foreach (BlockConnector input in matrixInput.Inputs.Where(item => !item.NotUsedInCompile && !ConnectorAddressResolved(item)))
            {
                var output = (BlockConnector)input.ConnectedOutputConnector();
                if (output == null || output.Parent == null)
                    continue;

                if (output.Parent.Subscheme != null)
                {
                    // For a source element with a subscheme, the walk continues from the matching
                    // inner boundary connector. `First` throws if no boundary connector mirrors
                    // the output.
                    output = ((LogicScheme)output.Parent.Subscheme).Elements.OfType<InOutElement>().Select(x => x.Connector).First(x => x.ParentTwinConnector.Equals(output));
                }

                if (!AddressesOfConnectorsEqual(input, output))
                    AddNewSender(logicFunctionsOutputConnectors, output, input);

                // В случае если выход AP1, в который упирается функциональный блок, уже обработан и адреса выходов и входа
                // вызывали формирование соединения, то выход будет помечен как resolved и в алгоритм не попадет. Также помечается как 
                // обработанный и выход, в который уперся вход. Функциональный блок работает на уровно ниже, чем AP1. 
                if (!ConnectorAddressResolved(output) && !initUnresolvedConnectors.Contains(output))
                {
                    initUnresolvedConnectors.Add(output);
                }
            }

            // Runs the depth-first walk from each unresolved source in the order collected.
            var logicFunctions = ComputeLogicFunctions(initUnresolvedConnectors);

            // A sender list at the very start only copies already available values, so it is
            // merged into the leading senders.
            if (logicFunctions.Count > 0 && logicFunctions[0] is List<LogicSender>)
            {
                senders.AddRange((List<LogicSender>)logicFunctions[0]);
                logicFunctions.RemoveAt(0);
            }

            // A sender list at the very end is merged into the final group, ahead of the matrix
            // input copies. For example, [L0, F1, F2, L1] becomes [senders+L0, F1, F2,
            // L1+outputs].
            if (logicFunctions.Count > 0 && logicFunctions[logicFunctions.Count - 1] is List<LogicSender>)
            {
                logicFunctionsOutputConnectors.InsertRange(0, (List<LogicSender>)logicFunctions[logicFunctions.Count - 1]);
                logicFunctions.RemoveAt(logicFunctions.Count - 1);
            }

            List<object> res = new List<object>();
            if (senders.Count > 0)
                res.Add(senders);
            res.AddRange(logicFunctions);
            if (logicFunctionsOutputConnectors.Count > 0)
                res.Add(logicFunctionsOutputConnectors);
            
            return res;
        }

        /// <summary>
        /// Depth-first walk that emits each function element only after the elements feeding it.
        /// Sender lists are emitted wherever an input reads a differently addressed source. The
        /// queue supplies roots one at a time, and the stack holds the current dependency path.
        /// </summary>
        protected IList<object> ComputeLogicFunctions(IEnumerable<BlockConnector> initUnresolvedConnectors)
        {
            var logicFuncList = new List<object>();

            var unresolvedOutputConnectors = new Queue<BlockConnector>(initUnresolvedConnectors);
            var resolvedInputs = new List<BlockConnector>();
            // The stack doubles as the current path: a connector found on it again signals a
            // feedback loop.
            var initUnresolvedConnectorsStack = new Stack<BlockConnector>();

            while ((initUnresolvedConnectorsStack.Count > 0) || (unresolvedOutputConnectors.Count > 0))
            {
                if (initUnresolvedConnectorsStack.Count == 0)
                    initUnresolvedConnectorsStack.Push(unresolvedOutputConnectors.Dequeue());

                BlockConnector bc = initUnresolvedConnectorsStack.Peek();

                // A resolved output in a later version whose parent is not yet listed falls
                // through. Its parent can still be emitted even though the address was resolved by
                // another connector sharing it.
                if (ConnectorAddressResolved(bc))
                    if (LogicVersion <= LogicSchemeVersion.Version_3 || bc.ConnectorType == ConnectorType.In || logicFuncList.Contains(bc.Parent))
                    {
                        initUnresolvedConnectorsStack.Pop();
                        continue;
                    }

                if (bc.ConnectorType == ConnectorType.Out)
                {
                    // Only dependencies that still need work are pushed. Inputs recorded in
                    // `resolvedInputs` were cut out of a feedback loop.
                    var parentOuputsConnected =
                        GetInputsDefiningTheOutput(bc).
                            Where(x => x.Connected).
                            Where(item => !ConnectorAddressResolved(item) && item.NotIn(resolvedInputs)).ToArray();
                    if (parentOuputsConnected.Any())
                    {
                        // Pushing in reverse leaves the first input on top, so inputs [I1, I2, I3]
                        // are processed in order I1, I2, I3.
                        foreach (var i in Enumerable.Reverse(parentOuputsConnected))
                            initUnresolvedConnectorsStack.Push(i);
                    }
                    else
                    {
                        LogicalElement parentOfConnector = bc.Parent;
                        // Reached only when all feeding inputs are resolved, which places the
                        // function after everything it depends on.
                        if (LogicElementIsFunction(parentOfConnector))
                        {
                            logicFuncList.Add(parentOfConnector);
                        }

                        // A boundary element is not a function; marking its connector lets the
                        // outer side count as resolved.
                        if (parentOfConnector is InOutElement)
                        {
                            MarkConnentorAddressResolved(parentOfConnector.As<InOutElement>().Connector);
                        }
                        else 
                        {
                            parentOfConnector.Outputs.Each(MarkConnentorAddressResolved);
                        }
                        initUnresolvedConnectorsStack.Pop();
                    }
                }
                else if (bc.ConnectorType == ConnectorType.In)
                {
                    var sourceConnector = (BlockConnector)bc.ConnectedOutputConnector();

                    // Processing stops entirely here, returning whatever was collected so far.
                    if (sourceConnector == null)
                    {
                        // Суда не должны попадать 
                        break;
                    }

                    // A value produced inside a user element is traced to the inner connector
                    // feeding its "out" boundary.
                    if (sourceConnector.Parent is UserLogicalElement)
                    {
                        sourceConnector = ((UserLogicalElement)sourceConnector.Parent).Subscheme.Elements.OfType<InOutElement>().FirstOrDefault(e => e.IsOut && e.Connector.ParentTwinConnector == sourceConnector)?.Connector.ConnectedOutputConnector() as BlockConnector;
                    }

                    // With a shared address, resolving the source also resolves this input, since
                    // both have the same triple. No sender is needed.
                    if (AddressesOfConnectorsEqual(sourceConnector, bc))
                    {
                        // The source already sits deeper on the stack waiting for this input,
                        // which means a feedback loop. The input is recorded so the source stops
                        // waiting on it.
                        if (initUnresolvedConnectorsStack.Contains(sourceConnector))
                        {
                            resolvedInputs.Add(bc);
                            initUnresolvedConnectorsStack.Pop(); // we don`t need resolved stack items
                        }
                        else
                        {
                            initUnresolvedConnectorsStack.Push(sourceConnector);
                        }
                    }
                    else
                    {
                        // With different addresses the source must be computed first, unless it is
                        // resolved already or is part of a loop in progress.
                        if (!ConnectorAddressResolved(sourceConnector) && !initUnresolvedConnectorsStack.Contains(sourceConnector))
                        {
                            initUnresolvedConnectorsStack.Push(sourceConnector);
                        }
                        else
                        {
                            if (bc.connectLineMode != ConnectLineMode.Inverse)
                            {
                                // Consecutive copies share one sender list; a new list starts only
                                // when the last entry is a function.
                                List<LogicSender> lsList = logicFuncList.LastOrDefault() as List<LogicSender>;
                                if (lsList == null)
                                    logicFuncList.Add(lsList = new List<LogicSender>());
                                lsList.Add(CreateSender(sourceConnector, bc));
                            }
                            else
                            {
                                // Вирутальный выход, которые последним встречается в этом логическом уравнении. 
                                // Он заставит полиний с DP создать соедиение с этим виртуальным выходом 
                                List<LogicSender> lsList = logicFuncList.LastOrDefault() as List<LogicSender>;
                                if (lsList == null)
                                    logicFuncList.Add(lsList = new List<LogicSender>());
                                lsList.Add(CreateSenderForInvertDst(sourceConnector, bc));
                            }
                            // Marking the input resolved lets later inputs sharing its address
                            // skip both the walk and a second copy.
                            MarkConnentorAddressResolved(bc);
                            initUnresolvedConnectorsStack.Pop();
                        }
                    }
                }
            }

            return logicFuncList;
        }

        /// <summary>
        /// Looks one level into user element subschemes. Functional blocks are checked on their
        /// inputs only; other logic functions on inputs and outputs.
        /// </summary>
        internal static IEnumerable<LogicalElement> GetLogicFunctionsWithNotConnectedConnectors(LogicScheme logicScheme)
        {
            return
                logicScheme.Elements.SelectMany(x => (x as UserLogicalElement)?.Subscheme.Elements.ToArray() ?? new[] { x })
                .OfType<LogicalFunction>()
                .Where(
                    item => !(item is FunctionalBlockElement) 
                    && item.Inputs.Concat(item.Outputs).Any(ConnectorDisconnected) 
                    || item is FunctionalBlockElement && item.Inputs.Any(ConnectorDisconnected)
                );
        }

        internal static bool ElementDisconnectedCompletely(LogicalElement element)
        {
            // Also true for an element with no connectors, because `All` on an empty sequence is
            // true.
            return element.Inputs.Concat(element.Outputs).All(ConnectorDisconnected);
        }

        /// <summary>
        /// An input fed from a subscheme boundary counts as disconnected when the outer connector
        /// mirrored by that boundary has no connection.
        /// </summary>
        private static bool ConnectorDisconnected(BlockConnector connector)
        {
            if (!connector.Connected)
                return true;
            // A connected output is never disconnected; this branch always returns false.
            if (connector.ConnectorType == ConnectorType.Out)
                return !connector.Connected;

            var connectedOutputConnector = connector.ConnectedOutputConnector();
            var connectedOutputConnectorParentElement = connectedOutputConnector?.Parent as InOutElement;

            if (connectedOutputConnectorParentElement == null)
                return false;

            return !connectedOutputConnectorParentElement.Connector.ParentTwinConnector.Connected;
        }
    }
}
