/*
 * Bundles the configuration, one ASDU block, the SV validation and SV services, and three
 * callbacks into one object, so that a single argument can carry them all together. Each value is
 * set once in the constructor and read back through get-only properties, and none of them is
 * checked for null.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces;
using System;
namespace Melrevio.CZGWpfPresentation.Models.SV
{
    public sealed class AsduModel
    {
        public AsduModel(CzgConfig2 config,
            CzgSvBlockASDU asdu,
            ICzgSvValidationService czgSvValidationService,
            ICzgSvService czgSvService,
            Action validationSv,
            Action<CzgSvBlockASDU> reservationAdd,
            Action updatePropertyForReservation)
        {
            Config = config;
            Asdu = asdu;
            CzgSvValidationService = czgSvValidationService;
            CzgSvService = czgSvService;
            ValidationSvAction = validationSv;
            ReservationAddAction = reservationAdd;
            UpdatePropertyForReservationAction = updatePropertyForReservation;
        }

        public CzgConfig2 Config { get; }

        public CzgSvBlockASDU Asdu { get; }

        /// <summary>
        /// The callbacks are only stored here and are never invoked by this class. The holder
        /// decides when to run them.
        /// </summary>
        public Action ValidationSvAction { get; }

        public Action<CzgSvBlockASDU> ReservationAddAction { get; }

        public Action UpdatePropertyForReservationAction { get; }

        public ICzgSvValidationService CzgSvValidationService { get; }

        public ICzgSvService CzgSvService { get; }
    }
}
