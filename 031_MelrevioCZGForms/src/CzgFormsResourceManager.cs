/*
 * Looks up a named resource string from the project's Resources in Russian, English or Spanish by
 * passing the matching CultureInfo to a ResourceManager. GetName returns all three translations in
 * the fixed order Ru, En, Es.
 */
using System;
using System.Globalization;
using System.Resources;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms
{
    public class CzgFormsResourceManager
    {
        public enum Languages
        {
            Ru,
            En,
            Es
        }

        private readonly ResourceManager _resourceManager = new ResourceManager(typeof(Resources));

        /// <summary>
        /// The name is passed by ref but is only read, never reassigned.
        /// </summary>
        public string GetResourceValue(ref string nameResource, Languages lang)
        {
            string resourceValue;

            switch (lang)
            {
                    case Languages.Ru:
                    {
                        resourceValue = _resourceManager.GetString(nameResource, new CultureInfo("ru-RU"));
                        break;
                    }
                    case Languages.En:
                    {
                        resourceValue = _resourceManager.GetString(nameResource, new CultureInfo("en-US"));
                        break;
                    }
                    case Languages.Es:
                    {
                        resourceValue = _resourceManager.GetString(nameResource, new CultureInfo("es-ES"));
                        break;
                    }
                    // Only an enum value outside the three named members reaches this branch; the
                    // empty result then triggers the exception below.
                    default:
                    {
                        resourceValue = String.Empty;
                        break;
                    }
            }

            // ResourceManager.GetString returns null for an unknown key, so a missing name fails
            // here just as an empty value does.
            if(String.IsNullOrEmpty(resourceValue))
                throw new Exception("Empty nameResource");

            return resourceValue;
        }

        public string[] GetName(ref string resource)
        {
            // If any one of the three lookups throws, no array is returned.
            return new string[]{ GetResourceValue(ref resource, Languages.Ru), 
                GetResourceValue(ref resource, Languages.En), 
                GetResourceValue(ref resource, Languages.Es)};
        }
    }
}
