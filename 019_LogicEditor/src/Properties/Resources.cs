/*
 * Gives the LogicEditor assembly typed, static access to its embedded resources: message and
 * caption strings, bitmaps, one icon and one byte array, each fetched by a fixed key. Every
 * resource property funnels through the lazily created ResourceManager and passes the shared
 * resourceCulture. The first property read therefore creates the manager, and later reads reuse
 * it. String properties return GetString's result unchanged. Image, icon and byte-array properties
 * call GetObject and cast the object to the declared type. Both fields are static, so setting
 * Culture changes which localized set later lookups use, for all callers.
 */
namespace LogicEditor.Properties {
    using System;
    
    
    /// <summary>
    /// These three attributes tag the class for tooling and the debugger; DebuggerNonUserCode lets
    /// the debugger step over every getter below instead of stopping inside it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Cached manager shared by all lookups; it is null until the first read of
        /// ResourceManager, and no code here replaces it once it is set.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every lookup. While it is null, GetString and GetObject fall back to
        /// the reading thread's CurrentUICulture, so two threads with different UI cultures can get
        /// different text from the same property.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is empty and nothing here calls it, because every member is static. The
        /// suppression keeps the analyzer rule about uncalled private code from flagging it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        /// Marked Advanced so editors may hide it from completion lists by default; it stays fully
        /// callable, and callers can use it to look up keys that have no typed property here.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // ReferenceEquals checks the reference itself, so no overloaded equality operator
                // on ResourceManager can affect whether a new manager is built.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resources name inside the assembly
                    // that defines Resources; satellite assemblies for other cultures are located
                    // relative to that same assembly. Building the manager does not load anything,
                    // so a wrong name only surfaces later as MissingManifestResourceException on
                    // the first lookup that finds no usable set.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LogicEditor.Properties.Resources", typeof(Resources).Assembly);
                    // Built into a local first and then stored, so the field moves from null
                    // directly to a constructed instance.
                    resourceMan = temp;
                }
                // After the first call this returns the cached manager, so every property below
                // shares one manager and its loaded resource sets.
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // Returns null until some caller sets it, which means lookups follow
                // CurrentUICulture.
                return resourceCulture;
            }
            set {
                // Stored without checks; assigning null restores the thread-culture behaviour. The
                // change affects every later read of every property, not just reads on the calling
                // thread.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// The quoted key repeats the property name, but only the quoted key matters for the
        /// lookup. Renaming the property leaves lookups working, while changing the key in one
        /// place only leads to a null result.
        /// </summary>
        internal static string AddElementsIntoLogicSchemeCommand_Execute_Error {
            get {
                // GetString returns null when no set in the culture fallback chain has this key.
                // It throws InvalidOperationException if the entry exists but is not a string.
                return ResourceManager.GetString("AddElementsIntoLogicSchemeCommand_Execute_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AddPlus {
            get {
                // GetObject returns the entry as object, taken from the first culture in the
                // fallback chain that has it; the image data itself is not checked here.
                object obj = ResourceManager.GetObject("AddPlus", resourceCulture);
                // The cast succeeds only if the stored entry is a Bitmap, and any other type
                // throws InvalidCastException. A missing key gives null, which passes the cast, so
                // callers receive null rather than an exception.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key AnalogIncorrectValue is separate from IncorrectAnalogValue further down; the two
        /// names use the same words in a different order and each reads its own entry.
        /// </summary>
        internal static string AnalogIncorrectValue {
            get {
                // The result is the localized text for the active culture, or the neutral text
                // when no more specific set defines this key.
                return ResourceManager.GetString("AnalogIncorrectValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon AppIcon {
            get {
                // The key must name an entry stored as an Icon; an entry stored as a Bitmap would
                // fail the cast on the next line.
                object obj = ResourceManager.GetObject("AppIcon", resourceCulture);
                // Icon differs from the Bitmap entries nearby, so this property is the only one
                // that casts to System.Drawing.Icon.
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap backward {
            get {
                // The key is lower-case, and the manager matches names case-sensitively by
                // default, so an entry named with a capital first letter would not be found.
                object obj = ResourceManager.GetObject("backward", resourceCulture);
                // A null result from a missing key comes back as null through the cast, so code
                // that draws this image directly needs the entry to exist.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Caption text for a cell-validation message. The key includes the owning form's prefix,
        /// so the text can be changed without touching other forms.
        /// </summary>
        internal static string BaseElementLabelsPropertiesForm_CellValidating_Msg {
            get {
                // A null return does not throw here; any failure shows up later, in the code that
                // displays the text.
                return ResourceManager.GetString("BaseElementLabelsPropertiesForm_CellValidating_Msg", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in DuplicateSignalTerminalTable and is looked up exactly as written, with
        /// no culture-specific variant of the name itself.
        /// </summary>
        internal static string BaseElementLabelsPropertiesForm_DuplicateSignalTerminalTable {
            get {
                return ResourceManager.GetString("BaseElementLabelsPropertiesForm_DuplicateSignalTerminalTable", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property name is longer than one source line, but it is still an ordinary
        /// identifier; only the split literal below affects the lookup.
        /// </summary>
        internal static string BaseElementLabelsPropertiesForm_Label_of_least_one_input_must_be_different_from_output_label {
            get {
                // The two literals joined by + form one constant key ending in
                // "different_from_output_label". No concatenation happens at run time, and the
                // split point has no effect on which entry is found.
                return ResourceManager.GetString("BaseElementLabelsPropertiesForm_Label_of_least_one_input_must_be_different_from_outp" +
                        "ut_label", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each of the BaseElementLabelsPropertiesForm keys is an independent entry, so translating
        /// one of them leaves the others as they are.
        /// </summary>
        internal static string BaseElementLabelsPropertiesForm_LabelUnique {
            get {
                return ResourceManager.GetString("BaseElementLabelsPropertiesForm_LabelUnique", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup runs on every read of the property, and nothing here caches the string; a
        /// Culture change between two reads can return different text.
        /// </summary>
        internal static string BaseElementLabelsPropertiesForm_PasteCanceled {
            get {
                return ResourceManager.GetString("BaseElementLabelsPropertiesForm_PasteCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key BelongProtectStr is read with the shared resourceCulture, like every string
        /// property in this class.
        /// </summary>
        internal static string BelongProtectStr {
            get {
                return ResourceManager.GetString("BelongProtectStr", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys may contain Cyrillic characters; the lookup compares names character for character,
        /// so the exact spelling, underscores included, must match the entry.
        /// </summary>
        internal static string ChRomPropertiesView_textBoxDeadLevels_Validating_Неверное_значение_ступеней__Ступени_должны_быть_целочисленными__через_запятую {
            get {
                // The two literals split a word across the boundary, but they are joined into one
                // constant key before any lookup, so the split position does not matter.
                return ResourceManager.GetString("ChRomPropertiesView_textBoxDeadLevels_Validating_Неверное_значение_ступеней__Ступени" +
                        "_должны_быть_целочисленными__через_запятую", resourceCulture);
            }
        }
        
        /// <summary>
        /// A short key from the same validating handler as the previous property; the two keys
        /// share a prefix but are looked up separately.
        /// </summary>
        internal static string ChRomPropertiesView_textBoxDeadLevels_Validating_Ошибка {
            get {
                return ResourceManager.GetString("ChRomPropertiesView_textBoxDeadLevels_Validating_Ошибка", resourceCulture);
            }
        }
        
        /// <summary>
        /// cmbBxDTType_Operating and cmbBxDTType_Return below form a pair of keys that differ only
        /// in their last segment.
        /// </summary>
        internal static string cmbBxDTType_Operating {
            get {
                return ResourceManager.GetString("cmbBxDTType_Operating", resourceCulture);
            }
        }
        
        /// <summary>
        /// A missing key yields null, and adding null as a combo-box item would be up to the
        /// calling code; nothing here substitutes a default.
        /// </summary>
        internal static string cmbBxDTType_Return {
            get {
                return ResourceManager.GetString("cmbBxDTType_Return", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key CommandSvBlockBindingSignals is fetched fresh on each read, with the culture
        /// chosen at that moment.
        /// </summary>
        internal static string CommandSvBlockBindingSignals {
            get {
                return ResourceManager.GetString("CommandSvBlockBindingSignals", resourceCulture);
            }
        }
        
        /// <summary>
        /// CompileError_ExistNotConnectedConnectors and the next key share the CompileError_
        /// prefix, but nothing here groups or enumerates them; each is read only by name.
        /// </summary>
        internal static string CompileError_ExistNotConnectedConnectors {
            get {
                return ResourceManager.GetString("CompileError_ExistNotConnectedConnectors", resourceCulture);
            }
        }
        
        /// <summary>
        /// An ordinary string lookup; the culture comes from resourceCulture, or from the thread
        /// when that field is null.
        /// </summary>
        internal static string CompileError_NotExistsMatrixInputs {
            get {
                return ResourceManager.GetString("CompileError_NotExistsMatrixInputs", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the spelling IncompatableSignalTypes; lookups depend on that exact text.
        /// </summary>
        internal static string ConnectionLineCreator_IncompatableSignalTypes {
            get {
                return ResourceManager.GetString("ConnectionLineCreator_IncompatableSignalTypes", resourceCulture);
            }
        }
        
        /// <summary>
        /// The triple "n" in ConnnectLineMode appears in both the property and the key. The lookup
        /// uses only the quoted key, so the entry in the resource file must carry the same
        /// spelling.
        /// </summary>
        internal static string ConnnectLineModeDirect {
            get {
                return ResourceManager.GetString("ConnnectLineModeDirect", resourceCulture);
            }
        }
        
        /// <summary>
        /// The partner key of the previous one; the two differ only in the final word Direct or
        /// Invers.
        /// </summary>
        internal static string ConnnectLineModeInvers {
            get {
                return ResourceManager.GetString("ConnnectLineModeInvers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ConnPnt {
            get {
                // ConnPnt names a bitmap entry, separate from ConnPnt_Cursor below, which holds
                // raw bytes under a longer key.
                object obj = ResourceManager.GetObject("ConnPnt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] ConnPnt_Cursor {
            get {
                // GetObject returns this entry as a byte array. What the bytes contain and how
                // callers use them is not shown here.
                object obj = ResourceManager.GetObject("ConnPnt_Cursor", resourceCulture);
                // The cast requires the entry to be stored as byte[]; a stream or image entry
                // under this key would throw InvalidCastException.
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        /// CPLogicShaper_CompilingError is one of several compile-related message keys, and each is
        /// looked up independently.
        /// </summary>
        internal static string CPLogicShaper_CompilingError {
            get {
                return ResourceManager.GetString("CPLogicShaper_CompilingError", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key CPLogicSignals is read through the same shared manager as all other properties.
        /// </summary>
        internal static string CPLogicSignals {
            get {
                return ResourceManager.GetString("CPLogicSignals", resourceCulture);
            }
        }
        
        /// <summary>
        /// ElementNotFoundInScheme is a separate key from ElementWithSameName below; neither lookup
        /// depends on the other.
        /// </summary>
        internal static string ElementNotFoundInScheme {
            get {
                return ResourceManager.GetString("ElementNotFoundInScheme", resourceCulture);
            }
        }
        
        /// <summary>
        /// The culture fallback applies here as everywhere: a missing localized entry falls back to
        /// the neutral text, if the neutral set defines the key.
        /// </summary>
        internal static string ElementWithSameName {
            get {
                return ResourceManager.GetString("ElementWithSameName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Error is the shortest key in the class and may be a common word elsewhere in the
        /// resources. Only this exact entry name is matched, and no prefix search takes place.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        /// ErrorInSlowLogic_NotConnectedInput is a prefix of the next key's name, but the lookup is
        /// exact, so the two never resolve to each other.
        /// </summary>
        internal static string ErrorInSlowLogic_NotConnectedInput {
            get {
                return ResourceManager.GetString("ErrorInSlowLogic_NotConnectedInput", resourceCulture);
            }
        }
        
        /// <summary>
        /// The longer of the two ErrorInSlowLogic keys; it is read in full, with no partial or
        /// prefix matching.
        /// </summary>
        internal static string ErrorInSlowLogic_NotConnectedInputOfSchemeOrCalcBlocks {
            get {
                return ResourceManager.GetString("ErrorInSlowLogic_NotConnectedInputOfSchemeOrCalcBlocks", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key's segments run together with no extra separators, and must appear exactly so in
        /// the resource entry.
        /// </summary>
        internal static string ErrorMessageLinkConnectors_EmptyLabelInOutConnector {
            get {
                return ResourceManager.GetString("ErrorMessageLinkConnectors_EmptyLabelInOutConnector", resourceCulture);
            }
        }
        
        /// <summary>
        /// ExtractAndLinkSubscheme_Error and ExtractCalcBlockSubScheme_Error below use different
        /// capitalisation of Subscheme and SubScheme, and each key must match its own entry's case.
        /// </summary>
        internal static string ExtractAndLinkSubscheme_Error {
            get {
                return ResourceManager.GetString("ExtractAndLinkSubscheme_Error", resourceCulture);
            }
        }
        
        /// <summary>
        /// Case-sensitive match on SubScheme with a capital S, unlike the previous key.
        /// </summary>
        internal static string ExtractCalcBlockSubScheme_Error {
            get {
                return ResourceManager.GetString("ExtractCalcBlockSubScheme_Error", resourceCulture);
            }
        }
        
        /// <summary>
        /// FallingEdgeOfBooleanVariable pairs with RisingEdgeOfBooleanVariable further down; they
        /// are two separate entries.
        /// </summary>
        internal static string FallingEdgeOfBooleanVariable {
            get {
                return ResourceManager.GetString("FallingEdgeOfBooleanVariable", resourceCulture);
            }
        }
        
        /// <summary>
        /// A key with a Latin prefix and a Cyrillic tail, looked up character for character like
        /// the others.
        /// </summary>
        internal static string FlexLogicContainer_FlexLogicContainer_Гибкая_логика {
            get {
                return ResourceManager.GetString("FlexLogicContainer_FlexLogicContainer_Гибкая_логика", resourceCulture);
            }
        }
        
        /// <summary>
        /// FlexLogicFileNotFound is only the message text; nothing in this class checks for or
        /// opens any file.
        /// </summary>
        internal static string FlexLogicFileNotFound {
            get {
                return ResourceManager.GetString("FlexLogicFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap forward {
            get {
                // The key forward is lower-case, like backward, and is matched case-sensitively.
                object obj = ResourceManager.GetObject("forward", resourceCulture);
                // Returns null through the cast if the key is missing; any other non-Bitmap type
                // throws.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// An ordinary string lookup under FunctionalBlockCanNotBeAddedToFlexLogic.
        /// </summary>
        internal static string FunctionalBlockCanNotBeAddedToFlexLogic {
            get {
                return ResourceManager.GetString("FunctionalBlockCanNotBeAddedToFlexLogic", resourceCulture);
            }
        }
        
        /// <summary>
        /// GroupBelongingStr is read with whatever culture is active at call time.
        /// </summary>
        internal static string GroupBelongingStr {
            get {
                return ResourceManager.GetString("GroupBelongingStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Img_Search {
            get {
                // Img_Search has an underscore after Img, unlike the other Img keys that follow,
                // and the lookup needs that underscore.
                object obj = ResourceManager.GetObject("Img_Search", resourceCulture);
                // Cast to Bitmap, with null passed through for a missing entry.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgCascade {
            get {
                // The Img-prefixed bitmap keys from here on are independent entries; none is
                // derived from another at run time.
                object obj = ResourceManager.GetObject("ImgCascade", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgCheck {
            get {
                // ImgCheck and ImgUnCheck further down are a separate pair of bitmaps; this class
                // does not relate them.
                object obj = ResourceManager.GetObject("ImgCheck", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgCompile {
            get {
                // A GetObject lookup under ImgCompile, subject to the same culture fallback as
                // string entries.
                object obj = ResourceManager.GetObject("ImgCompile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgCopy {
            get {
                // ImgCopy, ImgCut and ImgPaste are separate keys; only the name passed to
                // GetObject decides which bitmap comes back.
                object obj = ResourceManager.GetObject("ImgCopy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgCut {
            get {
                // The entry must be stored as a Bitmap for the cast on the next line to succeed.
                object obj = ResourceManager.GetObject("ImgCut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgDelete {
            get {
                // ImgDelete is read through the shared manager; the first bitmap read, like the
                // first string read, creates that manager if needed.
                object obj = ResourceManager.GetObject("ImgDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgElementAdd {
            get {
                // ImgElementAdd and ImgElementDel differ only in their suffix, and each needs its
                // own entry.
                object obj = ResourceManager.GetObject("ImgElementAdd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgElementDel {
            get {
                // If the resource file omits ImgElementDel, this getter returns null instead of
                // throwing.
                object obj = ResourceManager.GetObject("ImgElementDel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgFlex {
            get {
                // A bitmap lookup under ImgFlex; the culture used is resourceCulture or the
                // thread's UI culture.
                object obj = ResourceManager.GetObject("ImgFlex", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgGroup {
            get {
                // ImgGroup, ImgGroupAdd and ImgGroupDel are three distinct entries, although their
                // names share a prefix.
                object obj = ResourceManager.GetObject("ImgGroup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgGroupAdd {
            get {
                // The exact key ImgGroupAdd; no prefix matching takes place.
                object obj = ResourceManager.GetObject("ImgGroupAdd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgGroupDel {
            get {
                // Cast to Bitmap; a wrong stored type throws InvalidCastException at this line.
                object obj = ResourceManager.GetObject("ImgGroupDel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgHeightDown {
            get {
                // ImgHeightDown and ImgHeightUp form a pair; ImgWidthDown and ImgWidthUp further
                // down form another.
                object obj = ResourceManager.GetObject("ImgHeightDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgHeightUp {
            get {
                // A GetObject call with the shared culture, like every image property here.
                object obj = ResourceManager.GetObject("ImgHeightUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgMoveDown {
            get {
                // ImgMoveDown and ImgMoveUp are separate keys, read independently.
                object obj = ResourceManager.GetObject("ImgMoveDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgMoveUp {
            get {
                // Returns whatever Bitmap the active culture's set provides, falling back to the
                // neutral set.
                object obj = ResourceManager.GetObject("ImgMoveUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgNewScheme {
            get {
                // The key ImgNewScheme is matched exactly.
                object obj = ResourceManager.GetObject("ImgNewScheme", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgPaste {
            get {
                // ImgPaste is read through the same lookup path as ImgCopy and ImgCut.
                object obj = ResourceManager.GetObject("ImgPaste", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgProtect {
            get {
                // ImgProtect is a bitmap key; it is separate from the string key BelongProtectStr.
                object obj = ResourceManager.GetObject("ImgProtect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgRedo {
            get {
                // ImgRedo and ImgUndo further down are a pair of separate entries.
                object obj = ResourceManager.GetObject("ImgRedo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgRefresh {
            get {
                // Null comes back if the entry is missing; other stored types fail the cast.
                object obj = ResourceManager.GetObject("ImgRefresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgSave {
            get {
                // ImgSave and ImgSaveLib below are distinct keys, even though one name is a prefix
                // of the other.
                object obj = ResourceManager.GetObject("ImgSave", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgSaveLib {
            get {
                // The exact match on ImgSaveLib keeps this entry from resolving to ImgSave.
                object obj = ResourceManager.GetObject("ImgSaveLib", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgSimulate {
            get {
                // ImgSimulate and ImgStopSimulation are separate bitmap entries.
                object obj = ResourceManager.GetObject("ImgSimulate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgStopSimulation {
            get {
                // A GetObject lookup under ImgStopSimulation.
                object obj = ResourceManager.GetObject("ImgStopSimulation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgTileHoriz {
            get {
                // ImgTileHoriz and ImgTileVertical use different abbreviation styles, and each key
                // must match as written.
                object obj = ResourceManager.GetObject("ImgTileHoriz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgTileVertical {
            get {
                // The full word Vertical is part of the key here.
                object obj = ResourceManager.GetObject("ImgTileVertical", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgUnCheck {
            get {
                // The capital C in ImgUnCheck is significant, because the lookup is
                // case-sensitive.
                object obj = ResourceManager.GetObject("ImgUnCheck", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgUndo {
            get {
                // The undo image entry, read through the shared manager.
                object obj = ResourceManager.GetObject("ImgUndo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgWidthDown {
            get {
                // ImgWidthDown is looked up by exact name.
                object obj = ResourceManager.GetObject("ImgWidthDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImgWidthUp {
            get {
                // The last of the Img bitmap keys; the same cast rules apply.
                object obj = ResourceManager.GetObject("ImgWidthUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// A separate entry from AnalogIncorrectValue above, so the two can hold different texts.
        /// </summary>
        internal static string IncorrectAnalogValue {
            get {
                return ResourceManager.GetString("IncorrectAnalogValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// A long single-literal key; all of it must match the entry name.
        /// </summary>
        internal static string IncorrectElementWithTheSameNameAndDifferentSignalTypes {
            get {
                return ResourceManager.GetString("IncorrectElementWithTheSameNameAndDifferentSignalTypes", resourceCulture);
            }
        }
        
        /// <summary>
        /// LabelAlreadyExistInScheme is fetched on every read, with no caching in this class.
        /// </summary>
        internal static string LabelAlreadyExistInScheme {
            get {
                return ResourceManager.GetString("LabelAlreadyExistInScheme", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key LabelOutputsHaveBeenCleared is looked up with the active culture.
        /// </summary>
        internal static string LabelOutputsHaveBeenCleared {
            get {
                return ResourceManager.GetString("LabelOutputsHaveBeenCleared", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the spelling Diapason, and the entry must use the same spelling.
        /// </summary>
        internal static string LogicBufferDiapasonOverflow {
            get {
                return ResourceManager.GetString("LogicBufferDiapasonOverflow", resourceCulture);
            }
        }
        
        /// <summary>
        /// LogicCompilingError and LogicCompilingInProgress are separate keys that share a prefix.
        /// </summary>
        internal static string LogicCompilingError {
            get {
                return ResourceManager.GetString("LogicCompilingError", resourceCulture);
            }
        }
        
        /// <summary>
        /// An ordinary lookup; a null result means the key is absent from every set in the fallback
        /// chain.
        /// </summary>
        internal static string LogicCompilingInProgress {
            get {
                return ResourceManager.GetString("LogicCompilingInProgress", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key LogicEditorFindElementInfo is read as written.
        /// </summary>
        internal static string LogicEditorFindElementInfo {
            get {
                return ResourceManager.GetString("LogicEditorFindElementInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text comes from the entry named LogicElementsMustBeConnectedOrDisconnected.
        /// </summary>
        internal static string LogicElementsMustBeConnectedOrDisconnected {
            get {
                return ResourceManager.GetString("LogicElementsMustBeConnectedOrDisconnected", resourceCulture);
            }
        }
        
        /// <summary>
        /// LogicErrorStr and LogicMessageStr further down are separate entries with a common Str
        /// suffix.
        /// </summary>
        internal static string LogicErrorStr {
            get {
                return ResourceManager.GetString("LogicErrorStr", resourceCulture);
            }
        }
        
        /// <summary>
        /// LogicLibrary_ImportUserLibraryError is one of several LogicLibrary keys, each looked up
        /// by its full name.
        /// </summary>
        internal static string LogicLibrary_ImportUserLibraryError {
            get {
                return ResourceManager.GetString("LogicLibrary_ImportUserLibraryError", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key LogicLibraryControl_Group is short and exact, and it is distinct from
        /// GroupBelongingStr.
        /// </summary>
        internal static string LogicLibraryControl_Group {
            get {
                return ResourceManager.GetString("LogicLibraryControl_Group", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key includes the method segment UpdateLogicLibraryTreeView; the whole name must
        /// match.
        /// </summary>
        internal static string LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode {
            get {
                return ResourceManager.GetString("LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode", resourceCulture);
            }
        }
        
        /// <summary>
        /// Cyrillic suffix keys from the same method are separate entries and must match character
        /// for character.
        /// </summary>
        internal static string LogicLibraryControl_UpdateLogicLibraryTreeView_Внешняя_логика_защит {
            get {
                return ResourceManager.GetString("LogicLibraryControl_UpdateLogicLibraryTreeView_Внешняя_логика_защит", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another key from the same method, differing only in its Cyrillic tail.
        /// </summary>
        internal static string LogicLibraryControl_UpdateLogicLibraryTreeView_Декораторы {
            get {
                return ResourceManager.GetString("LogicLibraryControl_UpdateLogicLibraryTreeView_Декораторы", resourceCulture);
            }
        }
        
        /// <summary>
        /// The shortest of the UpdateLogicLibraryTreeView keys, matched in full.
        /// </summary>
        internal static string LogicLibraryControl_UpdateLogicLibraryTreeView_Общие {
            get {
                return ResourceManager.GetString("LogicLibraryControl_UpdateLogicLibraryTreeView_Общие", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the spelling Functinal, and the entry must match it.
        /// </summary>
        internal static string LogicLibraryFunctinalBlocksName {
            get {
                return ResourceManager.GetString("LogicLibraryFunctinalBlocksName", resourceCulture);
            }
        }
        
        /// <summary>
        /// LogicLibraryLoadingError and LogicLibrarySaveError are paired but independent keys.
        /// </summary>
        internal static string LogicLibraryLoadingError {
            get {
                return ResourceManager.GetString("LogicLibraryLoadingError", resourceCulture);
            }
        }
        
        /// <summary>
        /// An ordinary lookup of the save-error text.
        /// </summary>
        internal static string LogicLibrarySaveError {
            get {
                return ResourceManager.GetString("LogicLibrarySaveError", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key LogicMessageStr is read with the active culture.
        /// </summary>
        internal static string LogicMessageStr {
            get {
                return ResourceManager.GetString("LogicMessageStr", resourceCulture);
            }
        }
        
        /// <summary>
        /// LogicProtectGroupStrNone is matched in full, including the None suffix.
        /// </summary>
        internal static string LogicProtectGroupStrNone {
            get {
                return ResourceManager.GetString("LogicProtectGroupStrNone", resourceCulture);
            }
        }
        
        internal static string LogicSchemeEditor_AddElementsRange_Ограничение_на_кол_используемых_программных_накладок {
            get {
                // The two literals join at the boundary "накладо" + "к" into one constant key; the
                // split inside the word does not affect the lookup.
                return ResourceManager.GetString("LogicSchemeEditor_AddElementsRange_Ограничение_на_кол_используемых_программных_накладо" +
                        "к", resourceCulture);
            }
        }
        
        /// <summary>
        /// LogicSchemeEditor_ prefixes a large group of keys. The prefix carries no meaning for the
        /// lookup; each key is simply a full entry name.
        /// </summary>
        internal static string LogicSchemeEditor_BlockAddress {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_BlockAddress", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key LogicSchemeEditor_BlocksCount is looked up as written.
        /// </summary>
        internal static string LogicSchemeEditor_BlocksCount {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_BlocksCount", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key LogicSchemeEditor_CanNotPasteElements is read with the current culture.
        /// </summary>
        internal static string LogicSchemeEditor_CanNotPasteElements {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_CanNotPasteElements", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key ends in a bare underscore and is different from the CheckBuffersOverflow keys
        /// that have Cyrillic tails.
        /// </summary>
        internal static string LogicSchemeEditor_CheckBuffersOverflow_ {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_CheckBuffersOverflow_", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CheckBuffersOverflow keys from here down differ only in their Cyrillic suffixes, and
        /// each one resolves separately.
        /// </summary>
        internal static string LogicSchemeEditor_CheckBuffersOverflow_буфер_временной_логики {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_CheckBuffersOverflow_буфер_временной_логики", resourceCulture);
            }
        }
        
        /// <summary>
        /// An exact-match lookup; the long Cyrillic suffix is part of the key.
        /// </summary>
        internal static string LogicSchemeEditor_CheckBuffersOverflow_буфер_уставок_логических_элементов {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_CheckBuffersOverflow_буфер_уставок_логических_элементов", resourceCulture);
            }
        }
        
        /// <summary>
        /// Distinct from the previous key despite the shared wording, because the final segment
        /// differs.
        /// </summary>
        internal static string LogicSchemeEditor_CheckBuffersOverflow_буфер_уставок_программных_накладок {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_CheckBuffersOverflow_буфер_уставок_программных_накладок", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key starts its suffix with a different word from the buffer keys above, and it is
        /// matched in full.
        /// </summary>
        internal static string LogicSchemeEditor_CheckBuffersOverflow_временный_буфер_логических_элементов {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_CheckBuffersOverflow_временный_буфер_логических_элементов", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another CheckBuffersOverflow key, differing from its neighbours only in its last words.
        /// </summary>
        internal static string LogicSchemeEditor_CheckBuffersOverflow_временный_буфер_программных_накладок {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_CheckBuffersOverflow_временный_буфер_программных_накладок", resourceCulture);
            }
        }
        
        /// <summary>
        /// An exact lookup of this buffer-overflow text.
        /// </summary>
        internal static string LogicSchemeEditor_CheckBuffersOverflow_временный_буфер_ресурса_выключателей {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_CheckBuffersOverflow_временный_буфер_ресурса_выключателей", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing underscore is part of this key.
        /// </summary>
        internal static string LogicSchemeEditor_CheckBuffersOverflow_Ошибка_переполнения_буфера_ {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_CheckBuffersOverflow_Ошибка_переполнения_буфера_", resourceCulture);
            }
        }
        
        internal static string LogicSchemeEditor_CheckSchemeForUnusedConnectors_Ваша_схема_использует_цепи_матрицы_отключения__которым_не_назначены_цепи_блока_реле_ {
            get {
                // The two literals form one constant key; the break inside a Cyrillic word has no
                // effect at run time.
                return ResourceManager.GetString("LogicSchemeEditor_CheckSchemeForUnusedConnectors_Ваша_схема_использует_цепи_матрицы_отк" +
                        "лючения__которым_не_назначены_цепи_блока_реле_", resourceCulture);
            }
        }
        
        internal static string LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Добавление_выбранных_элементов_запрещено__элемент__Приемные_цепи__уже_существует_ {
            get {
                // A split literal again: the double underscore after the break is kept as written
                // in the joined key.
                return ResourceManager.GetString("LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Добавление_выбранных_элементов_запрещено" +
                        "__элемент__Приемные_цепи__уже_существует_", resourceCulture);
            }
        }
        
        internal static string LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Добавление_некоторых_выбранных_элементов_возможно_только_в_подсхемах_ {
            get {
                // The joined key ends in "_возможно_только_в_подсхемах_", and its trailing
                // underscore must match the entry.
                return ResourceManager.GetString("LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Добавление_некоторых_выбранных_элементов" +
                        "_возможно_только_в_подсхемах_", resourceCulture);
            }
        }
        
        internal static string LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Добавление_некоторых_выбранных_элементов_запрещено_политикой_ограничения_функциональности_ {
            get {
                // This key shares its first half with the previous one and differs after
                // "элементов", so the two entries never collide.
                return ResourceManager.GetString("LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Добавление_некоторых_выбранных_элементов" +
                        "_запрещено_политикой_ограничения_функциональности_", resourceCulture);
            }
        }
        
        internal static string LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Изменение_подсхемы_запрещено_политикой_ограничения_функциональности_ {
            get {
                // The split comes in the middle of a word; the constant key is identical to the
                // unsplit text.
                return ResourceManager.GetString("LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Изменение_подсхемы_запрещено_политикой_о" +
                        "граничения_функциональности_", resourceCulture);
            }
        }
        
        internal static string LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Подсхемой_пользовательского_элемента_не_поддерживаются_некоторые_добавляемые_элементы {
            get {
                // The last of the ElementsCanBeAddedIntoLogic keys, joined from two literals into
                // one constant.
                return ResourceManager.GetString("LogicSchemeEditor_ElementsCanBeAddedIntoLogic_Подсхемой_пользовательского_элемента_не_п" +
                        "оддерживаются_некоторые_добавляемые_элементы", resourceCulture);
            }
        }
        
        /// <summary>
        /// A short Latin key that is separate from the long Cyrillic keys around it.
        /// </summary>
        internal static string LogicSchemeEditor_ElementsNotSupportedByScheme {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_ElementsNotSupportedByScheme", resourceCulture);
            }
        }
        
        internal static string LogicSchemeEditor_enableFlexLogicAction_Execute_Признак_использования_гибкой_логики_изменился_на__0_ {
            get {
                // The joined key ends in "__0_". Here it is only part of the name, and this getter
                // does no formatting of the returned text.
                return ResourceManager.GetString("LogicSchemeEditor_enableFlexLogicAction_Execute_Признак_использования_гибкой_логики_изме" +
                        "нился_на__0_", resourceCulture);
            }
        }
        
        /// <summary>
        /// LogicSchemeEditor_File_not_Compile and LogicSchemeEditor_Logic_not_Compile below differ
        /// by one segment and are separate keys.
        /// </summary>
        internal static string LogicSchemeEditor_File_not_Compile {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_File_not_Compile", resourceCulture);
            }
        }
        
        /// <summary>
        /// An exact lookup of the file-not-saved text.
        /// </summary>
        internal static string LogicSchemeEditor_File_not_Save {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_File_not_Save", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key LogicSchemeEditor_File_Save_Attempt is read with the active culture.
        /// </summary>
        internal static string LogicSchemeEditor_File_Save_Attempt {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_File_Save_Attempt", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the next differ only by the trailing "__0__", and each resolves to its own
        /// entry.
        /// </summary>
        internal static string LogicSchemeEditor_LoadSchemeFromArh_В_конфигурации_не_найдена_логика_ {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_LoadSchemeFromArh_В_конфигурации_не_найдена_логика_", resourceCulture);
            }
        }
        
        /// <summary>
        /// The longer twin of the previous key; the lookup does not fall back from one to the
        /// other.
        /// </summary>
        internal static string LogicSchemeEditor_LoadSchemeFromArh_В_конфигурации_не_найдена_логика___0__ {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_LoadSchemeFromArh_В_конфигурации_не_найдена_логика___0__", resourceCulture);
            }
        }
        
        /// <summary>
        /// LogicSchemeEditor_Logic is a separate key from LogicSchemeEditor_Логика below, and from
        /// every longer LogicSchemeEditor_Logic_ key.
        /// </summary>
        internal static string LogicSchemeEditor_Logic {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Логика.
        /// </summary>
        internal static string LogicSchemeEditor_Логика {
            // The Cyrillic key is looked up by exact name, like the Latin one above.
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Логика", resourceCulture);
            }
        }
        
        /// <summary>
        /// The LogicSchemeEditor_Logic_ keys that follow share a prefix, but each is resolved only
        /// by its complete name.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Add_Item_to_Logic {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Add_Item_to_Logic", resourceCulture);
            }
        }
        
        /// <summary>
        /// LogicSchemeEditor_Logic_Attention is a prefix of the next key, and exact matching keeps
        /// them apart.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Attention {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Attention", resourceCulture);
            }
        }
        
        /// <summary>
        /// The longer Attention key, matched in full.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Attention_The_wrong_choice {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Attention_The_wrong_choice", resourceCulture);
            }
        }
        
        /// <summary>
        /// A compile-error text, separate from the CPLogicShaper and LogicCompilingError keys
        /// above.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Compilation_Logic_Error {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Compilation_Logic_Error", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps Compile_successfully in lower case after the underscore, and it must match
        /// exactly.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Compile_successfully {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Compile_successfully", resourceCulture);
            }
        }
        
        /// <summary>
        /// An ordinary lookup of the compiling-in-progress text.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Compiling_Logic {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Compiling_Logic", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CZG, DAT and LZG keys below follow the same pattern, with the upper-case
        /// abbreviation part of each key.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_CZG_File_not_specify {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_CZG_File_not_specify", resourceCulture);
            }
        }
        
        /// <summary>
        /// The DAT variant of the same key pattern.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_DAT_File_not_specify {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_DAT_File_not_specify", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key includes the segment Editor_Saving_Logic and is matched as written.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Editor_Saving_Logic {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Editor_Saving_Logic", resourceCulture);
            }
        }
        
        /// <summary>
        /// Emulation_Logic is a prefix of the next key's name; the lookup is exact.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Emulation_Logic {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Emulation_Logic", resourceCulture);
            }
        }
        
        /// <summary>
        /// The error variant of the emulation text, stored in a separate entry.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Emulation_Logic_Error {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Emulation_Logic_Error", resourceCulture);
            }
        }
        
        /// <summary>
        /// An exact lookup of this failed-to-open text.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Failed_to_open_circuit_logic {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Failed_to_open_circuit_logic", resourceCulture);
            }
        }
        
        /// <summary>
        /// LogicSchemeEditor_Logic_File_8 is a prefix of the next key, and exact matching keeps the
        /// two apart.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_File_8 {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_File_8", resourceCulture);
            }
        }
        
        /// <summary>
        /// The generating-error variant under its own key.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_File_8_generating_error {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_File_8_generating_error", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key LogicSchemeEditor_Logic_File_Save_Error differs from
        /// LogicSchemeEditor_File_not_Save above and is read separately.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_File_Save_Error {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_File_Save_Error", resourceCulture);
            }
        }
        
        /// <summary>
        /// The success text for generated files, read with the active culture.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_File_successfully_generated {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_File_successfully_generated", resourceCulture);
            }
        }
        
        /// <summary>
        /// The doubled "Logic_Logic" in the key has to appear the same way in the entry name.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Logic_Editor {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Logic_Editor", resourceCulture);
            }
        }
        
        /// <summary>
        /// The LZG variant of the not-specified pattern.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_LZG_File_not_specify {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_LZG_File_not_specify", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Logic_not_Compile key is a prefix of the next one; each is found only by its full
        /// name.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_not_Compile {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_not_Compile", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Count variant, under its own entry.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_not_Compile_Count {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_not_Compile_Count", resourceCulture);
            }
        }
        
        /// <summary>
        /// An exact lookup of the cannot-be-created text.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Scheme_can_not_be_created {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Scheme_can_not_be_created", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key LogicSchemeEditor_Logic_Scheme_has_been_changed is read on each access, so a
        /// Culture change takes effect immediately.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Scheme_has_been_changed {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Scheme_has_been_changed", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key includes "and_not_Group" in full.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Select_an_Item_and_not_Group {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Select_an_Item_and_not_Group", resourceCulture);
            }
        }
        
        /// <summary>
        /// An ordinary lookup of the file-settings prompt.
        /// </summary>
        internal static string LogicSchemeEditor_Logic_Set_File_settings {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Logic_Set_File_settings", resourceCulture);
            }
        }
        
        /// <summary>
        /// The LogicSchemeEditor_LogicSchemeEditor_ keys repeat the prefix twice, and the
        /// repetition is part of each name.
        /// </summary>
        internal static string LogicSchemeEditor_LogicSchemeEditor_неподключенные {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_LogicSchemeEditor_неподключенные", resourceCulture);
            }
        }
        
        /// <summary>
        /// A Cyrillic-suffixed key from the same group, matched exactly.
        /// </summary>
        internal static string LogicSchemeEditor_LogicSchemeEditor_по_адресу {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_LogicSchemeEditor_по_адресу", resourceCulture);
            }
        }
        
        /// <summary>
        /// Differs from the previous key only in its last Cyrillic word.
        /// </summary>
        internal static string LogicSchemeEditor_LogicSchemeEditor_по_элементу {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_LogicSchemeEditor_по_элементу", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key LogicSchemeEditor_OutputsCount is looked up as written.
        /// </summary>
        internal static string LogicSchemeEditor_OutputsCount {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_OutputsCount", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing underscore after Execute is part of the key.
        /// </summary>
        internal static string LogicSchemeEditor_PasteElementsFromBufferCommand_Execute_ {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_PasteElementsFromBufferCommand_Execute_", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the next share the SaveAndCompileLogic prefix but end differently, so they
        /// resolve to separate texts.
        /// </summary>
        internal static string LogicSchemeEditor_SaveAndCompileLogic__Скомпилированная_часть_была_изменена__ {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_SaveAndCompileLogic__Скомпилированная_часть_была_изменена__", resourceCulture);
            }
        }
        
        /// <summary>
        /// The second SaveAndCompileLogic message key, read independently of the first.
        /// </summary>
        internal static string LogicSchemeEditor_SaveAndCompileLogic__Скомпилированная_часть_осталась_неизменной_ {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_SaveAndCompileLogic__Скомпилированная_часть_осталась_неизменной_", resourceCulture);
            }
        }
        
        /// <summary>
        /// The shortest SaveAndCompileLogic key, matched in full.
        /// </summary>
        internal static string LogicSchemeEditor_SaveAndCompileLogic_Компиляция_завершена {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_SaveAndCompileLogic_Компиляция_завершена", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key LogicSchemeEditor_ScaleOfScheme is read with the active culture.
        /// </summary>
        internal static string LogicSchemeEditor_ScaleOfScheme {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_ScaleOfScheme", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key includes the method segment StartLogicReadOnlyEmulation.
        /// </summary>
        internal static string LogicSchemeEditor_StartLogicReadOnlyEmulation_LogicInit {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_StartLogicReadOnlyEmulation_LogicInit", resourceCulture);
            }
        }
        
        /// <summary>
        /// A separate key from the read-only emulation text above.
        /// </summary>
        internal static string LogicSchemeEditor_StartLogicSimulation_Text {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_StartLogicSimulation_Text", resourceCulture);
            }
        }
        
        /// <summary>
        /// A key with a Latin method name and a Cyrillic tail, matched character for character.
        /// </summary>
        internal static string LogicSchemeEditor_toolStripMenuItemShowHideLine_Click_Скрытие_линии_в_логике {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_toolStripMenuItemShowHideLine_Click_Скрытие_линии_в_логике", resourceCulture);
            }
        }
        
        /// <summary>
        /// LogicSchemeEditor_Word is looked up as written.
        /// </summary>
        internal static string LogicSchemeEditor_Word {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Word", resourceCulture);
            }
        }
        
        /// <summary>
        /// A Cyrillic-suffixed key, distinct from LogicSchemeEditor_Logic and
        /// LogicSchemeEditor_Логика.
        /// </summary>
        internal static string LogicSchemeEditor_Схема {
            get {
                return ResourceManager.GetString("LogicSchemeEditor_Схема", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three LogicSimReceptionChainsPropertiesForm keys are separate entries that differ
        /// only at the end.
        /// </summary>
        internal static string LogicSimReceptionChainsPropertiesFormDigitalBlockNames {
            get {
                return ResourceManager.GetString("LogicSimReceptionChainsPropertiesFormDigitalBlockNames", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key uses the singular BlockName, while the previous one uses BlockNames.
        /// </summary>
        internal static string LogicSimReceptionChainsPropertiesFormHardwareBlockName {
            get {
                return ResourceManager.GetString("LogicSimReceptionChainsPropertiesFormHardwareBlockName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Input variant of the same group.
        /// </summary>
        internal static string LogicSimReceptionChainsPropertiesFormInput {
            get {
                return ResourceManager.GetString("LogicSimReceptionChainsPropertiesFormInput", resourceCulture);
            }
        }
        
        internal static string MainLogicScheme_CompileLogicScheme_В_логике_имеются_неинициализированные_коннекторы__Возможно_не_скомпилирована_жесткая_логика_ {
            get {
                // The two literals join into one constant key; the split falls after the letter
                // "В".
                return ResourceManager.GetString("MainLogicScheme_CompileLogicScheme_В_логике_имеются_неинициализированные_коннекторы__В" +
                        "озможно_не_скомпилирована_жесткая_логика_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap match {
            get {
                // match and match1 are separate bitmap keys, and the digit suffix is part of the
                // name.
                object obj = ResourceManager.GetObject("match", resourceCulture);
                // A cast to Bitmap, with null passed through when the entry is missing.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap match1 {
            get {
                // The entry named match1, read independently of match.
                object obj = ResourceManager.GetObject("match1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This key is a prefix of the next one's name, and exact matching keeps them distinct.
        /// </summary>
        internal static string MonostableConstantPropertiesView_LoadElementProperties_Формирователь_импульсов {
            get {
                return ResourceManager.GetString("MonostableConstantPropertiesView_LoadElementProperties_Формирователь_импульсов", resourceCulture);
            }
        }
        
        internal static string MonostableConstantPropertiesView_LoadElementProperties_Формирователь_импульсов_с_прерыванием {
            get {
                // The two literals are joined into one constant key ending in "с_прерыванием".
                return ResourceManager.GetString("MonostableConstantPropertiesView_LoadElementProperties_Формирователь_импульсов_с_прерыв" +
                        "анием", resourceCulture);
            }
        }
        
        /// <summary>
        /// OcsKey, OcsMatrix and OcsVariable are three independent keys.
        /// </summary>
        internal static string OcsKey {
            get {
                return ResourceManager.GetString("OcsKey", resourceCulture);
            }
        }
        
        /// <summary>
        /// An exact lookup of OcsMatrix.
        /// </summary>
        internal static string OcsMatrix {
            get {
                return ResourceManager.GetString("OcsMatrix", resourceCulture);
            }
        }
        
        /// <summary>
        /// An exact lookup of OcsVariable.
        /// </summary>
        internal static string OcsVariable {
            get {
                return ResourceManager.GetString("OcsVariable", resourceCulture);
            }
        }
        
        /// <summary>
        /// The OptionsForm_DefaultLogicBufferSizes keys each end in a different Cyrillic phrase,
        /// and each is looked up by its full name.
        /// </summary>
        internal static string OptionsForm_DefaultLogicBufferSizes_Временные_переменные_других_логических_элементов {
            get {
                return ResourceManager.GetString("OptionsForm_DefaultLogicBufferSizes_Временные_переменные_других_логических_элементов", resourceCulture);
            }
        }
        
        internal static string OptionsForm_DefaultLogicBufferSizes_Временные_переменные_ресурса_выкл__и_программных_накладок {
            get {
                // The split inside the last word does not change the joined constant key.
                return ResourceManager.GetString("OptionsForm_DefaultLogicBufferSizes_Временные_переменные_ресурса_выкл__и_программных_на" +
                        "кладок", resourceCulture);
            }
        }
        
        /// <summary>
        /// A long single-literal key, matched in full.
        /// </summary>
        internal static string OptionsForm_DefaultLogicBufferSizes_Память_под_уставки_других_логических_элементов {
            get {
                return ResourceManager.GetString("OptionsForm_DefaultLogicBufferSizes_Память_под_уставки_других_логических_элементов", resourceCulture);
            }
        }
        
        /// <summary>
        /// Differs from the previous key only in its final phrase.
        /// </summary>
        internal static string OptionsForm_DefaultLogicBufferSizes_Память_под_уставки_программных_накладок {
            get {
                return ResourceManager.GetString("OptionsForm_DefaultLogicBufferSizes_Память_под_уставки_программных_накладок", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another DefaultLogicBufferSizes key with its own Cyrillic tail.
        /// </summary>
        internal static string OptionsForm_DefaultLogicBufferSizes_Размер_временной_логики {
            get {
                return ResourceManager.GetString("OptionsForm_DefaultLogicBufferSizes_Размер_временной_логики", resourceCulture);
            }
        }
        
        /// <summary>
        /// The shortest DefaultLogicBufferSizes key.
        /// </summary>
        internal static string OptionsForm_DefaultLogicBufferSizes_Резерв {
            get {
                return ResourceManager.GetString("OptionsForm_DefaultLogicBufferSizes_Резерв", resourceCulture);
            }
        }
        
        /// <summary>
        /// The OptionsForm_OptionsForm_Load keys repeat the form name, and the repetition belongs
        /// to the key.
        /// </summary>
        internal static string OptionsForm_OptionsForm_Load_Временные_переменные_программных_накладок {
            get {
                return ResourceManager.GetString("OptionsForm_OptionsForm_Load_Временные_переменные_программных_накладок", resourceCulture);
            }
        }
        
        /// <summary>
        /// The second Load key, differing only in its tail.
        /// </summary>
        internal static string OptionsForm_OptionsForm_Load_Временные_переменные_ресурса_выключателя {
            get {
                return ResourceManager.GetString("OptionsForm_OptionsForm_Load_Временные_переменные_ресурса_выключателя", resourceCulture);
            }
        }
        
        /// <summary>
        /// PulseGeneratorError and PulseLengthError are separate keys.
        /// </summary>
        internal static string PulseGeneratorError {
            get {
                return ResourceManager.GetString("PulseGeneratorError", resourceCulture);
            }
        }
        
        /// <summary>
        /// An exact lookup of PulseLengthError.
        /// </summary>
        internal static string PulseLengthError {
            get {
                return ResourceManager.GetString("PulseLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two ReceptionChain_OnChangeConfig keys differ only in their Cyrillic first word.
        /// </summary>
        internal static string ReceptionChain_OnChangeConfig_Аппаратные_дискретные_входы {
            get {
                return ResourceManager.GetString("ReceptionChain_OnChangeConfig_Аппаратные_дискретные_входы", resourceCulture);
            }
        }
        
        /// <summary>
        /// The second OnChangeConfig key, read independently.
        /// </summary>
        internal static string ReceptionChain_OnChangeConfig_Цифровые_дискретные_входы {
            get {
                return ResourceManager.GetString("ReceptionChain_OnChangeConfig_Цифровые_дискретные_входы", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ReceptionChainsPropertiesForm_ApplyEffectToEntireList is read as written.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_ApplyEffectToEntireList {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_ApplyEffectToEntireList", resourceCulture);
            }
        }
        
        internal static string ReceptionChainsPropertiesForm_buttonOK_Click_Между_именами_функций_не_должны_присутствовать_пустые_имена_ {
            get {
                // The literals are joined into one constant key before lookup; the split inside a
                // word has no effect.
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_buttonOK_Click_Между_именами_функций_не_должны_присутствов" +
                        "ать_пустые_имена_", resourceCulture);
            }
        }
        
        /// <summary>
        /// ChainName and Name below are separate keys, and the shorter one is not a fallback for
        /// the longer.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_ChainName {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_ChainName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ReceptionChainsPropertiesForm_Name is matched exactly.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Name {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ReceptionChainsPropertiesForm_Titles_ keys from here on are independent entries,
        /// each found only by its full name.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_ActiveSettingGroup {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_ActiveSettingGroup", resourceCulture);
            }
        }
        
        /// <summary>
        /// DigitalReceptionSignals and DigitalTransmissionSignals differ in one word and resolve
        /// separately.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_DigitalReceptionSignals {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_DigitalReceptionSignals", resourceCulture);
            }
        }
        
        /// <summary>
        /// The transmission variant, under its own entry.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_DigitalTransmissionSignals {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_DigitalTransmissionSignals", resourceCulture);
            }
        }
        
        /// <summary>
        /// An exact lookup under the Titles_ prefix.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_DiscreteInputs {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_DiscreteInputs", resourceCulture);
            }
        }
        
        /// <summary>
        /// EventsCP and EventsFP differ by a single letter and are matched case-sensitively.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_EventsCP {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_EventsCP", resourceCulture);
            }
        }
        
        /// <summary>
        /// The FP variant of the events title.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_EventsFP {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_EventsFP", resourceCulture);
            }
        }
        
        /// <summary>
        /// The upper-case SVBuffer segment is part of the key.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_PropertiesSVBuffer {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_PropertiesSVBuffer", resourceCulture);
            }
        }
        
        /// <summary>
        /// ReceiverSignals and ReceiverState are separate keys.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_ReceiverSignals {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_ReceiverSignals", resourceCulture);
            }
        }
        
        /// <summary>
        /// The state variant for the receiver.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_ReceiverState {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_ReceiverState", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ReceptionChainsPropertiesForm_Titles_SignalConsoleAddress is read as written.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_SignalConsoleAddress {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_SignalConsoleAddress", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ReceptionChainsPropertiesForm_Titles_SlowLogicSignals is looked up with the
        /// active culture.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_SlowLogicSignals {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_SlowLogicSignals", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ReceptionChainsPropertiesForm_Titles_SwitchControls is matched exactly.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_SwitchControls {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_SwitchControls", resourceCulture);
            }
        }
        
        /// <summary>
        /// TransmitterSignals uses the full spelling, unlike the next key.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_TransmitterSignals {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_TransmitterSignals", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the spelling TrnsmitterState, and the entry must use exactly that text.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_TrnsmitterState {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_TrnsmitterState", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Cyrillic Titles_ keys from here on are matched character for character.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_Буфер_вычисляемых_величин {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_Буфер_вычисляемых_величин", resourceCulture);
            }
        }
        
        /// <summary>
        /// Another Cyrillic title key with its own tail.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_Буфер_готовности_виртуальных_блоков {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_Буфер_готовности_виртуальных_блоков", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in "ио", and it is matched exactly.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_Ввод_вывод_ио {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_Ввод_вывод_ио", resourceCulture);
            }
        }
        
        /// <summary>
        /// A Cyrillic title key, read independently of its neighbours.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_Выключатели_мнемосхемы {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_Выключатели_мнемосхемы", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ReceptionChainsPropertiesForm_Titles_Выходы_измерительных_органов is looked up
        /// as written.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_Выходы_измерительных_органов {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_Выходы_измерительных_органов", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is a prefix of the next two, and exact matching keeps all three apart.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_Выходы_матрицы {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_Выходы_матрицы", resourceCulture);
            }
        }
        
        /// <summary>
        /// The flexible-logic variant of the matrix-outputs title.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_Выходы_матрицы_гибкой_логики {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_Выходы_матрицы_гибкой_логики", resourceCulture);
            }
        }
        
        /// <summary>
        /// The access-matrix variant, under its own entry.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_Выходы_матрицы_доступа {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_Выходы_матрицы_доступа", resourceCulture);
            }
        }
        
        /// <summary>
        /// A Cyrillic title key for the user buffer, matched in full.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_Пользовательский_буфер {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_Пользовательский_буфер", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ReceptionChainsPropertiesForm_Titles_Ресурс_выключателей is read with the active
        /// culture.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_Ресурс_выключателей {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_Ресурс_выключателей", resourceCulture);
            }
        }
        
        /// <summary>
        /// A mixed Cyrillic and Latin key ending in Smv, and that case is significant.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_Свойства_потоков_блоков_Smv {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_Свойства_потоков_блоков_Smv", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ReceptionChainsPropertiesForm_Titles_Служебные_сигналы is looked up exactly.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_Служебные_сигналы {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_Служебные_сигналы", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last Cyrillic Titles_ key.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Titles_События_клавиатуры {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Titles_События_клавиатуры", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ReceptionChainsPropertiesForm_Warning is matched as written.
        /// </summary>
        internal static string ReceptionChainsPropertiesForm_Warning {
            get {
                return ResourceManager.GetString("ReceptionChainsPropertiesForm_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        /// The rising-edge partner of FallingEdgeOfBooleanVariable above.
        /// </summary>
        internal static string RisingEdgeOfBooleanVariable {
            get {
                return ResourceManager.GetString("RisingEdgeOfBooleanVariable", resourceCulture);
            }
        }
        
        internal static string RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_LogicEditor__Параметры_элемента_ {
            get {
                // The two literals join into one constant key; the break inside a Cyrillic word
                // has no effect.
                return ResourceManager.GetString("RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_LogicEditor__Параметры_эл" +
                        "емента_", resourceCulture);
            }
        }
        
        internal static string RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Введённое_имя_уже_используется_другим_элементом__Введите_другое_название_ {
            get {
                // This joined key shares its long FormClosing prefix with the keys before and
                // after it, but differs in its message part.
                return ResourceManager.GetString("RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Введённое_имя_уже_использ" +
                        "уется_другим_элементом__Введите_другое_название_", resourceCulture);
            }
        }
        
        internal static string RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Название_элемента_не_может_быть_пустым__Введите_имя_ {
            get {
                // The third FormClosing key, joined from two literals into one constant.
                return ResourceManager.GetString("RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Название_элемента_не_може" +
                        "т_быть_пустым__Введите_имя_", resourceCulture);
            }
        }
        
        /// <summary>
        /// Search is a string key, separate from the bitmap key Img_Search.
        /// </summary>
        internal static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SignalPropertiesForm_ keys that follow are independent entries under a shared
        /// prefix.
        /// </summary>
        internal static string SignalPropertiesForm_Analog_inputs {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_Analog_inputs", resourceCulture);
            }
        }
        
        /// <summary>
        /// BlockExtState and BlockStateDiag are separate keys.
        /// </summary>
        internal static string SignalPropertiesForm_BlockExtState {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_BlockExtState", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SignalPropertiesForm_BlockStateDiag is looked up exactly.
        /// </summary>
        internal static string SignalPropertiesForm_BlockStateDiag {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_BlockStateDiag", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SignalPropertiesForm_Calculated_values keeps its lower-case second word.
        /// </summary>
        internal static string SignalPropertiesForm_Calculated_values {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_Calculated_values", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fast_logic and Slow_logic further down are paired but separate.
        /// </summary>
        internal static string SignalPropertiesForm_Fast_logic {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_Fast_logic", resourceCulture);
            }
        }
        
        /// <summary>
        /// The upper-case GOOSE segment is part of the key.
        /// </summary>
        internal static string SignalPropertiesForm_GOOSE {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_GOOSE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IEC keys end in different numbers, and each number selects its own entry.
        /// </summary>
        internal static string SignalPropertiesForm_IEC_60870_5_103 {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_IEC_60870_5_103", resourceCulture);
            }
        }
        
        /// <summary>
        /// The 104 variant, read independently of the 103 key.
        /// </summary>
        internal static string SignalPropertiesForm_IEC_60870_5_104 {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_IEC_60870_5_104", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SignalPropertiesForm_Keyboard is read with the active culture.
        /// </summary>
        internal static string SignalPropertiesForm_Keyboard {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_Keyboard", resourceCulture);
            }
        }
        
        /// <summary>
        /// SignalPropertiesForm_MMS is a prefix of the next key, and exact matching keeps them
        /// apart.
        /// </summary>
        internal static string SignalPropertiesForm_MMS {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_MMS", resourceCulture);
            }
        }
        
        /// <summary>
        /// The client variant, under its own entry.
        /// </summary>
        internal static string SignalPropertiesForm_MMS_Client {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_MMS_Client", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SignalPropertiesForm_Mnemoscheme is matched as written.
        /// </summary>
        internal static string SignalPropertiesForm_Mnemoscheme {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_Mnemoscheme", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SignalPropertiesForm_Modbus is looked up exactly.
        /// </summary>
        internal static string SignalPropertiesForm_Modbus {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_Modbus", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SignalPropertiesForm_Service_signals keeps its lower-case second word.
        /// </summary>
        internal static string SignalPropertiesForm_Service_signals {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_Service_signals", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SignalPropertiesForm_Settlement_cycle_signals is matched in full.
        /// </summary>
        internal static string SignalPropertiesForm_Settlement_cycle_signals {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_Settlement_cycle_signals", resourceCulture);
            }
        }
        
        /// <summary>
        /// The slow-logic partner of the fast-logic key above.
        /// </summary>
        internal static string SignalPropertiesForm_Slow_logic {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_Slow_logic", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key includes the method segment UpdateGroups.
        /// </summary>
        internal static string SignalPropertiesForm_UpdateGroups_All {
            get {
                return ResourceManager.GetString("SignalPropertiesForm_UpdateGroups_All", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three Draw keys differ only in the digit before "_й", and each resolves to its own
        /// entry.
        /// </summary>
        internal static string SmvInputsElement_Draw__1_й_полупоток {
            get {
                return ResourceManager.GetString("SmvInputsElement_Draw__1_й_полупоток", resourceCulture);
            }
        }
        
        /// <summary>
        /// The second of the three numbered keys.
        /// </summary>
        internal static string SmvInputsElement_Draw__2_й_полупоток {
            get {
                return ResourceManager.GetString("SmvInputsElement_Draw__2_й_полупоток", resourceCulture);
            }
        }
        
        /// <summary>
        /// The third of the numbered keys.
        /// </summary>
        internal static string SmvInputsElement_Draw__3_й_полупоток {
            get {
                return ResourceManager.GetString("SmvInputsElement_Draw__3_й_полупоток", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SmvInputsElementLabel_ keys from here on start their suffixes in lower case, and
        /// case matters for the lookup.
        /// </summary>
        internal static string SmvInputsElementLabel_good {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_good", resourceCulture);
            }
        }
        
        /// <summary>
        /// The hh prefix in hhError is part of the key.
        /// </summary>
        internal static string SmvInputsElementLabel_hhError {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_hhError", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key mixes cases in hhNoSyncPTP, and the entry must match exactly.
        /// </summary>
        internal static string SmvInputsElementLabel_hhNoSyncPTP {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_hhNoSyncPTP", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SmvInputsElementLabel_invalid is read with the active culture.
        /// </summary>
        internal static string SmvInputsElementLabel_invalid {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_invalid", resourceCulture);
            }
        }
        
        /// <summary>
        /// noSmpSync and noSmpSynch below are two different keys; the trailing "h" alone separates
        /// them.
        /// </summary>
        internal static string SmvInputsElementLabel_noSmpSync {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_noSmpSync", resourceCulture);
            }
        }
        
        /// <summary>
        /// The longer of the two near-identical keys, never confused with the other by the lookup.
        /// </summary>
        internal static string SmvInputsElementLabel_noSmpSynch {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_noSmpSynch", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SmvInputsElementLabel_noValue is looked up exactly.
        /// </summary>
        internal static string SmvInputsElementLabel_noValue {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_noValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SmvInputsElementLabel_oldValue is matched as written.
        /// </summary>
        internal static string SmvInputsElementLabel_oldValue {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_oldValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SmvInputsElementLabel_questionable is read on each access.
        /// </summary>
        internal static string SmvInputsElementLabel_questionable {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_questionable", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SmvInputsElementLabel_replaceStream keeps its lower-case first letter.
        /// </summary>
        internal static string SmvInputsElementLabel_replaceStream {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_replaceStream", resourceCulture);
            }
        }
        
        /// <summary>
        /// smpSyncGlobal and smpSyncLocal are separate keys.
        /// </summary>
        internal static string SmvInputsElementLabel_smpSyncGlobal {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_smpSyncGlobal", resourceCulture);
            }
        }
        
        /// <summary>
        /// The local variant, under its own entry.
        /// </summary>
        internal static string SmvInputsElementLabel_smpSyncLocal {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_smpSyncLocal", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key SmvInputsElementLabel_test is the last of the Smv label keys.
        /// </summary>
        internal static string SmvInputsElementLabel_test {
            get {
                return ResourceManager.GetString("SmvInputsElementLabel_test", resourceCulture);
            }
        }
        
        /// <summary>
        /// A long single-literal key, matched in full.
        /// </summary>
        internal static string The_configuration_file_did_not_contain_a_logic_schema_file {
            get {
                return ResourceManager.GetString("The_configuration_file_did_not_contain_a_logic_schema_file", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ToolStripCloseImage {
            get {
                // The key ToolStripCloseImage names a bitmap entry read through the shared
                // manager.
                object obj = ResourceManager.GetObject("ToolStripCloseImage", resourceCulture);
                // The usual cast rules apply: a missing entry gives null, and another stored type
                // throws.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key UserElementsNotPasteToScheme is looked up as written.
        /// </summary>
        internal static string UserElementsNotPasteToScheme {
            get {
                return ResourceManager.GetString("UserElementsNotPasteToScheme", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the spelling Diapasone, and the entry must match it.
        /// </summary>
        internal static string Validating_ValueIsOutOfRangeOfDiapasoneInteger {
            get {
                return ResourceManager.GetString("Validating_ValueIsOutOfRangeOfDiapasoneInteger", resourceCulture);
            }
        }
        
        /// <summary>
        /// ValueMustBeInRange and ValueNotInRange below are separate keys with separate texts.
        /// </summary>
        internal static string ValueMustBeInRange {
            get {
                return ResourceManager.GetString("ValueMustBeInRange", resourceCulture);
            }
        }
        
        /// <summary>
        /// The final string lookup, with the same null-on-missing behaviour as every GetString call
        /// here.
        /// </summary>
        internal static string ValueNotInRange {
            get {
                return ResourceManager.GetString("ValueNotInRange", resourceCulture);
            }
        }
    }
}
