namespace Syrotec.WpfLibrary.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Syrotec.WpfLibrary.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string OffsetInputDialog_OkButtonClick_Error {
            get {
                return ResourceManager.GetString("OffsetInputDialog_OkButtonClick_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect input: enter a whole number..
        /// </summary>
        internal static string OffsetInputDialog_OkButtonClick_IncorrectInput {
            get {
                return ResourceManager.GetString("OffsetInputDialog_OkButtonClick_IncorrectInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeline.
        /// </summary>
        internal static string TimelineDefaultFileName {
            get {
                return ResourceManager.GetString("TimelineDefaultFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeline files (*.regx)|*.regx|All files (*.*)|*.*.
        /// </summary>
        internal static string TimelineFileFilterText {
            get {
                return ResourceManager.GetString("TimelineFileFilterText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Period: .
        /// </summary>
        internal static string TimelineTabViewModel_PeriodString {
            get {
                return ResourceManager.GetString("TimelineTabViewModel_PeriodString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scale: {0} per division.
        /// </summary>
        internal static string TimelineTabViewModel_ScaleString {
            get {
                return ResourceManager.GetString("TimelineTabViewModel_ScaleString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot scale further..
        /// </summary>
        internal static string TimelineTabViewModel_ScaleUp_CannotScale {
            get {
                return ResourceManager.GetString("TimelineTabViewModel_ScaleUp_CannotScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string Timeline_LongTimeAction_ErrorCaption {
            get {
                return ResourceManager.GetString("Timeline_LongTimeAction_ErrorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The operation failed.
        /// </summary>
        internal static string Timeline_LongTimeAction_ErrorText {
            get {
                return ResourceManager.GetString("Timeline_LongTimeAction_ErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error while drawing: {0}.
        /// </summary>
        internal static string ErrorDrawing {
            get {
                return ResourceManager.GetString("ErrorDrawing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to _active.
        /// </summary>
        internal static string MainForm_GenerateSettingsReport__active {
            get {
                return ResourceManager.GetString("MainForm_GenerateSettingsReport__active", resourceCulture);
            }
        }
    }
}
