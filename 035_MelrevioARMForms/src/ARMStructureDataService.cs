/*
 * Builds the list of logic points (element inputs and outputs) that a terminal's logic scheme
 * exposes, each with a display label. A temporary logic view form is created, loaded from the
 * terminal's local archive and switched into read-only emulation. Its elements are then walked,
 * and the form is stopped, unwired and disposed before the list is returned. Terminals with
 * IsADSP2191 set go through LogicView2 and Config91, with numbered input labels and subscheme
 * outputs. Others go through LogicViewForm and Config81 with plain labels built from element
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGForms;
using LogicEditor;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.ARMLib.Terminals;

namespace Melrevio.ARMForms
{
    public class ARMStructureDataService
    {
        //******************** Входы, выходы, индикаторы, группы параметров ********************//
        public static List<LogicPointInfo> GetLogicPoints(Terminal terminal)
        {
            // получение точек терминала из схемы логики
            try
            {
                if (terminal.IsADSP2191)
                {
                    LogicView2 form = new LogicView2();
                    var czgImosList = terminal.Config91.Matrix.ImosList;
                    // In this branch Initialize comes before LoadFPSchemeFromArh, while the other
                    // branch loads first and initializes after.
                    form.Initialize(terminal.Config91);
                    form.LoadFPSchemeFromArh(terminal.FullLocalCzgName, terminal.Config.Project.LogicFile);
                    form.SyncImos(true, true);
                    form.SyncPrcList(true);
                    form.SyncFunctionalBlocks();
                    form.SyncDTs(false);
                    form.SyncDTs(true);
                    //Включаем конфигурационный режим
                    form.StartLogicReadOnlyEmulation();

                    List<LogicPointInfo> pointList = new List<LogicPointInfo>();
                    foreach (LogicalElement element in form.Elements.OfType<LogicalElement>())
                    {
                        // Inputs come only from Coincidence and Counter elements. The filter tests
                        // the element, not the connection, so it keeps all of an element's inputs
                        // or none of them. The label numbers the input by the last entry in the
                        // matrix imos list with the same address and name, plus one, padded to
                        // three digits: a match at index 4 gives "005 (name)", and no match gives
                        // "000 (name)".
                        pointList.AddRange(element.Inputs.Where(conn => element.ElementType == ElementType.Coincidence
                            || element.ElementType == ElementType.Counter)
                            .Select(conn => new LogicPointInfo(conn, string.Format("{0} ({1})", (czgImosList.ToList()
                                .FindLastIndex(imos => imos.FSAddress == conn.Label && imos.Name == conn.InOutName) + 1).ToString().PadLeft(3, '0'), conn.InOutName))));

                        // Outputs of an element that belongs to a protect block get that block's
                        // name and an underscore as a prefix; otherwise the prefix is empty.
                        string protectLogicBlockName = form.GetProtectByElement(element) != null ? form.GetProtectByElement(element).Name + "_" : string.Empty;

                        // For user elements, outputs of DT and MonostableConstant elements inside
                        // the subscheme are also listed, grouped as parent.child.
                        if (element is UserLogicalElement)
                            foreach (LogicalElement le in (element as UserLogicalElement).Subscheme.Elements.Where(elem => elem is DTElement || elem is MonostableConstant).OfType<LogicalElement>())
                                pointList.AddRange(le.Outputs.Select(conn => new LogicPointInfo(conn, string.Format(Properties.Resources.Melrevio_ARM_Out, element.Name, le.Name, le.Outputs.IndexOf(conn)), string.Format("{0}.{1}", element.Name, le.Name))));

                        pointList.AddRange(element.Outputs.Select(conn => new LogicPointInfo(conn, string.Format(Common.Properties.Resources.Melrevio_ARM_OutputDS, protectLogicBlockName, element.Name, element.Outputs.IndexOf(conn)), protectLogicBlockName + element.Name)));
                    }
                    form.StopLogicReadOnlyEmulation();
                    form.UnwireCzgEvents();
                    form.Dispose();

                    return pointList;
                }
                else
                {
                    LogicViewForm form = new LogicViewForm();
                    form.LoadFPSchemeFromArh(terminal.FullLocalCzgName);
                    form.Initialize(terminal.Config81);
                    //Включаем конфигурационный режим
                    form.StartLogicReadOnlyEmulation();
                    List<LogicPointInfo> pointList = new List<LogicPointInfo>();
                    foreach (LogicalElement element in form.Elements.OfType<LogicalElement>())
                    {
                        // Every input and output of every element is listed, labelled by element
                        // name and position, e.g. "X (Elem.In2)" and "Elem.Out0".
                        pointList.AddRange(element.Inputs.Select(conn => new LogicPointInfo(conn, string.Format("{0} ({1}.In{2})", conn.InOutName, element.Name, element.Inputs.IndexOf(conn)))));
                        pointList.AddRange(element.Outputs.Select(conn => new LogicPointInfo(conn, element.Name + ".Out" + element.Outputs.IndexOf(conn))));
                    }
                    form.StopLogicReadOnlyEmulation();
                    form.UnwireCzgEvents();
                    form.Dispose();

                    return pointList;
                }
            }
            catch
            {
                // Any exception while loading or walking the scheme yields an empty list, the same
                // result as a scheme with no points.
                return new List<LogicPointInfo>();
            }
        }
        
    }
}
