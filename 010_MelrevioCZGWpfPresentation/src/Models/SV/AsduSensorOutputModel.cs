/*
 * Carries everything needed to work with one SV sensor output: the configuration, the sensor
 * output, its external reference and the whole reference list, a refresh callback, the owning ASDU
 * view model, and the SV and validation services. All of these are assigned once in the
 * constructor and exposed only through get-only properties, with no null checks.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.ViewModels.SV;
using System;
namespace Melrevio.CZGWpfPresentation.Models.SV
{
    public sealed class AsduSensorOutputModel
    {
        public AsduSensorOutputModel(CzgConfig2 czgConfig,
        CzgSvSensorOutput sensor,
        CzgExternalReference extRef,
        CzgExternalReferenceList allExtRef,
        Action updateSensorOutput,
        SvBlockASDUViewModel ownerViewModel,
        ICzgSvService сzgSvService,
        ICzgSvValidationService czgSvValidationService)
        {
            Config = czgConfig;
            SensorOutput = sensor;
            ExternalReference = extRef;
            ExternalReferenceList = allExtRef;
            UpdateSensorOutput = updateSensorOutput;
            OwnerViewModel = ownerViewModel;
            CzgSvService = сzgSvService;
            CzgSvValidationService = czgSvValidationService;
        }

        public CzgConfig2 Config { get; }

        public CzgSvSensorOutput SensorOutput { get; }

        public CzgExternalReference ExternalReference { get; }

        public CzgExternalReferenceList ExternalReferenceList { get; }

        /// <summary>
        /// This is only stored for the receiver to call. The class itself never invokes it.
        /// </summary>
        public Action UpdateSensorOutput { get; }

        /// <summary>
        /// This back-reference lets the receiver reach the owning view model directly, without a
        /// lookup.
        /// </summary>
        public SvBlockASDUViewModel OwnerViewModel { get; }

        public ICzgSvService CzgSvService { get; }

        public ICzgSvValidationService CzgSvValidationService { get; }
    }
}
