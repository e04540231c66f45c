/*
 * Defines the EcsCommands list component and its command element, whose only state is a click-call
 * flag that starts false and can be set only inside this assembly.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
    using LZG;

    [Serializable]
	public class LzgECKCommands : LzgElementListComponent2<LzgECKCommand>
        {
	    public override string ComponentName => "EcsCommands";

	    public LzgECKCommands(LzgConfig2 owner)
			: base(owner)
		{ }
	}

    [Serializable]
	public class LzgECKCommand : LzgElement<LzgECKCommands>
	{
	    private bool _allowClickCallButton = false;

	    public bool AllowClickCallButton {
	        get => _allowClickCallButton;
	        internal set => _allowClickCallButton = value;
	    }
	}
}
