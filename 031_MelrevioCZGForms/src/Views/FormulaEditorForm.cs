/*
 * Edits a calculated-measurement formula and checks it on every change: the text is parsed with
 * the configuration's grammar, expanded into a detailed formula, and the result sets the editor
 * colour, the read-only result box and whether OK is enabled. The parse tree and message list are
 * shared fields that each parse overwrites, and the Formula getter rebuilds its text from the
 * latest tree. The assistant editor's popup handlers reparse the text, find the node under the
 * caret and offer variables matching the enclosing function's parameter type. They then splice the
 * chosen item into the text and recheck it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG2.CalcMeasuring;
using Irony;
using Irony.Parsing;

namespace Melrevio.CZGForms.Views
{
    public partial class FormulaEditorForm : Form
    {
        /// <summary>
        /// Supplies the grammar, the function list and the variable lists, so it must be assigned
        /// before anything calls CheckFormula.
        /// </summary>
        private CzgConfig2 config;
        public CalculatedMeasurandFormulaGrammar Grammar { get => config.CalculatedMeasuringList.Grammar; }
        private CalculatedMeasuring calcMeasuring;
        /// <summary>
        /// Overwritten by every IsFormulaGood call, so it reflects the most recent parse, not
        /// necessarily the current text.
        /// </summary>
        private ParseTree parseTree;
        private LogMessageList pml;

        public FormulaEditorForm(CzgConfig2 cfg, CalculatedMeasuring calcMeas)
        {
            InitializeComponent();
            config = cfg;
            calcMeasuring = calcMeas;
            // Runs last because setting Formula calls CheckFormula, which reads config,
            // calcMeasuring and the designer-created controls.
            Initialize();

            // An item-less menu replaces the text box's default right-click edit menu.
            tbResultFormula.ContextMenu = new System.Windows.Forms.ContextMenu();

        }
        public string Formula
        {
            get
            {
                // Returns text rebuilt from the latest parse tree rather than the raw editor text.
                return ParserTreeAssistent.CombineFromTree(parseTree);
            }
            set
            {
                aeFormula.Text = value;
                // Rechecks explicitly so the tree, colours and OK button match the new text.
                CheckFormula();
            }
        }
        private void Initialize()
        {
            Formula = calcMeasuring.SmartFormula;

        }

        /// <summary>
        /// Zeroing the character here and marking KeyDown handled below together swallow keyboard
        /// input into the result box.
        /// </summary>
        private void tbTemplate_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.KeyChar = (char)0;
        }
        private void tbTemplate_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }



        private void aeFormula_BeforePopupWindowShow(object sender, AssistantEditor.AssistantEventArgs e)
        {
            // Reparses first so the tree matches the text shown when the popup opens.
            bool isFormulaGood = Grammar.IsFormulaGood(aeFormula.Text, out pml, out parseTree);
            ParseTreeNode currNode = ParserTreeAssistent.GetNodeByCarretPos(parseTree.Root, null, aeFormula.SelectionStart);
            ParseTreeNode parentNode = ParserTreeAssistent.GetParentNode(parseTree.Root, currNode);
            aeFormula.PopupItems.Clear();
            // With no node under the caret, or a node inside a binary operation, the popup lists
            // every variable of the voltageSimpleName type.
            if (currNode == null || (parentNode != null && parentNode.Term.Name == "binop")) //выводим все имена расчетных параметров
            {
                aeFormula.PopupItems.AddRange(CalcMeasServices.GetCalcMeasVariablesByType(config, CalcMeasFuncTypes.voltageSimpleName));
                return;
            }


            // A keyword under the caret gets no popup; the caret moves one past the start of the
            // parent's second child token, e.g. token at position 5 puts the caret at 6.
            if((currNode.Token.Terminal.Flags & Irony.Parsing.TermFlags.IsKeyword)!=0)
            {
                if (parentNode != null && parentNode.ChildNodes.Count() > 1 && parentNode.ChildNodes[1].Token != null)
                    aeFormula.SelectionStart = parentNode.ChildNodes[1].Token.Location.Position + 1;
                e.NeedToShow = false;
                return;
            }
            if(parentNode!=null)
            {
                // The parent's term name is matched to a function's CalcVarName with both sides
                // trimmed.
                int prmInd = ParserTreeAssistent.GetIndexOfFuncParam(parentNode, currNode);
                string funcName = parentNode.Term.Name;
                LZGCalcMeasuringFunc calcFunc = config.LZGConfig.CalcMeasuringFuncList.FirstOrDefault(x => x.CalcVarName.Trim() == funcName.Trim());
                
                // Only variables of that parameter's type are offered; e.g. a two-parameter
                // function with prmInd 2 shows no popup.
                if (calcFunc != null && prmInd >= 0 && calcFunc.Parameters.Count > prmInd)
                    aeFormula.PopupItems.AddRange(CalcMeasServices.GetCalcMeasVariablesByType(config, calcFunc.Parameters[prmInd]));
                else
                    e.NeedToShow = false;
                return;
            }
            e.NeedToShow = false;
        }
        private void aeFormula_AfterPopupWindowShow(object sender, AssistantEditor.AssistantEventArgs e)
        {
            string calcValTxt = String.Empty;
            if (e.Tag == null)
                return;
            // A chosen function becomes a call with placeholders: 0 for currentSimpleName and
            // transRatio parameters, "" for the rest, so parameters [currentSimpleName, other]
            // give Name(0,"") and none give Name().
            if (e.Tag is LZGCalcMeasuringFunc)
            {
                var calcVal = (LZGCalcMeasuringFunc)e.Tag;
                calcValTxt = calcVal.CalcVarName + "(";
                if (calcVal.Parameters.Count > 0)
                {
                    calcVal.Parameters.ForEach(x => 
                    {
                        switch (x)
                        {
                            case CalcMeasFuncTypes.currentSimpleName:
                            case CalcMeasFuncTypes.transRatio:
                                calcValTxt += "0,"; break;
                            default:
                                calcValTxt += "\"\","; break;
                        }
                    });

                    // Drops the trailing comma left by the loop.
                    calcValTxt = calcValTxt.Substring(0, calcValTxt.Length - 1);
                }
                calcValTxt += ")";
                ParseTreeNode npAtCurPos = ParserTreeAssistent.GetNodeByCarretPos(parseTree.Root, null, aeFormula.SelectionStart);
                // A node under the caret has its span replaced; otherwise the text is inserted at
                // the event's caret position.
                if (npAtCurPos != null)
                    aeFormula.Text = aeFormula.Text.Remove(npAtCurPos.Token.Location.Position,npAtCurPos.Span.Length).Insert(npAtCurPos.Token.Location.Position, calcValTxt);
                else aeFormula.Text = aeFormula.Text.Insert(e.CaretPosition, calcValTxt);
            }

            else
            {
                //КОСТЫЛЬ ObjectDisposedException
                Grammar.IsFormulaGood(aeFormula.Text, out pml, out parseTree);
                // A string tag is a variable name inserted or substituted the same way.
                calcValTxt = (string)e.Tag;
                ParseTreeNode npAtCurPos = ParserTreeAssistent.GetNodeByCarretPos(parseTree.Root, null, aeFormula.SelectionStart);
                if (npAtCurPos != null)
                    aeFormula.Text = aeFormula.Text.Remove(npAtCurPos.Token.Location.Position, npAtCurPos.Span.Length).Insert(npAtCurPos.Token.Location.Position, calcValTxt);
                else aeFormula.Text = aeFormula.Text.Insert(e.CaretPosition, calcValTxt);

            }




            // Caret goes after the inserted length from the event's caret, e.g. caret 4 plus "U1"
            // gives 6.
            aeFormula.SelectionStart = e.CaretPosition + calcValTxt.Length;
            CheckFormula();
        }

        private bool CheckFormula()
        {
            string resultFormula = string.Empty;
            List<KeyValuePair<CalcMeasFuncTypes, string>> usedCalcValNames = new List<KeyValuePair<CalcMeasFuncTypes, string>>();
            // The && skips expansion when parsing fails, leaving resultFormula empty, so the
            // result box shows the tree-rebuilt text instead.
            bool isFormulaGood = Grammar.IsFormulaGood(aeFormula.Text, out pml, out parseTree) &&
                     CalcMeasServices.GetDetailedFormula(config, aeFormula.Text, out resultFormula, usedCalcValNames, calcMeasuring.Index + 1);
            aeFormula.BackColor = isFormulaGood ? Color.White : Color.Pink;
            tbResultFormula.Text = isFormulaGood ? resultFormula : ParserTreeAssistent.CombineFromTree(parseTree);
            btnOk.Enabled = isFormulaGood;
            return isFormulaGood;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void collapsablePanel1_AfterCollapsed(object sender, EventArgs e)
        {
            var ps = sender as CollapsablePanel;
            if (ps == null)
                return;
            // Shrinks by CollapsableHeight (250 in the designer) and moves down half of it (125),
            // keeping the form's vertical centre in place; expanding reverses both.
            this.Height -= ps.CollapsableHeight;
            this.Location = new System.Drawing.Point(this.Location.X, this.Location.Y + ps.CollapsableHeight / 2);
        }

        private void collapsablePanel1_AfterExpended(object sender, EventArgs e)
        {
            var ps = sender as CollapsablePanel;
            if (ps == null)
                return;
            this.Height += ps.CollapsableHeight;
            this.Location = new System.Drawing.Point(this.Location.X, this.Location.Y - ps.CollapsableHeight / 2);
        }

        private void aeFormula_TextChanged(object sender, EventArgs e)
        {
            // Every edit revalidates, keeping OK disabled while the formula is bad.
            CheckFormula();
        }

    }
}
