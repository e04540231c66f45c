/*
 * Event arguments carrying a raw byte parameter list, and a derived form that also carries the
 * ICommandSubscriber the parameters are meant for.
 */
namespace Melrevio.ARMLib
{
    using System;
    using System.Collections.Generic;

    public class WriteSettingEventArgs : EventArgs
    {
        #region public constructors

        public WriteSettingEventArgs(List<byte> param)
        {
            // Stores the caller's list reference rather than a copy, so later changes to that list
            // show through Params.
            Params = param;
        }

        #endregion public constructors

        #region public fields

        public readonly List<byte> Params;

        #endregion public fields
    }

    public class RefreshEventsEventArgs : WriteSettingEventArgs
    {
        public ICommandSubscriber CommandSubscriber;

        public RefreshEventsEventArgs(List<byte> param, ICommandSubscriber commandSubscriber) 
            : base(param)
        {
            CommandSubscriber = commandSubscriber;
        }
    }
}
