/*
 * Finds the visual for a scheme element by naming convention and caches it on the element's
 * ElementVisualScheme. The static ViewModel is shared by every visual for the scheme bounds and
 * for running commands, so it must be assigned before clamping or ApplyChanges is used.
 */
using System;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    using System.Windows;
    using ViewModels;

    internal static class SchemeElementVisualSelector
    {
        private static readonly string
            SchemeElementVisualsNamespace = typeof(SchemeElementVisual).Namespace;

        public static MnemoSchemeViewModel ViewModel;

        public static SchemeElementVisual GetSchemeElementVisual(MnemoSchemeElement schemeElement)
        {
            // An element that already has a visual keeps it. Otherwise a new one is created, or
            // null is returned when no matching type exists.
            var ContainerVisual = schemeElement.ElementVisualScheme as SchemeElementVisual;
            if (ContainerVisual != null)
                return ContainerVisual;

            Type visualType = GetSchemeElementVisualType(schemeElement);
            if (visualType != null)
            {
                // Creation needs a public parameterless constructor. Assigning SchemeElement runs
                // the visual's OnSchemeElementChanged before the visual is cached.
                ContainerVisual = (SchemeElementVisual)Activator.CreateInstance(visualType);
                ContainerVisual.SchemeElement = schemeElement;
                schemeElement.ElementVisualScheme = ContainerVisual;
            }
            return ContainerVisual;
        }

        private static Type GetSchemeElementVisualType(MnemoSchemeElement schemeElement)
        {
            if (schemeElement == null) throw new ArgumentNullException("schemeElement");

            string
                schemeElementName = schemeElement.GetType().Name;

            Type
                visualType = GetSchemeElementVisualType(schemeElementName);

            // Example: type SwitchElement first looks up SwitchElementVisual, then strips
            // "Element" and finds SwitchVisual. ShuntingReactor matches ShuntingReactorVisual at
            // once.
            if (visualType == null)
            {
                Match
                    groupAnalysis = Regex.Match(schemeElementName, @"^(.*)Element$");

                if (groupAnalysis.Success)
                {
                    visualType = GetSchemeElementVisualType(groupAnalysis.Groups[1].Value);
                }
            }
            return visualType;
        }

        private static Type GetSchemeElementVisualType(string schemeElementNameBase)
        {
            // Type.GetType with no assembly name searches only the calling assembly and the core
            // library and returns null when nothing matches, so visuals must live in this assembly
            // and namespace.
            return System.Type.GetType(SchemeElementVisualsNamespace + "." + schemeElementNameBase + "Visual");
        }
    }
}
