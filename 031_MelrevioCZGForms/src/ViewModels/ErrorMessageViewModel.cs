/*
 * Turns a verification message into a row for an error list. The constructor copies the message's
 * data into an ErrorMessageModel once, and the properties then read and write that model. Level is
 * worked out from the source message on each read.
 */
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Model;
using Melrevio.Common;
using Melrevio.CZGLib.CzgVerification;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms.ViewModels
{
    public class ErrorMessageViewModel
    {
        private readonly ErrorMessageModel _model;

        #region Public

        public string Level
        {
            // Both Error and ConfigError show the error label; every other level shows the warning
            // label.
            get =>
                _model.Source.Level == CzgConfigVerificationMessageLevel.Error ||
                _model.Source.Level == CzgConfigVerificationMessageLevel.ConfigError
                    ? Common.Properties.Resources.Melrevio_Common_ErrorText
                    : Common.Properties.Resources.Melrevio_ARM_Warning;
        }

        public CzgConfigVerificationMessage Source { get => _model.Source; set => _model.Source = value; }

        public bool ResolveError { get => _model.ResolveError; set => _model.ResolveError = value; }

        public bool ErrorResolverExists { get => _model.ErrorResolverExists; set => _model.ErrorResolverExists = value; }

        public string ErrorResolverDescription { get => _model.ErrorResolverDescription; set => _model.ErrorResolverDescription = value; }

        public string Description { get => _model.Description; set => _model.Description = value; }

        public int Number { get => _model.Number; set => _model.Number = value; }

        public bool DisableSaving { get => _model.DisableSaving; }

        #endregion

        /// <summary>
        /// Cap on Description length: a 600-character message becomes its first 512 characters plus
        /// " ...", 516 characters in all.
        /// </summary>
        private readonly int charMaxCount = 512;

        public ErrorMessageViewModel(CzgConfigVerificationMessage problem, int number)
        {
            // ResolveError starts checked only when a resolver exists and the message has not
            // cancelled it. ErrorResolverDescription takes the resolver's Description, with
            // string.Empty as the fallback passed to Maybe when there is no resolver.
            _model = new ErrorMessageModel()
            {
                Number = number,
                Source = problem,
                Description = problem.Text.Length > charMaxCount ? problem.Text.Substring(0, charMaxCount) + " " + "..." : problem.Text,
                ResolveError = problem.ErrorResolver != null && !problem.ResolverCancel,
                ErrorResolverExists = problem.ErrorResolver != null,
                ErrorResolverDescription = problem.ErrorResolver.Maybe(x => x.Description, string.Empty),
                DisableSaving = problem.DisableSaving
            };
        }
    }
}
