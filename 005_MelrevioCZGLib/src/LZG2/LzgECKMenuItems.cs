/*
 * Defines the EcsMenuItems list component and its menu item element.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
    using LZG;

    [Serializable]
	public class LzgECKMenuItems : LzgElementListComponent2<LzgECKMenuItem>
        {
	    public override string ComponentName => @"EcsMenuItems";

	    public LzgECKMenuItems(LzgConfig2 owner)
			: base(owner)
		{ }
	}

	[Serializable]
	public class LzgECKMenuItem : LzgElement<LzgECKMenuItems>
	{
	    private bool _allowClickCallButton = false;
        private int _elementsCount = 0;
	    private int _indexInLzg = 0;

	    /// <summary>
	    /// AllowClickCallButton, ElementsCount and IndexInLzg start at false or 0 and have internal
	    /// setters, so only code in this assembly changes them; the last two properties can be set
	    /// from anywhere.
	    /// </summary>
	    public bool AllowClickCallButton {
	        get => _allowClickCallButton;
	        internal set => _allowClickCallButton = value;
	    }

	    public int ElementsCount {
	        get => _elementsCount;
	        internal set => _elementsCount = value;
	    }

	    public int IndexInLzg {
	        get => _indexInLzg;
	        internal set => _indexInLzg = value;
	    }

	    public int IndexInECKMenuItemGroup { get; set; }
	    public int TerminalFunctionalityCode { get; set; }
	}
}
