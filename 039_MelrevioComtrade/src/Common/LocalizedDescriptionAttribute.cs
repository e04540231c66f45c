using System;
using System.ComponentModel;
using System.Resources;

namespace Melrevio.Comtrade.Common
{
    /// <summary>
    /// A description read at run time from the resource key of the given resources class.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _resourceKey;
        private readonly ResourceManager _resourceManager;

        public LocalizedDescriptionAttribute(string resourceKey, Type resourceType)
        {
            _resourceKey = resourceKey;
            _resourceManager = new ResourceManager(resourceType);
        }

        public override string Description
        {
            get { return _resourceManager.GetString(_resourceKey) ?? _resourceKey; }
        }
    }
}
