/*
 * Builds the element palette for a scheme editor from a fixed set of built-in elements plus user
 * elements kept in a library file. The built-in part is all built-ins, only the non-dialog ones or
 * only the dialogs, chosen by _usedElements, and user elements always follow it.
 * UpdateElementVisuals rebuilds three bound lists from that combined sequence after every change
 * to the license, the selection or the user elements. A library path, with a sibling image
 * directory named after the file, is set by LoadUserLibrary or SaveUserLibrary(string); until one
 * of them runs, AddElement keeps elements in memory only.
 */
namespace Melrevio.MnemoArt.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Media;

    using Syrotec.AltFXtension;

    using Melrevio.Common;
    using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
    using Melrevio.MnemoArt.Models;
    using Melrevio.MnemoArt.SchemeElementVisuals;

    /// <summary>
    /// The mnemo scheme tool box view model.
    /// </summary>
    public class MnemoSchemeToolBoxViewModel : ViewModelBase
    {
        /// <summary>
        /// The _user elements.
        /// </summary>
        private readonly List<MnemoSchemeElement> _userElements = new List<MnemoSchemeElement>();

        /// <summary>
        /// The _built in elements.
        /// </summary>
        private readonly MnemoSchemeElement[] _builtInElements = new MnemoSchemeElement[]
            {
                new GeneratorElement(),
                new CurrentTransformerWithTwoWindings(),
                new CurrentTransformerWithTwoWindingsOLTC(),
                new CurrentTransformerWithThreeWindings(),
                new CurrentTransformerWithThreeWindingsOLTC(),
                new CurrentTransformer(),
                new VoltageTransformerWithTwoWindings(),
                new VoltageTransformerWithThreeWindings(),
                new ShuntingReactor(),
                new DoubleReactor(),
                new AutoTransformer(),
                new Thyristor(),
                new Winding(),
                new SwitchElement(), 
                new BreakerElement(), 
                new Truck{InitState = SwitchElementState.Closed}, 
                new Lock(), 
                new LampElement(),
                new GroundElement(),
                new ArrowElement(),
                new LineElement{Length = 40},
                new BusElement{Length = 40},
                new LabelElement(),
                new LinkElement(),
                new MeasureElement(),
                new UserDynamicElement().Doing(x => { x.AddSignal(); x.AddState(); }),
                new EllipseElement{ Width = 40, Height = 70 },
                new RectangleElement { Width = 40, Height = 70 }, 
                new DotConnector(),
                new UserImageElement(),
                new Logo(),
                new Switch110Vertical(true), 
                new Switch110Horizontal(true), 
                new Breaker110Vertical(true), 
                new Breaker110Horizontal(true), 
                new PlaceOfControl(true), 
                new PlaceOfControl2(true), 
                new StateOfUnblockKey(true), 
                new StateWork(true), 
                new StateOfControl(true), 
                new MovableGround(true),
                new MovableGround2(true),
                new LocalControl(true),
                new RolloutElementUp(true),
                new RolloutElementDown(true),
                new Switch35kv(true),
                new RolloutTransformerElement(true),
                new RPNStageNumberIndicator(true),              
                new ATRpn(true),
                new TNRpn(true),
                new GeneratorDynamicElement(true),
                new BreakerDynamicElement(true),
                new Breaker35kv(true),   
                new TruckSwitch(true),
                new TruckWithTransformer(true),
                new TruckWithFuses(true),
                new DialogElement(),
                new TurnOnDialog(),
                new СonfirmationTurnOnDialog(),
                new ManagementProhibitedDialog(),
                new TurnOffDialog(),
                new СonfirmationTurnOffDialog(),
                new ManagementDialog(),
                new AddDialog(),
                new TurnOnTurnOffDialog(),
                new ReduceDialog(),
                new AddReduceDialog()
            };

        /// <summary>
        /// The _used elements.
        /// </summary>
        private MnemoSchemeElement[] _usedElements;

        /// <summary>
        /// The _user library path.
        /// </summary>
        private string _userLibraryPath;

        /// <summary>
        /// The _user image dir path.
        /// </summary>
        private string _userImageDirPath;

        /// <summary>
        /// The generator license.
        /// </summary>
        private CzgGeneratorLicense generatorLicense = default(CzgGeneratorLicense);

        /// <summary>
        /// Gets the element visuals.
        /// </summary>
        public BindingList<Visual> ElementVisuals { get; private set; }

        /// <summary>
        /// Gets the common elements.
        /// </summary>
        public BindingList<Visual> CommonElements { get; private set; }

        /// <summary>
        /// Gets the dialog elements.
        /// </summary>
        public BindingList<Visual> DialogElements { get; private set; }

        /// <summary>
        /// Sets the generator license.
        /// </summary>
        public CzgGeneratorLicense GeneratorLicense
        {
            set
            {
                // The license is write-only here; its one effect is the rebuild below, which
                // decides whether dynamic elements are listed.
                this.generatorLicense = value;
                this.UpdateElementVisuals();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MnemoSchemeToolBoxViewModel"/> class.
        /// </summary>
        public MnemoSchemeToolBoxViewModel()
        {
            // Copies the built-in array into a new array holding the same instances, so the
            // palette starts with every built-in element.
            this._usedElements = this._builtInElements.Select(x => x).ToArray();
            this.ElementVisuals = new BindingList<Visual>();
            this.CommonElements = new BindingList<Visual>();
            this.DialogElements = new BindingList<Visual>();
            // The three lists must exist before this call, because UpdateElementVisuals starts by
            // clearing them.
            this.UpdateElementVisuals();
        }

        /// <summary>
        /// The add element.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        public void AddElement(MnemoSchemeElement element)
        {
            this._userElements.Add(element);
            this.UpdateElementVisuals();
            // Persists at once, but only when a library path is already known; otherwise the
            // element lives only in memory.
            this.SaveUserLibrary();
        }

        /// <summary>
        /// Сохраняет пользовательскую библиотеку.
        /// </summary>
        /// <param name="filePath">Путь к файлу для сохранения библиотеки.</param>
        public void SaveUserLibrary(string filePath)
        {
            this._userLibraryPath = filePath;
            // The image directory sits beside the library file and is named after it without
            // extension, e.g. a library at "D:\lib\my.xml" keeps its images in "D:\lib\my".
            this._userImageDirPath = Path.Combine(Path.GetDirectoryName(this._userLibraryPath), Path.GetFileNameWithoutExtension(this._userLibraryPath));

            // Writes the current user elements to the new path, or deletes an existing file there
            // when the list is empty.
            this.SaveUserLibrary();
        }

        /// <summary>
        /// Загружает пользовательскую библиотеку.
        /// </summary>
        /// <param name="userLibraryPath">Путь к библиотеке.</param>
        public void LoadUserLibrary(string userLibraryPath)
        {
            // Cleared before the existence check, so loading a missing file leaves an empty user
            // set.
            this._userElements.Clear();

            this._userLibraryPath = userLibraryPath;
            this._userImageDirPath = Path.Combine(Path.GetDirectoryName(this._userLibraryPath), Path.GetFileNameWithoutExtension(this._userLibraryPath));

            if (!File.Exists(userLibraryPath))
            {
                // The path is still recorded, so a later AddElement creates the library at this
                // location.
                return;
            }

            var userLibrary = new UserLibrary(null);

            // The static UserDynamicElement setting is assigned from the built-in instance before
            // Load runs, keeping the order the code relies on.
            UserLibrary.UserElement = this._builtInElements.OfType<UserDynamicElement>().FirstOrDefault();

            userLibrary.Load(userLibraryPath);

            // Image paths are rewritten only when the image directory exists; otherwise they stay
            // as stored in the file.
            if (Directory.Exists(this._userImageDirPath))
            {
                foreach (var element in userLibrary.Elements)
                {
                    // Each of the three type checks runs independently; a top-level element is
                    // walked into if it is a container, or has its own path rewritten if it is an
                    // image.
                    element.IfIs<UserElement>(
                        userElement =>
                        {
                            foreach (var item in userElement.Elements)
                            {
                                this.RecursiveSetImagePath(item);
                            }
                        });
                    
                    element.IfIs<UserDynamicElement>(
                        userDynamicElement =>
                        {
                            foreach (var state in userDynamicElement.States)
                            {
                                foreach (var item in state.Elements)
                                {
                                    this.RecursiveSetImagePath(item);
                                }
                            }
                        });

                    // A stored relative path such as "pic.png" becomes "D:\lib\my\pic.png";
                    // Path.Combine returns the second part unchanged when it is already rooted.
                    element.IfIs<UserImageElement>(userImageElement => 
                        userImageElement.ImagePath = Path.Combine(this._userImageDirPath, userImageElement.ImagePath));
                }
            }

            // Loaded elements are added whether or not their paths were rewritten.
            this._userElements.AddRange(userLibrary.Elements);

            this.UpdateElementVisuals();
        }

        /// <summary>
        /// Убирает диалоги.
        /// </summary>
        public void RemoveDialogs()
        {
            // Filters from the full built-in array rather than the current selection, so calling
            // RemoveStandartElements and then this leaves the non-dialog built-ins, not an empty
            // set; user elements are unaffected.
            this._usedElements = 
                this._builtInElements
                .Where(x => !(x is DialogElement))
                .ToArray();

            this.UpdateElementVisuals();
        }

        /// <summary>
        /// Убирает стандартные элементы.
        /// </summary>
        public void RemoveStandartElements()
        {
            // The complement of RemoveDialogs: only built-in DialogElement instances remain, plus
            // all user elements appended during the rebuild.
            this._usedElements = 
                this._builtInElements
                .Where(x => x is DialogElement)
                .ToArray();

            this.UpdateElementVisuals();
        }

        /// <summary>
        /// Метод для установки пути картинок в пользовательском элементе.
        /// </summary>
        /// <param name="element">Элемент.</param>
        private void RecursiveSetImagePath(MnemoSchemeElement element)
        {
            // Recursion descends through UserElement children and through the elements of every
            // UserDynamicElement state; only UserImageElement leaves are changed, each getting the
            // image directory prepended once.
            element.IfIs<UserElement>(
                userElement =>
                {
                    foreach (var item in userElement.Elements)
                    {
                        this.RecursiveSetImagePath(item);
                    }
                });

            element.IfIs<UserDynamicElement>(
                userDynamicElement =>
                {
                    foreach (var state in userDynamicElement.States)
                    {
                        foreach (var item in state.Elements)
                        {
                            this.RecursiveSetImagePath(item);
                        }
                    }
                });

            element.IfIs<UserImageElement>(userImageElement =>
                    userImageElement.ImagePath = Path.Combine(this._userImageDirPath, userImageElement.ImagePath));
        }

        /// <summary>
        /// The update element visuals.
        /// </summary>
        private void UpdateElementVisuals()
        {
            // All three lists are emptied and refilled from scratch, so calling this repeatedly
            // never duplicates entries.
            this.ElementVisuals.Clear();
            this.CommonElements.Clear();
            this.DialogElements.Clear();

            // Built-in elements come first in every list, followed by user elements in the order
            // they were added or loaded.
            foreach (var element in this._usedElements.Concat(this._userElements))
            {
                // Dynamic elements are skipped unless the current license is one of these five
                // values; non-dynamic elements are listed under any license.
                if (!new[]
                        {
                            CzgGeneratorLicense.FullAccess,
                            CzgGeneratorLicense.Modeling,
                            CzgGeneratorLicense.GeneratorAutomatic,
                            CzgGeneratorLicense.GeneratorManual,
                            CzgGeneratorLicense.Simulator
                        }.Contains(this.generatorLicense) &&
                    element.IsDynamic)
                {
                    continue;
                }

                // Elements for which the selector returns no visual are left out of all three
                // lists.
                var visual = SchemeElementVisualSelector.GetSchemeElementVisual(element);
                if (visual == null)
                {
                    continue;
                }

                // The element description becomes the tooltip shown in the palette.
                visual.ToolTip = element.Description;
                // The same Visual instance can appear in CommonElements or DialogElements and
                // always in ElementVisuals; elements of any other type appear only in
                // ElementVisuals.
                if (element.ElementType == ElementType.Common)
                {
                    this.CommonElements.Add(visual);
                }

                if (element.ElementType == ElementType.Dialog)
                {
                    this.DialogElements.Add(visual);
                }

                this.ElementVisuals.Add(visual);
            }
        }

        /// <summary>
        /// The save user library.
        /// </summary>
        private void SaveUserLibrary()
        {
            // With no library path set, nothing is written and the user elements remain only in
            // memory.
            if (this._userLibraryPath == null)
            {
                return;
            }

            // An empty user list removes the library file instead of writing an empty one; the
            // image directory is left as it is.
            if (!this._userElements.Any())
            {
                if (File.Exists(this._userLibraryPath))
                {
                    File.Delete(this._userLibraryPath);
                }

                return;
            }

            var userLibrary = new UserLibrary(this._userElements);
            // Images are written to the directory before the library file itself is saved.
            userLibrary.SaveImageInDir(this._userImageDirPath);
            userLibrary.Save(this._userLibraryPath);
        }
    }
}
