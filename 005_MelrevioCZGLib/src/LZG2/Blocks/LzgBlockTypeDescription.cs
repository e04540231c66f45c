/*
 * Per-type description of a block: a localized title, how its faults are indicated, and its
 * general and section-specific error code lists. Blocks reach their description through
 * LzgBlock2.BlockTypeDescription. The static GetBlockStateStr uses the description's indication
 * type to turn a block's state bit, link bit and error bits into display texts and matching error
 * codes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
	public class LzgBlockTypeDescription : LzgElement<LzgBlockTypeDescriptionList>
    {
	    public string Title
	    {
	        get
	        {
                return GetLzgLangStringParameterValue(Title_Param);
	        }
	        set
	        {
                SetLzgLangStringParameterValue(Title_Param, value);
	        }
	    }

        public LzgBlockErrorIndicationType ErrorIndicationType { get; set; }
        /// <summary>
        /// Not initialized here, so it can be null until a loader sets it; GetBlockStateStr checks
        /// for that.
        /// </summary>
        public List<LzgBlockErrorCode> ErrorCodes { get; set; }
        /// <summary>
        /// Starts empty, so looking up a section that was never added throws instead of returning
        /// null.
        /// </summary>
        public Dictionary<string, List<LzgBlockErrorCode>> SpecificErrorCodes { get; set; } = new Dictionary<string, List<LzgBlockErrorCode>>();
        public int ErrorCodesCountWords { get; set; }
        public string ErrorCodesSectionName { get; set; }
	    public LZGLangStringParameter Title_Param = new LZGLangStringParameter(string.Empty, string.Empty, string.Empty);


        /// <summary>
        /// If both bits are clear, the result is the single Normal text. A set state bit adds the
        /// warning text or the critical-error text, depending on the indication type. For
        /// WarningAndError it collects the 1-based positions of the set error bits and joins them
        /// on Code: bits {F,T,F,T} give positions 2 and 4, so codes 2 and 4 are returned in bit
        /// order. A set link bit adds the warning-connection text for Warning and the
        /// critical-connection text for Error or WarningAndError. With both bits set, two texts can
        /// be returned. Any other indication type adds no text for that bit.
        /// </summary>
        public static void GetBlockStateStr(bool stateBit, bool linkBit, LzgBlock2 lzgBlock2, BitArray errorBits, out List<string> blockErrorIndicationTypes, out List<LzgBlockErrorCode> blockErrorCodes)
        {
            blockErrorIndicationTypes = new List<string>();
            blockErrorCodes = new List<LzgBlockErrorCode>();
            if (!stateBit && !linkBit)
            {
                blockErrorIndicationTypes.Add(Resources.DiagnosticBlocksForm2_GetBlockStateStr_Normal);
            }
            else
            {
                if (stateBit)
                {
                    if (lzgBlock2.BlockTypeDescription.ErrorIndicationType == LzgBlockErrorIndicationType.Warning)
                        blockErrorIndicationTypes.Add(Resources.DiagnosticBlocksForm2_GetBlockStateStr_Warning);
                    if (lzgBlock2.BlockTypeDescription.ErrorIndicationType == LzgBlockErrorIndicationType.Error)
                        blockErrorIndicationTypes.Add(Resources.DiagnosticBlocksForm2_GetBlockStateStr_CriticalError);
                    if (lzgBlock2.BlockTypeDescription.ErrorIndicationType == LzgBlockErrorIndicationType.WarningAndError)
                    {
                        var errorBitsId = new List<int>();
                        for (var i = 0; i < errorBits.Count; i++)
                        {
                            if (errorBits[i])
                                errorBitsId.Add(i + 1);
                        }
                        // If the block has no error codes, no codes are returned, but the combined
                        // warning/error text is still added below.
                        if (lzgBlock2.ErrorCodes != null)
                            blockErrorCodes.AddRange(from ec1 in errorBitsId
                                                     join ec2 in lzgBlock2.ErrorCodes
                                                     on ec1 equals ec2.Code
                                                     select ec2);
                        blockErrorIndicationTypes.Add(Resources.DiagnosticBlocksForm2_GetBlockStateStr_WarningError);
                    }
                }
                if (linkBit)
                {
                    if (lzgBlock2.BlockTypeDescription.ErrorIndicationType == LzgBlockErrorIndicationType.Warning)
                        blockErrorIndicationTypes.Add(Resources.DiagnosticBlocksForm2_GetBlockStateStr_WarningConnection);
                    if (lzgBlock2.BlockTypeDescription.ErrorIndicationType == LzgBlockErrorIndicationType.Error || lzgBlock2.BlockTypeDescription.ErrorIndicationType == LzgBlockErrorIndicationType.WarningAndError)
                        blockErrorIndicationTypes.Add(Resources.DiagnosticBlocksForm2_GetBlockStateStr_CriticalErrorConnection);
                }
            }
        }
	}
}
