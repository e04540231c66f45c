/*
 * Adapts objects to ICommandsTargetResource, the capture-and-restore contract that the command
 * manager uses for undo. The generic wrapper sends both operations to delegates supplied by the
 * caller. The non-generic wrapper combines several resources. It captures their mementos as one
 * array in list order and restores each child from the matching array slot, so the order of the
 * children must stay the same between capture and restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CzgServices.TransactionService
{
    public class CommandsTargetResourceWrapper<TOriginalResource, TOriginalMemento> : ICommandsTargetResource
    {
        private readonly TOriginalResource _originalResource;
        private readonly Func<TOriginalResource, TOriginalMemento> _mementoGetter;
        private readonly Action<TOriginalResource, TOriginalMemento> _fromMemenotRestorer;

        public CommandsTargetResourceWrapper(TOriginalResource originalResource,
                                             Func<TOriginalResource, TOriginalMemento> mementoGetter,
                                             Action<TOriginalResource, TOriginalMemento> fromMemenotRestorer)
        {
            // Both delegates are required, but originalResource itself is not checked and may be
            // null.
            if (mementoGetter == null) throw new ArgumentNullException("mementoGetter");
            if (fromMemenotRestorer == null) throw new ArgumentNullException("fromMemenotRestorer");

            _originalResource = originalResource;
            _mementoGetter = mementoGetter;
            _fromMemenotRestorer = fromMemenotRestorer;
        }

        public object GetMemento()
        {
            return _mementoGetter.Invoke(_originalResource);
        }

        public void RestoreFromMemento(object memento)
        {
            // A memento of another type makes this cast throw InvalidCastException, so pass back
            // only what GetMemento returned.
            _fromMemenotRestorer.Invoke(_originalResource, (TOriginalMemento)memento);
        }
    }

    public class CommandsTargetResourceWrapper : ICommandsTargetResource
    {
        private readonly List<ICommandsTargetResource> _childResources = new List<ICommandsTargetResource>();

        public CommandsTargetResourceWrapper(ICzgConfig czgConfig)
        {
            // Wraps a single configuration so that it is captured and restored through its own
            // GetMemento and RestoreFromMemento, typed as CzgMemento.
            var wrapper = new CommandsTargetResourceWrapper<ICzgConfig, CzgMemento>(czgConfig,
                                                               config => config.GetMemento(), 
                                                               (config, memento) => config.RestoreFromMemento(memento));
            _childResources.Add(wrapper);
        }

        public CommandsTargetResourceWrapper(params ICommandsTargetResource[] list)
        {
            list.ToList().ForEach(x => _childResources.Add(x));
        }

        public object GetMemento()
        {
            // ToArray yields object[], which implements IList<object>, so RestoreFromMemento can
            // cast it back. For example, three children give a three-element array.
            return _childResources.Select(item => item.GetMemento()).ToArray();
        }

        public void RestoreFromMemento(object memento)
        {
            var list = (IList<object>) memento;

            // A memento from a wrapper with a different number of children is rejected before any
            // child is touched.
            if (list.Count != _childResources.Count)
                throw new ArgumentException("Bad memento.");

            int counter = 0;
            foreach (var item in _childResources) item.RestoreFromMemento(list[counter++]);
        }
    }
}
