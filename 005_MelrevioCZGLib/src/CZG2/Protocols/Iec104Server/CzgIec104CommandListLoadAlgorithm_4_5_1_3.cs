/*
 * Rebuilds the IEC 60870-5-104 command list from stored elements, one command per element,
 * restoring group, name, address, control model and linked switch control. The stored indices are
 * offset to mirror the save side, which writes the control model index minus one and the switch
 * control index plus one.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using System;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
    /// <summary>
    /// Represents the <see cref="CzgIec104CommandList" /> component load algorithm for format 4.5.1.3.
    /// </summary>
    internal class CzgIec104CommandListLoadAlgorithm_4_5_1_3 : CzgComponentLoadAlgorithm2<CzgIec104CommandList>
    {
        /// <summary>
        /// Loads the component specific data.
        /// </summary>
        /// <param name="czgLoader">The CZG file loader.</param>
        /// <param name="componentName">The component name.</param>
        /// <param name="component">The component.</param>
        /// <exception cref="ArgumentNullException">If the owner is null.</exception>
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgIec104CommandList component)
        {
            var config = component.GetOwner<CzgConfig2>();
            if (config == null)
                throw new ArgumentNullException(nameof(config));

            var commandsCount = czgLoader.GetElementsCount(componentName);
            // Element numbers are one-based, so the loop runs from 1 through the stored count.
            for (var i = 1; i <= commandsCount; i++)
            {
                // Undoes the save offset: a stored 2 becomes control model index 3; an index with
                // no match leaves ctlModel null.
                var ctlModelIndex = czgLoader.ReadElementParameterAsInt(componentName, i, 3, 0) + 1;
                // A stored 0 yields -1, meaning no linked switch control; a stored 5 looks up
                // index 4.
                var switchControlIndex = czgLoader.ReadElementParameterAsInt(componentName, i, 4, 0) - 1;
                var switchControl = switchControlIndex != -1
                    ? config.SwitchControls.FirstOrDefault(s => s.Index == switchControlIndex)
                    : null;
                var group = (Iec104CommandGroup)czgLoader.ReadElementParameterAsInt(componentName, i, 0, 0);

                var ctlModel = config.LZGConfig.CtlModelMbList.FirstOrDefault(model => model.Index == ctlModelIndex);
                // The first element and any switch-control command are marked default, matching
                // how the list itself creates them.
                var isDefault = switchControl != null || i == 1;
                component.Add(new CzgIec104Command(config, group, ctlModel, isDefault, null)
                {
                    Name = czgLoader.ReadElementParameterAsString(componentName, i, 1, string.Empty),
                    Address = czgLoader.ReadElementParameterAsInt(componentName, i, 2, 0),
                    SwitchControl = switchControl
                });
            }
        }
    }
}
