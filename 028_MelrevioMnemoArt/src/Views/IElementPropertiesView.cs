using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using System.Collections.Generic;

namespace Melrevio.MnemoArt.Views
{
    /// <summary>
    /// View with info about selected design element 
    /// </summary>
    public interface IElementPropertiesView
    {
        /// <summary>
        /// Selected design elements in mnemo schem
        /// </summary>
        IEnumerable<MnemoSchemeElement> SelectedElements { get; }

        /// <summary>
        /// Last selected design element in mnemo scheme
        /// </summary>
        MnemoSchemeElement SelectedElement { get; }

        /// <summary>
        /// Last selected visual for design element in mnemo scheme
        /// </summary>
        SchemeElementVisuals.SchemeElementVisual SelectedElementVisual { get; }

        /// <summary>
        /// All dialog elements
        /// </summary>
        IEnumerable<DialogElement> AllDialogs { get; }

        /// <summary>
        /// Save state of last selected dynamic user element
        /// </summary>
        void SaveCurrentUserDynamicElementState();
    }

    /// <summary>
    /// Mnemoscheme view
    /// </summary>
    public interface IMnemoSchemView
    {
        /// <summary>
        /// Selected design elements in mnemo schem
        /// </summary>
        IEnumerable<MnemoSchemeElement> SelectedElements { get; }

        /// <summary>
        /// Copied/cutted elements
        /// </summary>
        IEnumerable<MnemoSchemeElement> CopiedElements { get; }

        /// <summary>
        /// Last selected visual for design element in mnemo scheme
        /// </summary>
        SchemeElementVisuals.SchemeElementVisual SelectedElementVisual { get; }

        /// <summary>
        /// All dialog elements
        /// </summary>
        IEnumerable<DialogElement> AllDialogs { get; }

        /// <summary>
        /// Current display size
        /// </summary>
        int DisplayWidth { get; }
        
        /// <summary>
        /// Current display size
        /// </summary>
        int DisplayHeight { get; }

        /// <summary>
        /// Save current state of dynamic user element
        /// </summary>
        void SaveCurrentStateOfDynamicUserElement();

        /// <summary>
        /// Rotate selected element
        /// </summary>
        void RotateSelectedElement();

        /// <summary>
        /// Rotate selected element on degree
        /// </summary>
        /// <param name="degree">Rotation, in degrees</param>
        void RotateSelectedElementOnDegree(int degree);

        /// <summary>
        /// Ungroup selected elements
        /// </summary>
        void UngroupSelectedElements();

        /// <summary>
        /// Edit dynamic user element states
        /// </summary>
        void EditCurrentStateOfDynamicUserElement();

        /// <summary>
        /// Add simple user element to library
        /// </summary>
        void AddSelectedElementToLibrary();

        /// <summary>
        /// Group selected elements
        /// </summary>
        void GroupSelectedElements();

        /// <summary>
        /// No doc comment says what button these add or remove.
        /// </summary>
        void AddButton();
        /// <summary>
        /// Only these two members have no doc comment describing what they act on.
        /// </summary>
        void RemoveButton();

        /// <summary>
        /// Copy element and put into clipboard
        /// </summary>
        void Copy();
        /// <summary>
        /// Paste element from clipboard
        /// </summary>
        /// <param name="keyPaste">Key paste, Ctrl + V</param>
        void Paste(bool keyPaste = false);
    }
}
