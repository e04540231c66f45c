/*
 * Holds one compilation's output: the hard and flex DSP logic text and temp address maps,
 * line-count sizes, error and function totals, and the compiled scheme for internal buffer checks.
 */
using LogicEditor.Graph;
using System;

namespace LogicEditor
{
    [Serializable]
    public class LogicCompileResult
    {
        public string DspFormattedLogic { get; set; }
        public string DspFormattedFlexLogic { get; set; }

        public int LogicSize { get; set; }

        /// <summary>
        /// Total size from the first formatting pass; it equals LogicSize unless the scheme was
        /// recompiled.
        /// </summary>
        public int PreviousLogicSize { get; set; }

        public bool GenerateAddressesForCalculatedProtectOutputs { get; set; }

        public int ErrorCount { get; set; }
        
        public int FunctionCount { get; set; }
        
        internal CompiledLogicScheme CompiledLogic { get; set; }

        public String TempAddressMap { get; set; }
        public String TempAddressFlexMap { get; set; }                
    }
}
