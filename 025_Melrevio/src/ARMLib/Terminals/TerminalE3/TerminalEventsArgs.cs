/*
 * Event-argument types for terminal events. Each one only stores the values given to its
 * constructor in public fields or properties, and holds no logic.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    /// <summary>
    /// Carries no data; the event itself is the signal.
    /// </summary>
    public class AfterLoadConfigHandlerEventArgs : EventArgs
    {
    }

    public class BeginUpdateConfigEventArgs : EventArgs
    {
        public Terminal Terminal { get; set; }

        public BeginUpdateConfigEventArgs(Terminal terminal)
        {
            this.Terminal = terminal;
        }
    }

    /// <summary>
    /// Like InitEventHandlerArgs, this type does not derive from EventArgs.
    /// </summary>
    public class UpdateConfigEventHandlerArgs
    {
        public CzgConfigBase NewConfig;

        public UpdateConfigEventHandlerArgs(CzgConfigBase config)
        {
            NewConfig = config;
        }
    }

    public class InitEventHandlerArgs
    {
        /// <summary>
        /// Readonly, so it can be assigned only in the constructor.
        /// </summary>
        public readonly BaseTerminal terminal;

        public InitEventHandlerArgs(BaseTerminal term)
        {
            terminal = term;
        }
    }

    public class VerifyEventHandlerArgs : EventArgs
    {
        /// <summary>
        /// The outcome flag is stored apart from Messages; nothing here ties it to the contents of
        /// the verification result.
        /// </summary>
        public bool VerifyResult;
        public CzgConfigVerificationResult Messages;
        public CzgConfigBase Config;

        public VerifyEventHandlerArgs(bool verifyResult, CzgConfigVerificationResult messages,
                                      CzgConfigBase config)
        {
            VerifyResult = verifyResult;
            Messages = messages;
            Config = config;
        }        
    }

    public class FindIcdCompleteEventArgs : EventArgs
    {
        public bool IsError;
        public string FileName;

        public FindIcdCompleteEventArgs(bool isError, string fileName)
        {
            IsError = isError;
            FileName = fileName;
        }
    }


    public class GetAttributesShIniCompleteEventArgs : EventArgs
    {
        public bool IsError;
        public DateTime DateTimeChange;

        public GetAttributesShIniCompleteEventArgs(bool isError, DateTime dateTimeChange)
        {
            this.IsError = isError;
            this.DateTimeChange = dateTimeChange;
        }
        /// <summary>
        /// This overload leaves DateTimeChange at default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public GetAttributesShIniCompleteEventArgs(bool isError)
        {
            this.IsError = isError;
        }
    }
   
    public class LedResetCompleteEventArgs : EventArgs
    {
        public bool IsError;
        public LedResetCompleteEventArgs(bool isError)
        {
            IsError = isError;
        }
    }
    
}
