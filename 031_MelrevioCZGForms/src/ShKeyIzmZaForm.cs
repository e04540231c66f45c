/*
 * Lets the user choose which call measurements of a protection configuration go into the selected
 * set, by dragging nodes between an available tree and a selected tree, and writes the selected
 * tree back into the CZGConfig when the dialog closes with OK. Execute stores the config, picks a
 * loader, a saver and a layout manager by comparing ConfigType against the v02 and v05 thresholds,
 * fills both trees, shows the dialog, and only then runs the saver. The layout manager owns the
 * shape of the trees: every lookup and insert goes through it. Nodes carry domain objects or enum
 * values in Tag, which the sorter, the transfer code and the savers cast back. For v05 and later
 * configs, a property grid edits the izm selected in the selected tree.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib;
using Melrevio.CZGLib.LZG.Protects;
using System.Linq;
using Melrevio.CZGLib.CZG.Switch;

namespace Melrevio.CZGForms {
  /// <summary>
  /// m_CZGConfig stays null until Execute runs, so the UpdateView call made from the constructor
  /// through CallIzmPropertiesEditor_Init hides the property grid.
  /// </summary>
  public class ShKeyIzmZaForm : Form {
    /// <summary>
    /// Image indexes for tree nodes. Each equals the position of the bitmap key registered in
    /// InitializeComponent, for example 1 is Protect.bmp and 10 is phase.bmp, so reordering
    /// imageList1 means changing these values.
    /// </summary>
    private const Int32 ImgIndx_Protect = 1;
    private const Int32 ImgIndx_RO = 2;
    private const Int32 ImgIndx_OutputList = 3;
    private const Int32 ImgIndx_MeasuringList = 4;
    private const Int32 ImgIndx_InputList = 5;
    private const Int32 ImgIndx_Output = 6;
    private const Int32 ImgIndx_Measuring = 7;
    private const Int32 ImgIndx_Input = 8;
    private const Int32 ImgIndx_Switch = 9;
    private const Int32 ImgIndx_SwitchPhase = 10;


    /// <summary>
    /// Manager used by the drag-and-drop handlers. LoadCZGConfig assigns it after the loader has
    /// filled the trees, so it is null before Execute. It must produce the same layout the loader
    /// built: root-level protects for the DOS type, typed groups otherwise.
    /// </summary>
    CzgCallIzmLayoutManager CallIzmLayoutManager { get; set; }
    /// <summary>
    /// Config being edited. LoadCZGConfig sets it first because the v02 loader reads it back
    /// through the form and the property grid checks its ConfigType.
    /// </summary>
    CZGConfig m_CZGConfig;
    /// <summary>
    /// Input izms generated for the available tree, one list per protect. The v02 loader fills it
    /// through GetAllProtectInputCallIzm and then reads it back when adding input nodes.
    /// </summary>
    readonly Dictionary<CZGProtect, List<CzgProtectInputCallIzm>> m_ProtectInputCallIzmDict = new Dictionary<CZGProtect, List<CzgProtectInputCallIzm>>();

    //--------------------------------------------------
    #region Реализация логики конфигурации защиты по типу CZGConfig

    private abstract class CzgConfigLoader {
      /// <summary>
      /// Fills trVwAvailableCallIzms and trVwSelectedCallIzms of the given form from the config;
      /// each subclass installs its own sorter on both trees before filling them.
      /// </summary>
      public abstract void Load(CZGConfig czgConfig, ShKeyIzmZaForm callIzmForm);
    }

    /// <summary>
    /// Loader for the DOS configuration type. Only protect internal measurings are offered, and the
    /// selected set comes from CabinetMeasurands instead of a call izm list.
    /// </summary>
    private sealed class CzgConfigLoader_v01_Dos : CzgConfigLoader {
      #region Реализация IComparer
      /// <summary>
      /// Orders root protect nodes by protect Index and level-1 nodes by the Index of the measuring
      /// in their izm tag; any other pair of nodes compares equal.
      /// </summary>
      private class ShIzmTreeSorter : Comparer<TreeNode> {
        public override int Compare(TreeNode x, TreeNode y) {
          if (x.Level == 0 && y.Level == 0) 
            return ((CZGProtect)x.Tag).Index - ((CZGProtect)y.Tag).Index;
          else if (x.Level == 1 && y.Level == 1)
            return ((CzgProtectMeasuringCallIzm)x.Tag).ProtectMeasuring.Index - 
              ((CzgProtectMeasuringCallIzm)y.Tag).ProtectMeasuring.Index;
          else return 0;
        }
      }
      #endregion

      /// <summary>
      /// Uses the DOS layout, so protect nodes sit at the tree root instead of under a Protect type
      /// group.
      /// </summary>
      readonly CzgCallIzmLayoutManager m_CallIzmLayoutManager = new CzgCallIzmLayoutManager_v01_Dos();
      CzgCallIzmLayoutManager CallIzmLayoutManager { get { return m_CallIzmLayoutManager; } }

      /// <summary>
      /// Builds the available tree from every protect's measurings, then moves each cabinet
      /// measurand to the selected side by adding it to the selected tree and deleting its node
      /// from the available tree.
      /// </summary>
      public override void Load(CZGConfig czgConfig, ShKeyIzmZaForm callIzmForm) {
        var avCIzmTreeView = callIzmForm.trVwAvailableCallIzms;
        var selCIzmTreeView = callIzmForm.trVwSelectedCallIzms;
        IComparer comparer = new ShIzmTreeSorter();
        selCIzmTreeView.TreeViewNodeSorter = 
        avCIzmTreeView.TreeViewNodeSorter = comparer;

        callIzmForm.trVwAvailableCallIzms.Nodes.Clear();
        // The protect node is created before its measurings, so the empty check below always has a
        // node to test.
        foreach (CZGProtect protect in czgConfig.ProtectList) {
          TreeNode trNProtect = CallIzmLayoutManager.GetOrAddProtectNode(callIzmForm.trVwAvailableCallIzms, protect);
          foreach (CZGProtectMeasuring meas in protect.MeasuringList)
            CallIzmLayoutManager.GetOrAddProtectMeasuringIzmNode(callIzmForm.trVwAvailableCallIzms, meas);

          // A protect with no measurings gets only a bare protect node, because the measuring list
          // node is created when the first measuring is added, so that node is removed again.
          if (trNProtect.Nodes.Count == 0) trNProtect.Remove();
        }
        callIzmForm.trVwAvailableCallIzms.Sort();

        callIzmForm.trVwSelectedCallIzms.Nodes.Clear();
        foreach (CZGCabinetMeasurand measurand in czgConfig.CabinetMeasurands) {
          // The measurand is added to the selected tree first. Its node in the available tree is
          // then removed if present, and the protect node is dropped only when it has no children
          // left.
          CallIzmLayoutManager.GetOrAddProtectMeasuringIzmNode(callIzmForm.trVwSelectedCallIzms, measurand.ProtectMeasuring);
          TreeNode trNMeas = CallIzmLayoutManager.GetProtectMeasuringIzmNode(callIzmForm.trVwAvailableCallIzms, measurand.ProtectMeasuring);
          if (trNMeas != null) trNMeas.Remove();
          TreeNode trNProtect = CallIzmLayoutManager.GetProtectNode(callIzmForm.trVwAvailableCallIzms, measurand.ProtectMeasuring.Owner.Owner);
          if (trNProtect != null && trNProtect.Nodes.Count == 0) trNProtect.Remove();
        }

        callIzmForm.trVwSelectedCallIzms.Sort();
      }
    }

    /// <summary>
    /// Loader for target configurations from v02 up. Analog vectors and protect outputs, measurings
    /// and inputs appear under typed group nodes, and the selected set comes from
    /// czgConfig.CallIzmList.
    /// </summary>
    private class CzgConfigLoader_v02_Target : CzgConfigLoader {
      #region Реализация IComparer
      /// <summary>
      /// Compares siblings only: nodes on different levels or under different parents compare
      /// equal. The key is chosen by the Tag type of x, so both siblings must carry the same kind
      /// of Tag, except for the switch-resource mixes handled below.
      /// </summary>
      private class CallIzmTreeSorter : Comparer<TreeNode> {
        public override int Compare(TreeNode x, TreeNode y) {
          if (x.Level != y.Level || x.Parent != y.Parent) return 0;
          int IdxX, IdxY;
          if (x.Tag is CZGProtect) {
            IdxX = ((CZGProtect)x.Tag).Index;
            IdxY = ((CZGProtect)y.Tag).Index;
          }
          else if (x.Tag is CZGVector) {
            IdxX = ((CZGVector)x.Tag).Index;
            IdxY = ((CZGVector)y.Tag).Index;
          }
          else if (x.Tag is CZGAnalogCallIzm) {
            // Analog izm children of one vector sort by the numeric value of their measuring type,
            // so Module and Phase keep a fixed order.
            IdxX = (Int32)((CZGAnalogCallIzm)x.Tag).VectorMeasuringType;
            IdxY = (Int32)((CZGAnalogCallIzm)y.Tag).VectorMeasuringType;
          }
          else if (x.Tag is CzgProtectOutputCallIzm) {
            // The pluses output gets -1, placing it before output 0. For example, pluses against
            // an output with Index 2 gives -1 - 2 = -3, so pluses comes first.
            IdxX = ((CzgProtectOutputCallIzm)x.Tag).Pluses ? -1 : ((CzgProtectOutputCallIzm)x.Tag).ProtectOutput.Index;
            IdxY = ((CzgProtectOutputCallIzm)y.Tag).Pluses ? -1 : ((CzgProtectOutputCallIzm)y.Tag).ProtectOutput.Index;
          }
          else if (x.Tag is CzgProtectMeasuringCallIzm) {
            IdxX = ((CzgProtectMeasuringCallIzm)x.Tag).ProtectMeasuring.Index;
            IdxY = ((CzgProtectMeasuringCallIzm)y.Tag).ProtectMeasuring.Index;
          }
          else if (x.Tag is CzgProtectInputCallIzm) {
            IdxX = ((CzgProtectInputCallIzm)x.Tag).IzmIndex;
            IdxY = ((CzgProtectInputCallIzm)y.Tag).IzmIndex;
          }
          else if (x.Tag is CZGSwitch) {
            IdxX = ((CZGSwitch)x.Tag).Index;
            IdxY = ((CZGSwitch)y.Tag).Index;
          }
          else if (x.Tag is CZGSwitchPhase) {
            // Phases sort by their position inside the owning switch, found with IndexOf on that
            // switch.
            var sw = ((CZGSwitchPhase)x.Tag).OwningSwitch;
            IdxX = sw.IndexOf((CZGSwitchPhase)x.Tag);
            IdxY = sw.IndexOf((CZGSwitchPhase)y.Tag);
          }
          else if (x.Tag is CzgSwitchResourceCallIzm && y.Tag is CzgSwitchResourceCallIzm) {
            IdxX = ((CzgSwitchResourceCallIzm)x.Tag).PointIndex;
            IdxY = ((CzgSwitchResourceCallIzm)y.Tag).PointIndex;
          }
          else if (x.Tag is CzgSwitchResourceCallIzm) {
            IdxX = 0;
            IdxY = 1;
          }
          else if (y.Tag is CzgSwitchResourceCallIzm) {
            IdxX = 1;
            IdxY = 0;
          }
          else {
            // The remaining tags are enum values: type groups, protect list kinds and table kinds.
            // Unboxing a boxed enum to Int32 succeeds when the enum's underlying type is Int32, so
            // these groups sort by enum value.
            IdxX = (Int32)x.Tag;
            IdxY = (Int32)y.Tag;
          }

          return IdxX - IdxY;
        }
      }
      #endregion

      /// <summary>
      /// Standard typed layout: type group at the root, then vector, protect or switch, then the
      /// deeper levels.
      /// </summary>
      readonly CzgCallIzmLayoutManager m_CallIzmLayoutManager = new CzgCallIzmLayoutManager();
      protected CzgCallIzmLayoutManager CallIzmLayoutManager { get { return m_CallIzmLayoutManager; } }

      /// <summary>
      /// Builds one CzgProtectInputCallIzm per phase and measuring kind for every bound input;
      /// inputs with a null Binding add nothing. Dictionary.Add throws for a protect already
      /// present, so the dictionary must not yet hold the config's protects.
      /// </summary>
      void GetAllProtectInputCallIzm(CZGConfig czgConfig, Dictionary<CZGProtect, List<CzgProtectInputCallIzm>> izmDict) {
        foreach (CZGProtect protect in czgConfig.ProtectList) {
          izmDict.Add(protect, new List<CzgProtectInputCallIzm>());
          foreach (CZGProtectInput protectInput in protect.InputList) {
            if (protectInput.Binding != null)
              if (protect.ProtectType == CZGProtectType.RZA) {
                // For RZA protects a Static input has one phase and any other PhaseUsing value has
                // three. BindVectorType Both adds a Module and a Phase izm per phase, so a
                // non-static Both input yields 3 × 2 = 6 izms.
                Int32 phasesCount = protectInput.PhaseUsing == ProtectInputPhaseUsingType.Static ? 1 : 3;

                for (Int32 i = 0; i < phasesCount; i++) {
                  if (protectInput.LZGProtectInput.BindVectorType == ProtectInputBindVectorType.Module ||
                    protectInput.LZGProtectInput.BindVectorType == ProtectInputBindVectorType.Both)
                    izmDict[protect].Add(new CzgProtectInputCallIzm(czgConfig.CallIzmList, protectInput, i, CzgCallIzmVectorMeasuringType.Module));
                  if (protectInput.LZGProtectInput.BindVectorType == ProtectInputBindVectorType.Phase ||
                    protectInput.LZGProtectInput.BindVectorType == ProtectInputBindVectorType.Both)
                    izmDict[protect].Add(new CzgProtectInputCallIzm(czgConfig.CallIzmList, protectInput, i, CzgCallIzmVectorMeasuringType.Phase));
                }
              }
              else {
                // Every protect that is not RZA is cast to CZGReactingBody. Only the two Dif87T
                // relay types get three phases, and each izm is Phase when the binding vector is
                // DefFreqAndZNorm and Module otherwise.
                CZGReactingBody ro = (CZGReactingBody)protect;
                Int32 phasesCount = (ro.ROType == CZGReactingBodyType.PhaseRelay_Dif87T_2 || ro.ROType == CZGReactingBodyType.PhaseRelay_Dif87T_3) ? 3 : 1;
                for (int i = 0; i < phasesCount; i++)
                  if (protectInput.Binding.VectorType == CZGVectorType.DefFreqAndZNorm)
                    izmDict[protect].Add(new CzgProtectInputCallIzm(czgConfig.CallIzmList, protectInput, i, CzgCallIzmVectorMeasuringType.Phase));
                  else izmDict[protect].Add(new CzgProtectInputCallIzm(czgConfig.CallIzmList, protectInput, i, CzgCallIzmVectorMeasuringType.Module));
              }
          }
        }
      }

      /// <summary>
      /// Removes the node, then recurses upward, removing each parent left with no children. It
      /// stops at a parent that still has children or at the root. For example, removing the only
      /// input of a protect removes the input node and its Inputs list, and stops at the protect if
      /// that protect still has an Outputs list.
      /// </summary>
      static void RemoveTreeNodeAndAllParentsWichHasNoChildren(TreeNode trN) {
        TreeNode trNParent = trN.Parent;
        trN.Remove();
        if (trNParent != null && trNParent.Nodes.Count == 0) {
          RemoveTreeNodeAndAllParentsWichHasNoChildren(trNParent);
        }
      }

      /// <summary>
      /// Adds the allowed vectors, then for each protect a pluses output, each output, each
      /// measuring and each generated input izm, and sorts once at the end.
      /// </summary>
      protected virtual void LoadAvailableCallIzms(CZGConfig czgConfig, ShKeyIzmZaForm callIzmForm) {
        // Only current phasors, voltage phasors and DefFreqAndZNorm vectors are offered; other
        // vector types never reach the available tree.
        foreach (CZGVector vector in czgConfig.VectorList.Where(vect => vect.VectorType == CZGVectorType.CurrentPhasor ||
          vect.VectorType == CZGVectorType.VoltagePhasor || vect.VectorType == CZGVectorType.DefFreqAndZNorm)) {
          CallIzmLayoutManager.GetOrAddAnalogIzmNode(callIzmForm.trVwAvailableCallIzms, vector);
        }

        // Reads the config through the form instead of the parameter. LoadCZGConfig stores it on
        // the form before calling Load, so both refer to the same object.
        GetAllProtectInputCallIzm(callIzmForm.m_CZGConfig, callIzmForm.m_ProtectInputCallIzmDict);

        foreach (CZGProtect protect in czgConfig.ProtectList) {
          // Each protect gets a pluses output node, built from the protect itself, alongside its
          // individual outputs.
          CallIzmLayoutManager.GetOrAddProtectOutputIzmNode(callIzmForm.trVwAvailableCallIzms, new CzgProtectOutputCallIzm(czgConfig.CallIzmList, protect));
          foreach (CZGProtectOutput protectOutput in protect.OutputList)
            CallIzmLayoutManager.GetOrAddProtectOutputIzmNode(callIzmForm.trVwAvailableCallIzms, new CzgProtectOutputCallIzm(czgConfig.CallIzmList, protectOutput));
          foreach (CZGProtectMeasuring protectMeasuring in protect.MeasuringList)
            CallIzmLayoutManager.GetOrAddProtectMeasuringIzmNode(callIzmForm.trVwAvailableCallIzms, new CzgProtectMeasuringCallIzm(czgConfig.CallIzmList, protectMeasuring));
          foreach (CzgProtectInputCallIzm protectInputIzm in callIzmForm.m_ProtectInputCallIzmDict[protect])
            CallIzmLayoutManager.GetOrAddProtectInputIzmNode(callIzmForm.trVwAvailableCallIzms, protectInputIzm);
        }
        callIzmForm.trVwAvailableCallIzms.Sort();
      }

      /// <summary>
      /// Finds the node for a tree tag in another tree. An analog izm is tested before the general
      /// CZGCallIzm branch because GetCallIzmNode resolves analog izms only to their vector node,
      /// while here the Module or Phase child is wanted. A bare CZGVector tag, as the v02 selected
      /// nodes carry, resolves to the vector node; any other tag returns null.
      /// </summary>
      TreeNode GetCalIzmNode(TreeView trView, object callIzm) {
        CZGCallIzm czgcallIzm = callIzm as CZGCallIzm;
        if (czgcallIzm is CZGAnalogCallIzm)
          return CallIzmLayoutManager.GetAnalogIzmNode(trView, (CZGAnalogCallIzm)czgcallIzm);
        else if (czgcallIzm != null)
          return CallIzmLayoutManager.GetCallIzmNode(trView, czgcallIzm);
        else {
          CZGVector czgCallIzm = callIzm as CZGVector;
          if (czgCallIzm != null)
            return CallIzmLayoutManager.GetAnalogIzmNode(trView, czgCallIzm);
          else return null;
        }
      }
        
      /// <summary>
      /// For each izm in the config, builds its node in the selected tree and removes the same izm
      /// from the available tree, together with any parents left empty, so an izm does not appear
      /// on both sides. The selected tree is re-sorted after every izm.
      /// </summary>
      protected virtual void LoadSelectedCallIzms(CZGConfig czgConfig, ShKeyIzmZaForm callIzmForm) {
        foreach (CZGCallIzm callIzm in czgConfig.CallIzmList) {
          TreeNode trN = LoadSelectedCallIzm(callIzm, callIzmForm.trVwSelectedCallIzms);
          // Looks up by the new node's Tag rather than by callIzm. In v02 a selected analog node
          // carries the vector, so the matching available vector node is found and removed.
          TreeNode trN2 = GetCalIzmNode(callIzmForm.trVwAvailableCallIzms, trN.Tag);
          // The lookup yields null when the izm was not offered in the available tree, for example
          // a vector of a type outside the three listed, and nothing is removed.
          if (trN2 != null) RemoveTreeNodeAndAllParentsWichHasNoChildren(trN2);
          callIzmForm.trVwSelectedCallIzms.Sort();
        }
      }

      /// <summary>
      /// In v02 an analog izm is shown only as its vector node; no izm settings are placed on the
      /// tree.
      /// </summary>
      protected virtual TreeNode LoadAnalogCallIzm(TreeView trView, CZGAnalogCallIzm analogCallIzm) {
        return CallIzmLayoutManager.GetOrAddAnalogIzmNode(trView, analogCallIzm.Vector);
      }

      /// <summary>
      /// Returns the selected-tree node for a config izm, or null for a type not handled here. When
      /// the node was just created, its tag is the config izm itself. When it already existed, its
      /// tag object takes the config izm's Name, LcdTitle and SmoothCoeff.
      /// </summary>
      protected virtual TreeNode LoadSelectedCallIzm(CZGCallIzm callIzm, TreeView trView) {
        TreeNode trN = null;
        if (callIzm.CallIzmType == CZGCallIzmType.Analog) {
          trN = LoadAnalogCallIzm(trView, (CZGAnalogCallIzm)callIzm);
        }
        else if (callIzm.CallIzmType == CZGCallIzmType.Protect) {
          CZGProtectCallIzm pIzm = (CZGProtectCallIzm)callIzm;
          TreeNode trN2 = null;

          if (pIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectOutput) {
            CzgProtectOutputCallIzm pCIzm = (CzgProtectOutputCallIzm)pIzm;
            trN2 = CallIzmLayoutManager.GetOrAddProtectOutputIzmNode(trView, pCIzm);
          }
          else if (pIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectMeasuring) {
            CzgProtectMeasuringCallIzm pCIzm = (CzgProtectMeasuringCallIzm)pIzm;
            trN2 = CallIzmLayoutManager.GetOrAddProtectMeasuringIzmNode(trView, pCIzm);
          }
          else if (pIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectInput) {
            CzgProtectInputCallIzm pCIzm = (CzgProtectInputCallIzm)pIzm;
            trN2 = CallIzmLayoutManager.GetOrAddProtectInputIzmNode(trView, pCIzm);
          }

          if (trN2 != null) {
            CZGProtectCallIzm czgCallIzm = ((CZGProtectCallIzm)trN2.Tag);
            czgCallIzm.Name = pIzm.Name;
            czgCallIzm.LcdTitle = pIzm.LcdTitle;
            czgCallIzm.SmoothCoeff = pIzm.SmoothCoeff;
            if (pIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectInput) {
              CzgProtectInputCallIzm pCIzm = (CzgProtectInputCallIzm)pIzm;
              CzgProtectInputCallIzm czgCallIzmInp = pCIzm;
              czgCallIzmInp.ProtectInputModuleUnitType = pCIzm.ProtectInputModuleUnitType;
            }
          }
          trN = trN2;
        }
         
        return trN;
      }

      /// <summary>
      /// Installs the sorter, then fills the available tree before the selected one. The order
      /// matters because loading the selected izms deletes their counterparts from the available
      /// tree that must already exist.
      /// </summary>
      public override void Load(CZGConfig czgConfig, ShKeyIzmZaForm callIzmForm) {
        TreeView avCIzmTreeView = callIzmForm.trVwAvailableCallIzms;
        TreeView selCIzmTreeView = callIzmForm.trVwSelectedCallIzms;
        IComparer comparer = new CallIzmTreeSorter();
        selCIzmTreeView.TreeViewNodeSorter =
        avCIzmTreeView.TreeViewNodeSorter = comparer;

        // инициализируем дерево ДИЗ, которые можно выбрать
        LoadAvailableCallIzms(czgConfig, callIzmForm);

        // инициализируем дерево выбранных ДИЗ
        LoadSelectedCallIzms(czgConfig, callIzmForm);
      }
    }

    /// <summary>
    /// Loader from v05 up. Each vector offers separate Module and Phase izms, and switch phases
    /// expose resource izms, which adds a level under vectors and a switch subtree.
    /// </summary>
    private class CzgConfigLoader_v05_Target : CzgConfigLoader_v02_Target {
      protected override void LoadAvailableCallIzms(CZGConfig czgConfig, ShKeyIzmZaForm callIzmForm) {
        base.LoadAvailableCallIzms(czgConfig, callIzmForm);
        // The base pass left childless vector nodes under the Analog group, and each receives a
        // Module and a Phase child here. Adding during the loop over the group's Nodes is allowed
        // because the new nodes go into each vector's own collection, not the group's.
        TreeNode trNActiveAnalogIzm = CallIzmLayoutManager.GetCallIzmTypeNode(callIzmForm.trVwAvailableCallIzms, CZGCallIzmType.Analog);
        if (trNActiveAnalogIzm != null) {
          foreach (TreeNode trNVector in trNActiveAnalogIzm.Nodes) {
            CZGVector vector = (CZGVector)trNVector.Tag;
            CallIzmLayoutManager.GetOrAddAnalogIzmNode(callIzmForm.trVwAvailableCallIzms, new CZGAnalogCallIzm(czgConfig.CallIzmList, vector, CzgCallIzmVectorMeasuringType.Module));
            CallIzmLayoutManager.GetOrAddAnalogIzmNode(callIzmForm.trVwAvailableCallIzms, new CZGAnalogCallIzm(czgConfig.CallIzmList, vector, CzgCallIzmVectorMeasuringType.Phase));
          }
        }

        // Добавляем ресурсы переключателей
        foreach (CZGSwitch czgSwitch in czgConfig.SwitchList) {
          // Phases are grouped per switch by OwningSwitch; a phase whose switch is not in
          // SwitchList gets no nodes.
          foreach (CZGSwitchPhase czgSwitchPhase in czgConfig.SwitchPhaseList.Where(phase => phase.OwningSwitch == czgSwitch)) {
            CzgSwitchResourceCallIzm swRsIzm = new CzgSwitchResourceCallIzm(czgConfig.CallIzmList, czgSwitchPhase);
            CallIzmLayoutManager.GetOrAddSwitchResourceCallIzmNode(callIzmForm.trVwAvailableCallIzms, swRsIzm);

            // Each phase gets an Off and an On table. Under each table there is a total node with
            // PointIndex -1 plus one node per start-switch entry. For example, a table with three
            // entries yields PointIndex -1, 0, 1 and 2, the last three titled from PointIndex + 1,
            // that is 1 to 3.
            foreach (SwitchTableInfoType tableType in new SwitchTableInfoType[] { SwitchTableInfoType.Off, SwitchTableInfoType.On }) {
              SwitchCallIzmType swIzmType = tableType == SwitchTableInfoType.Off ? SwitchCallIzmType.OffTable : SwitchCallIzmType.OnTable;

              CallIzmLayoutManager.GetOrAddSwitchResourceCallIzmNode(callIzmForm.trVwAvailableCallIzms,
                new CzgSwitchResourceCallIzm(czgConfig.CallIzmList, czgSwitchPhase, swIzmType, -1));

              // The point count comes from the phase's start-switch table for this table type; an
              // empty table still gets its total node.
              CZGSwitchStartSwitchesList startSwTable = czgSwitchPhase.GetStartSwitchTable(tableType);
              for (Int32 p = 0; p < startSwTable.Count; p++) {
                CzgSwitchResourceCallIzm questionIzm = new CzgSwitchResourceCallIzm(czgConfig.CallIzmList, czgSwitchPhase, swIzmType, p);
                CallIzmLayoutManager.GetOrAddSwitchResourceCallIzmNode(callIzmForm.trVwAvailableCallIzms, questionIzm);
              }
            }
          }
        }
      }
      /// <summary>
      /// Unlike v02, analog izms map to a Module or Phase child. The config izm's Name, LcdTitle,
      /// SmoothCoeff and VectorModuleUnitType are copied onto that child's tag, which is a
      /// different object when the child already existed.
      /// </summary>
      protected override TreeNode LoadAnalogCallIzm(TreeView trView, CZGAnalogCallIzm analogCallIzm) {
        TreeNode trN = CallIzmLayoutManager.GetOrAddAnalogIzmNode(trView, analogCallIzm);
        CZGAnalogCallIzm czCallIzm = (CZGAnalogCallIzm)trN.Tag;
        czCallIzm.Name = analogCallIzm.Name;
        czCallIzm.LcdTitle = analogCallIzm.LcdTitle;
        czCallIzm.SmoothCoeff = analogCallIzm.SmoothCoeff;
        czCallIzm.VectorModuleUnitType = analogCallIzm.VectorModuleUnitType;
        return trN;
      }
      /// <summary>
      /// After the base pass has taken selected analog children out of the available tree, vector
      /// nodes with no children are removed, then the Analog group if it is empty. ToArray
      /// snapshots the children so that removing nodes does not disturb the loop.
      /// </summary>
      protected override void LoadSelectedCallIzms(CZGConfig czgConfig, ShKeyIzmZaForm callIzmForm) {
        base.LoadSelectedCallIzms(czgConfig, callIzmForm);
        TreeNode trN = CallIzmLayoutManager.GetCallIzmTypeNode(callIzmForm.trVwAvailableCallIzms, CZGCallIzmType.Analog);
        if (trN != null) {
          foreach (TreeNode trNVector in trN.Nodes.Cast<TreeNode>().ToArray()){
            if (trNVector.Nodes.Count == 0) trNVector.Remove();
          }
          if (trN.Nodes.Count == 0) trN.Remove();
        }
      }

      /// <summary>
      /// Switch resources are routed to the layout manager here; the v02 version yields null for
      /// them.
      /// </summary>
      protected override TreeNode LoadSelectedCallIzm(CZGCallIzm callIzm, TreeView trView) {
        if (callIzm.CallIzmType == CZGCallIzmType.SwitchResource) {
          return CallIzmLayoutManager.GetOrAddSwitchResourceCallIzmNode(trView, (CzgSwitchResourceCallIzm)callIzm);
        }
        else {
          return base.LoadSelectedCallIzm(callIzm, trView);
        }
      }
    }
    #endregion

    //-------------------------------------------------------

    #region Реализация логики сохранения конфигурации защиты по типу CZGConfig
    private abstract class CzgConfigSaver {
      /// <summary>
      /// Выполняет сохранение.
      /// </summary>
      public abstract void Save(ShKeyIzmZaForm callIzmForm, CZGConfig czgConfig);
    }
    /// <summary>
    /// Saver for the DOS type. It makes CabinetMeasurands match the measuring nodes in the selected
    /// tree, reading the DOS layout in which protects are root nodes.
    /// </summary>
    private class CzgConfigSaver_v01_Dos : CzgConfigSaver {
      readonly CzgCallIzmLayoutManager m_CallIzmLayoutManager = new CzgCallIzmLayoutManager_v01_Dos();
      CzgCallIzmLayoutManager CallIzmLayoutManager { get { return m_CallIzmLayoutManager; } }

      public override void Save(ShKeyIzmZaForm callIzmForm, CZGConfig czgConfig) {
        // Stale measurands are collected first and removed afterwards, so CabinetMeasurands is not
        // changed while it is being enumerated.
        List<CZGCabinetMeasurand> rmCabinetMeas = new List<CZGCabinetMeasurand>();
        foreach (CZGCabinetMeasurand measurand in czgConfig.CabinetMeasurands) if (CallIzmLayoutManager.GetProtectMeasuringIzmNode(callIzmForm.trVwSelectedCallIzms, measurand.ProtectMeasuring) == null) rmCabinetMeas.Add(measurand);
        foreach (CZGCabinetMeasurand rm_cMeas in rmCabinetMeas) czgConfig.CabinetMeasurands.RemoveMeasuring(rm_cMeas);

        // Walks root protects, then their list nodes, then the measuring leaves. The indexer
        // returning null means the measuring is not stored yet, so only new measurings are added
        // and no duplicates arise.
        foreach (TreeNode trN in callIzmForm.trVwSelectedCallIzms.Nodes) {
          foreach (TreeNode trNMeas in trN.Nodes.Cast<TreeNode>().SelectMany(trNList => trNList.Nodes.Cast<TreeNode>())) {
            CzgProtectMeasuringCallIzm pmIzm = (CzgProtectMeasuringCallIzm)trNMeas.Tag;
            if (czgConfig.CabinetMeasurands[pmIzm.ProtectMeasuring] == null) czgConfig.CabinetMeasurands.AddMeasuring(pmIzm.ProtectMeasuring);
          }
        }
      }
    }

    /// <summary>
    /// Saver from v02 up. It brings czgConfig.CallIzmList in line with the selected tree in two
    /// passes: first it removes izms with no node there, then it finds or adds one izm per selected
    /// leaf and copies the edited values onto it.
    /// </summary>
    private class CzgConfigSaver_v02_Target : CzgConfigSaver {
      readonly CzgCallIzmLayoutManager m_CallIzmLayoutManager = new CzgCallIzmLayoutManager();
      protected CzgCallIzmLayoutManager CallIzmLayoutManager { get { return m_CallIzmLayoutManager; } }

      /// <summary>
      /// In v02 an analog izm counts as selected when its vector has a node; the v05 override
      /// narrows this to the matching Module or Phase child.
      /// </summary>
      protected virtual Boolean IsCallIzmSelected(TreeView trView, CZGAnalogCallIzm callIzm) {
        return CallIzmLayoutManager.GetAnalogIzmNode(trView, callIzm.Vector) != null;
      }

      /// <summary>
      /// Adds one analog izm for the vector unless the list's vector indexer already returns one.
      /// </summary>
      protected virtual void AddAnalogCallIzmToCzgConfig(TreeNode trNVector, CZGConfig czgConfig) {
        CZGVector vector = (CZGVector)trNVector.Tag;
        if (czgConfig.CallIzmList[vector] == null)
          czgConfig.CallIzmList.AddAnalogCallIzm(vector);
      }

      /// <summary>
      /// In the first pass an analog izm is kept when IsCallIzmSelected finds it, and any other izm
      /// when GetCallIzmNode finds its node; the rest are collected and removed after the loop. The
      /// second pass handles only the Analog and Protect groups.
      /// </summary>
      public override void Save(ShKeyIzmZaForm callIzmForm, CZGConfig czgConfig) {
        List<CZGCallIzm> rmCallIzms = new List<CZGCallIzm>();
        foreach (CZGCallIzm callIzm in czgConfig.CallIzmList) {
          CZGAnalogCallIzm analogIzm = callIzm as CZGAnalogCallIzm;
          if (analogIzm != null ? !IsCallIzmSelected(callIzmForm.trVwSelectedCallIzms, analogIzm) :
            CallIzmLayoutManager.GetCallIzmNode(callIzmForm.trVwSelectedCallIzms, callIzm) == null)
            rmCallIzms.Add(callIzm);
        }
        foreach (CZGCallIzm callIzm in rmCallIzms) czgConfig.CallIzmList.Remove(callIzm);

        // Every root node the typed layout creates is a group tagged with a CZGCallIzmType value,
        // which this cast relies on.
        foreach (TreeNode trN in callIzmForm.trVwSelectedCallIzms.Nodes) { //по типам ПИЗ
          if ((CZGCallIzmType)trN.Tag == CZGCallIzmType.Analog) {
            foreach (TreeNode trNVector in trN.Nodes) {
              AddAnalogCallIzmToCzgConfig(trNVector, czgConfig);
            }
          }
          else if ((CZGCallIzmType)trN.Tag == CZGCallIzmType.Protect) {
            foreach (TreeNode trNProtect in trN.Nodes) {
              CZGProtect protect = trNProtect.Tag as CZGProtect;
              foreach (TreeNode trNPic in trNProtect.Nodes) {//по типам защитных ПИЗ
                CZGProtectCallIzmType pcpic = (CZGProtectCallIzmType)trNPic.Tag;
                foreach (TreeNode trNIzm in trNPic.Nodes) {
                  // пользовательский ИЗ
                  CZGProtectCallIzm izm = (CZGProtectCallIzm)trNIzm.Tag;
                  // ИЗ для выгрузки, который будет сформирован по пользовательскому
                  CZGProtectCallIzm callIzm = null;

                  // Maps the tree izm to the config izm with the same identity, adding one when
                  // the lookup returns null. Outputs match by CZGProtectOutput, the pluses output
                  // by protect, measurings by CZGProtectMeasuring, and inputs by input, phase
                  // index and measuring type.
                  switch (pcpic) {
                    case CZGProtectCallIzmType.ProtectOutput:
                      CzgProtectOutputCallIzm pocIzm = (CzgProtectOutputCallIzm)izm;
                      if (!pocIzm.Pluses) {
                        CZGProtectOutput protectOutput = pocIzm.ProtectOutput;
                        CZGProtectCallIzm outCallIzm = czgConfig.CallIzmList[protectOutput];
                        if (outCallIzm == null) {
                          outCallIzm = czgConfig.CallIzmList.AddProtectCallIzm(protectOutput);
                        }
                        callIzm = outCallIzm;
                      }
                      else {
                        CZGProtectCallIzm outCallIzm = czgConfig.CallIzmList.GetProtectOutputPlusesCallIzm(protect);
                        if (outCallIzm == null) {
                          outCallIzm = czgConfig.CallIzmList.AddProtectOuputPlusesCallIzm(protect);
                        }
                        callIzm = outCallIzm;
                      }
                      break;
                    case CZGProtectCallIzmType.ProtectMeasuring:
                      CzgProtectMeasuringCallIzm pmcIzm = (CzgProtectMeasuringCallIzm)trNIzm.Tag;
                      CZGProtectMeasuring protectMeas = pmcIzm.ProtectMeasuring;
                      CZGProtectCallIzm measCallIzm = czgConfig.CallIzmList[protectMeas];
                      if (measCallIzm == null) {
                        measCallIzm = czgConfig.CallIzmList.AddProtectCallIzm(protectMeas);
                      }
                      callIzm = measCallIzm;
                      break;
                    case CZGProtectCallIzmType.ProtectInput:
                      CzgProtectInputCallIzm pciIzm = (CzgProtectInputCallIzm)trNIzm.Tag;
                      CZGProtectCallIzm inputCallIzm = czgConfig.CallIzmList.GetProtectInputCallIzm(
                        pciIzm.ProtectInput, pciIzm.ProtectInputPhaseIndex, pciIzm.MeasuringType);
                      if (inputCallIzm == null) {
                        inputCallIzm = czgConfig.CallIzmList.AddProtectInputCallIzm(
                          pciIzm.ProtectInput, pciIzm.ProtectInputPhaseIndex, pciIzm.MeasuringType);
                      }
                      callIzm = inputCallIzm;
                      break;
                  }

                  // The user-edited values go onto the config izm whether it was found or just
                  // added; the module unit type is copied only for inputs.
                  if (callIzm != null) {
                    callIzm.Name = izm.Name;
                    callIzm.LcdTitle = izm.LcdTitle;
                    callIzm.SmoothCoeff = izm.SmoothCoeff;
                    if (callIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectInput) {
                      ((CzgProtectInputCallIzm)callIzm).ProtectInputModuleUnitType = ((CzgProtectInputCallIzm)izm).ProtectInputModuleUnitType;
                    }
                  }
                }
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Saver from v05 up. Analog izms are stored per vector and measuring type, and switch
    /// resources are saved after the base pass.
    /// </summary>
    private class CzgConfigSaver_v05_Target : CzgConfigSaver_v02_Target {
      protected override bool IsCallIzmSelected(TreeView trView, CZGAnalogCallIzm callIzm) {
        return CallIzmLayoutManager.GetAnalogIzmNode(trView, callIzm) != null;
      }
      /// <summary>
      /// Each Module or Phase child under a selected vector yields its own config izm, found by
      /// vector and measuring type or added when missing; a vector with both children gives two
      /// izms. The four edited values are then copied onto it.
      /// </summary>
      protected override void AddAnalogCallIzmToCzgConfig(TreeNode trNVector, CZGConfig czgConfig) {
        foreach (TreeNode trNCallIzm in trNVector.Nodes) {
          CZGAnalogCallIzm analogIzm = (CZGAnalogCallIzm)trNCallIzm.Tag;
          CZGAnalogCallIzm czgIzm = czgConfig.CallIzmList.GetCallIzm(analogIzm.Vector, analogIzm.VectorMeasuringType) ??
            czgConfig.CallIzmList.AddAnalogCallIzm(analogIzm.Vector, analogIzm.VectorMeasuringType);
          czgIzm.Name = analogIzm.Name;
          czgIzm.LcdTitle = analogIzm.LcdTitle;
          czgIzm.SmoothCoeff = analogIzm.SmoothCoeff;
          czgIzm.VectorModuleUnitType = analogIzm.VectorModuleUnitType;
        }
      }

      /// <summary>
      /// The base pass runs first. It removes every izm without a node in the selected tree, switch
      /// resources included through GetCallIzmNode, and syncs analog and protect izms. Switch
      /// resources are added afterwards.
      /// </summary>
      public override void Save(ShKeyIzmZaForm callIzmForm, CZGConfig czgConfig) {
        base.Save(callIzmForm, czgConfig);
        CZGCallIzmList czgCallIzms = czgConfig.CallIzmList;

        TreeNode trNSwitchIzm = CallIzmLayoutManager.GetCallIzmTypeNode(callIzmForm.trVwSelectedCallIzms, CZGCallIzmType.SwitchResource);
        if (trNSwitchIzm != null) {
          foreach (TreeNode trNSwitch in trNSwitchIzm.Nodes) {
            foreach (TreeNode trNPhase in trNSwitch.Nodes) {
              // A phase's children are either its direct resource, tagged
              // CzgSwitchResourceCallIzm, or an Off or On table node, tagged SwitchCallIzmType,
              // that holds point resources.
              CZGSwitchPhase phase = (CZGSwitchPhase)trNPhase.Tag;
              foreach (TreeNode trNSwIzm in trNPhase.Nodes) {
                if (trNSwIzm.Tag is CzgSwitchResourceCallIzm) {
                  CzgSwitchResourceCallIzm swRcIzm = (CzgSwitchResourceCallIzm)trNSwIzm.Tag;
                  // A direct resource is created only when the config has none for this phase; the
                  // new izm takes Name and LcdTitle from the tree's copy.
                  if (czgCallIzms.GetSwitchCallIzm(phase) == null) {
                    CzgSwitchResourceCallIzm czgSwRcIzm = new CzgSwitchResourceCallIzm(czgConfig.CallIzmList, phase);
                    czgCallIzms.Add(czgSwRcIzm);
                    czgSwRcIzm.Name = swRcIzm.Name;
                    czgSwRcIzm.LcdTitle = swRcIzm.LcdTitle;
                  }
                }
                else if (trNSwIzm.Tag is SwitchCallIzmType) {
                  foreach (TreeNode trNSwIzm2 in trNSwIzm.Nodes) {
                    CzgSwitchResourceCallIzm sIzm = (CzgSwitchResourceCallIzm)trNSwIzm2.Tag;
                    // Point resources are matched by phase, table type and PointIndex, so the
                    // total (-1) and each point are stored as separate izms. A new one also takes
                    // CurrentMeasuringUnit.
                    if (czgCallIzms.GetSwitchCallIzm(phase, sIzm.SwitchCallIzmType, sIzm.PointIndex) == null) {
                      CzgSwitchResourceCallIzm czgSwRcIzm = new CzgSwitchResourceCallIzm(czgConfig.CallIzmList, phase, sIzm.SwitchCallIzmType, sIzm.PointIndex);
                      czgCallIzms.Add(czgSwRcIzm);
                      czgSwRcIzm.Name = sIzm.Name;
                      czgSwRcIzm.LcdTitle = sIzm.LcdTitle;
                      czgSwRcIzm.CurrentMeasuringUnit = sIzm.CurrentMeasuringUnit;
                    }
                  }
                }
              }
            }
          }
        }
      }
    }
    #endregion

    //--------------------------------------------------
    public ShKeyIzmZaForm() {
      // InitializeComponent must run first because CallIzmPropertiesEditor_Init writes into
      // dtGrdCallIzmProperties.
      InitializeComponent();
      CallIzmPropertiesEditor_Init();
    }

    /// <summary>
    /// Relies on the ordering of CzgConfigType. From v05 the v05 loader is used, from v02 the v02
    /// loader, and anything lower gets the DOS loader. These thresholds must stay in step with
    /// CreateCzgConfigSaver and CreateCallIzmLayoutManageg, since each saver reads the tree layout
    /// its loader built.
    /// </summary>
    CzgConfigLoader CreateCzgConfigLoader(CZGConfig czgConfig) {
      if (czgConfig.ConfigType >= CzgConfigType.v05_Cf_Target_FreqIndependent) return new CzgConfigLoader_v05_Target();
      else if (czgConfig.ConfigType >= CzgConfigType.v02_Cf_Target_Old_50Hz) return new CzgConfigLoader_v02_Target();
      else return new CzgConfigLoader_v01_Dos();
    }

    /// <summary>
    /// Same thresholds as CreateCzgConfigLoader, so the saver reads the layout the loader produced.
    /// </summary>
    CzgConfigSaver CreateCzgConfigSaver(CZGConfig czgConfig) {
      if (czgConfig.ConfigType >= CzgConfigType.v05_Cf_Target_FreqIndependent) return new CzgConfigSaver_v05_Target();
      else if (czgConfig.ConfigType >= CzgConfigType.v02_Cf_Target_Old_50Hz) return new CzgConfigSaver_v02_Target();
      else return new CzgConfigSaver_v01_Dos();
    }

    /// <summary>
    /// There are only two layouts: typed groups from v02 up and root-level protects below that. v05
    /// shares the v02 manager.
    /// </summary>
    CzgCallIzmLayoutManager CreateCallIzmLayoutManageg(CZGConfig czgConfig) {
      if (czgConfig.ConfigType >= CzgConfigType.v02_Cf_Target_Old_50Hz) return new CzgCallIzmLayoutManager();
      else return new CzgCallIzmLayoutManager_v01_Dos();
    }

    /// <summary>
    /// Выполняет загрузку конфигурации защиты в ShKeyIzmZaForm.
    /// </summary>
    void LoadCZGConfig(CZGConfig czgConfig) {
      // Stored before loading because the v02 loader reads it through the form.
      m_CZGConfig = czgConfig;
      CzgConfigLoader loader = CreateCzgConfigLoader(czgConfig);
      loader.Load(czgConfig, this);
      // Assigned after Load, since the loader builds the trees with its own manager instance; this
      // one only has to reproduce the same layout for drag and drop.
      CallIzmLayoutManager = CreateCallIzmLayoutManageg(czgConfig);
    }

    /// <summary>
    /// Выполняет сохранение конфигурации защиты в зависимости от типа CZGConfig.
    /// </summary>
    void SaveCZGConfig() {
      // The saver is chosen from the stored config and writes into the same object that was passed
      // to Execute.
      CzgConfigSaver saver = CreateCzgConfigSaver(m_CZGConfig);
      saver.Save(this, m_CZGConfig);
    }

    /// <summary>
    /// Выполняет редактирование шкафных измерений (добавление, удаление).
    /// </summary>
    /// <param name="czgConfig">Интерфейс конфигурации защиты.</param>
    /// <returns>Return true, если конфигурация защиты была изменена.</returns>
    public Boolean Execute(CZGConfig czgConfig) {
      // Throws ArgumentNullException for a null config. Returns true only when the dialog closes
      // with OK, which btnOk's DialogResult sets, after the saver has run; any other result
      // returns false without calling the saver.
      if (czgConfig == null) throw new ArgumentNullException("czgConfig");

      LoadCZGConfig(czgConfig);

      if (ShowDialog() == DialogResult.OK) {
        SaveCZGConfig();
        return true;
      }
      else return false;
    }
    //----------------------------------
    /*
     Элемент редактирования свойств ШИ.
         */

    CZGCallIzm m_CallIzmPropertiesEditor_CurrentCallIzm;
    /// <summary>
    /// Setting the current izm refreshes the grid at once; this setter is the only place that
    /// writes the field.
    /// </summary>
    CZGCallIzm CallIzmPropertiesEditor_CurrentCallIzm {
      get { return m_CallIzmPropertiesEditor_CurrentCallIzm; }
      set {
        m_CallIzmPropertiesEditor_CurrentCallIzm = value;
        CallIzmPropertiesEditor_UpdateView();
      }
    }

    /// <summary>
    /// Row layout of the property grid, shared by Init, UpdateView, CellEndEdit, CellFormatting and
    /// CellValidating. Column 0 holds captions and column 1 holds values.
    /// </summary>
    const Int32 CallIzmPropertiesGridRowCount = 5;
    const Int32 CallIzmName_RowIndex = 0;
    const Int32 CallIzmLcdTitle_RowIndex = 1;
    const Int32 CallIzmSmoothCoeff_RowIndex = 2;
    const Int32 CallIzmVectorModuleMeasuringUnit_RowIndex = 3;
    const Int32 SwitchCallIzmCurrentMeasuringUnit_RowIndex = 4;

    /// <summary>
    /// Fills captions, makes the smoothing row a Double cell using
    /// Features.DoubleParameterFormatN4, and replaces the value cells of rows 3 and 4 with combo
    /// cells. In each combo, item i shows the caption for entry i of the list stored in Tag, so
    /// index lookups convert in both directions. The final refresh hides the grid while no config
    /// is loaded.
    /// </summary>
    void CallIzmPropertiesEditor_Init() {
      dtGrdCallIzmProperties.RowCount = CallIzmPropertiesGridRowCount;
      dtGrdCallIzmProperties[0, 0].Value = Properties.Resources.ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Название;
      dtGrdCallIzmProperties[0, 1].Value = Properties.Resources.ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Текст_на_LCD;
      dtGrdCallIzmProperties[0, 2].Value = Properties.Resources.ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Коэфф__сглаживания;
      dtGrdCallIzmProperties[1, 2].ValueType = typeof(Double);
      dtGrdCallIzmProperties[1, 2].Value = 0.0;
      dtGrdCallIzmProperties[1, 2].Style.Format = Features.DoubleParameterFormatN4;

      dtGrdCallIzmProperties[0, 3].Value = Properties.Resources.ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Единица_измер__модуля_вектора;
      DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
      // The old text cell is disposed before the combo cell takes its slot.
      dtGrdCallIzmProperties[1, 3].Dispose();
      dtGrdCallIzmProperties[1, 3] = cell;
      cell.Items.AddRange(new[] { Properties.Resources.ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Номиналы, Properties.Resources.ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Абсолюты });
      // Parallel to Items: index 0 maps to Nominal and index 1 to Absolute.
      cell.Tag = new List<CzgCallIzmVectorModuleUnitType>() { CzgCallIzmVectorModuleUnitType.Nominal, CzgCallIzmVectorModuleUnitType.Absolute };

      dtGrdCallIzmProperties[0, 4].Value = Properties.Resources.ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Единица_измер__тока;
      var cell2 = new DataGridViewComboBoxCell();
      dtGrdCallIzmProperties[1, 4].Dispose();
      dtGrdCallIzmProperties[1, 4] = cell2;
      cell2.Items.AddRange(new[] { Properties.Resources.ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Номиналы, 
        Properties.Resources.ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Вторичные_значения, 
        Properties.Resources.ShKeyIzmZaForm_CallIzmPropertiesEditor_Init_Первичные_значения });
      // The three captions map in order to Nominal, SecondaryMeaning and PrimaryMeaning.
      cell2.Tag = new List<SwitchCallIzmCurrentMeasuringUnit>() { 
          SwitchCallIzmCurrentMeasuringUnit.Nominal, 
          SwitchCallIzmCurrentMeasuringUnit.SecondaryMeaning, 
          SwitchCallIzmCurrentMeasuringUnit.PrimaryMeaning 
      };

      CallIzmPropertiesEditor_UpdateView();
    }

    /// <summary>
    /// Shows the grid only when a config of v05 or later is loaded and a CZGCallIzm is current;
    /// otherwise it hides it, which covers DOS and v02 configs and group nodes. Row 3 shows for
    /// analog and protect-input izms, and row 4 only for Off or On table resources.
    /// </summary>
    void CallIzmPropertiesEditor_UpdateView() {
      if (m_CZGConfig != null && m_CZGConfig.ConfigType >= CzgConfigType.v05_Cf_Target_FreqIndependent && m_CallIzmPropertiesEditor_CurrentCallIzm != null) {
        dtGrdCallIzmProperties[1, CallIzmName_RowIndex].Value = m_CallIzmPropertiesEditor_CurrentCallIzm.Name;
        dtGrdCallIzmProperties[1, CallIzmLcdTitle_RowIndex].Value = m_CallIzmPropertiesEditor_CurrentCallIzm.LcdTitle;
        dtGrdCallIzmProperties[1, CallIzmSmoothCoeff_RowIndex].Value = m_CallIzmPropertiesEditor_CurrentCallIzm.SmoothCoeff;

        if (m_CallIzmPropertiesEditor_CurrentCallIzm is CZGAnalogCallIzm) {
          CZGAnalogCallIzm analogCallIzm = (CZGAnalogCallIzm)m_CallIzmPropertiesEditor_CurrentCallIzm;
          DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dtGrdCallIzmProperties[1, CallIzmVectorModuleMeasuringUnit_RowIndex];
          List<CzgCallIzmVectorModuleUnitType> typesList = (List<CzgCallIzmVectorModuleUnitType>)cell.Tag;
          // The izm's unit must be in the Tag list, because IndexOf returns -1 for a missing value
          // and Items[-1] throws. For example, Absolute gives index 1 and selects the second
          // caption.
          cell.Value = cell.Items[typesList.IndexOf(analogCallIzm.VectorModuleUnitType)];
          dtGrdCallIzmProperties.Rows[CallIzmVectorModuleMeasuringUnit_RowIndex].Visible = true;
        }
        else if (m_CallIzmPropertiesEditor_CurrentCallIzm is CzgProtectInputCallIzm) {
          CzgProtectInputCallIzm protectInputIzm = (CzgProtectInputCallIzm)m_CallIzmPropertiesEditor_CurrentCallIzm;
          DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dtGrdCallIzmProperties[1, CallIzmVectorModuleMeasuringUnit_RowIndex];
          List<CzgCallIzmVectorModuleUnitType> typesList = (List<CzgCallIzmVectorModuleUnitType>)cell.Tag;
          cell.Value = cell.Items[typesList.IndexOf(protectInputIzm.ProtectInputModuleUnitType)];
          dtGrdCallIzmProperties.Rows[CallIzmVectorModuleMeasuringUnit_RowIndex].Visible = true;
        }
        else
          dtGrdCallIzmProperties.Rows[CallIzmVectorModuleMeasuringUnit_RowIndex].Visible = false;

        if (m_CallIzmPropertiesEditor_CurrentCallIzm is CzgSwitchResourceCallIzm) {
          CzgSwitchResourceCallIzm swRsIzm = (CzgSwitchResourceCallIzm)m_CallIzmPropertiesEditor_CurrentCallIzm;
          if (swRsIzm.SwitchCallIzmType == SwitchCallIzmType.OffTable || swRsIzm.SwitchCallIzmType == SwitchCallIzmType.OnTable) {
            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dtGrdCallIzmProperties[1, SwitchCallIzmCurrentMeasuringUnit_RowIndex];
            List<SwitchCallIzmCurrentMeasuringUnit> typesList = (List<SwitchCallIzmCurrentMeasuringUnit>)cell.Tag;
            cell.Value = cell.Items[typesList.IndexOf(swRsIzm.CurrentMeasuringUnit)];
            dtGrdCallIzmProperties.Rows[SwitchCallIzmCurrentMeasuringUnit_RowIndex].Visible = true;
          }
          else
            dtGrdCallIzmProperties.Rows[SwitchCallIzmCurrentMeasuringUnit_RowIndex].Visible = false;
        }
        else
          dtGrdCallIzmProperties.Rows[SwitchCallIzmCurrentMeasuringUnit_RowIndex].Visible = false;

        // The height is reset from PreferredSize after the row visibility changes, so the grid
        // follows the rows shown.
        dtGrdCallIzmProperties.Height = dtGrdCallIzmProperties.PreferredSize.Height;

        CallIzmPropertiesEditor_Show();
      }
      else CallIzmPropertiesEditor_HIde();
    }

    void CallIzmPropertiesEditor_Show() {
      dtGrdCallIzmProperties.Visible = true;
    }

    void CallIzmPropertiesEditor_HIde() {
      dtGrdCallIzmProperties.Visible = false;
    }

    #region Перетаскивание шкафных измерений
    /// <summary>
    /// Starts a move drag that carries the TreeNode itself; DragOver and DragDrop read it back by
    /// type.
    /// </summary>
    void trVwIzmZaList_ItemDrag(object sender, ItemDragEventArgs e) {
      TreeView trView = (TreeView)sender;
      trView.DoDragDrop(e.Item, DragDropEffects.Move);
    }

    /// <summary>
    /// Allows a move only when the node comes from the other tree; for a drag within one tree
    /// Effect is not set here.
    /// </summary>
    void trVwIzmZaList_DragOver(object sender, DragEventArgs e) {
      if (e.Data.GetDataPresent(typeof(TreeNode))) {
        TreeNode trN = (TreeNode)e.Data.GetData(typeof(TreeNode));
        if (trN.TreeView != sender) e.Effect = DragDropEffects.Move;
      }
    }

    /// <summary>
    /// Checks again that the node comes from the other tree. Only v01_Cf_mb_DOS uses the
    /// root-protect transfer; every other type uses the typed-group transfer.
    /// </summary>
    void trVwShKeyIzmZaList_DragDrop(object sender, DragEventArgs e) {
      TreeView trVwDst = (TreeView)sender;
      TreeNode trN = (TreeNode)e.Data.GetData(typeof(TreeNode));
      if (trN != null && trN.TreeView != trVwDst) {
        trVwDst.BeginUpdate();

        if (m_CZGConfig.ConfigType == CzgConfigType.v01_Cf_mb_DOS) TransferIzmNode_ShKeyIzmZa(trN, trVwDst);
        else TransferIzmNode_CallIzm(trN, trVwDst);

        trVwDst.EndUpdate();
        // Gives keyboard focus to the destination tree after the drop.
        trVwDst.Select();
      }
    }

    /// <summary>
    /// Moves a whole protect at level 0 or through its measuring group at level 1, or a single
    /// measuring at level 2, into the destination tree.
    /// </summary>
    void TransferIzmNode_ShKeyIzmZa(TreeNode trNode, TreeView trVwDst) {
      // The source tree is captured up front because a removed node no longer reports its
      // TreeView.
      TreeView trVwSrc = trNode.TreeView;
      if (trNode.Level == 0 || trNode.Level == 1) {
        // Level 1 is a measuring list node, so its parent protect is moved whole, taking every
        // measuring under every list of that protect.
        TreeNode trNSrcProtect = trNode.Level == 0 ? trNode : trNode.Parent;
        foreach (TreeNode trN in trNSrcProtect.Nodes.Cast<TreeNode>().SelectMany(trNList => trNList.Nodes.Cast<TreeNode>())) {
          CzgProtectMeasuringCallIzm pmIzm = (CzgProtectMeasuringCallIzm)trN.Tag;
          CallIzmLayoutManager.GetOrAddProtectMeasuringIzmNode(trVwDst, pmIzm);
        }
        trVwDst.Sort();
        // Selection is set while the destination protect exists, which it does once at least one
        // measuring was added there; the source protect is removed only after that.
        trVwDst.SelectedNode = CallIzmLayoutManager.GetProtectNode(trVwDst, (CZGProtect)trNSrcProtect.Tag);
        trNSrcProtect.Remove();
      }
      else if (trNode.Level == 2) {
        CzgProtectMeasuringCallIzm pmIzm = (CzgProtectMeasuringCallIzm)trNode.Tag;
        CallIzmLayoutManager.GetOrAddProtectMeasuringIzmNode(trVwDst, pmIzm);
        // The source protect is found before the measuring is removed, because the cleanup below
        // starts from that protect once the list may be gone.
        TreeNode trNProtect = CallIzmLayoutManager.GetProtectNode(trVwSrc, pmIzm.Protect);

        trVwDst.Sort();
        trVwDst.SelectedNode = CallIzmLayoutManager.GetProtectMeasuringIzmNode(trVwDst, pmIzm);
        TreeNode trNList = trNode.Parent;
        trNode.Remove();
        if (trNList.Nodes.Count == 0) trNList.Remove();
        // Удаляем ненужную для отображения защиту
        if (trNProtect.Nodes.Count == 0) trNProtect.Remove();
      }
    }

    /// <summary>
    /// Brackets the move with BeginUpdate and EndUpdate on both trees, with EndUpdate in finally so
    /// an exception does not leave a tree frozen. It then sorts the destination, selects the
    /// returned node and scrolls it into view. When the destination is the selected tree, that
    /// selection raises AfterSelect, which loads the izm into the property grid.
    /// </summary>
    void TransferIzmNode_CallIzm(TreeNode trNode, TreeView trVDst) {
      TreeView trVSrc = trNode.TreeView;
      trVSrc.BeginUpdate();
      trVDst.BeginUpdate();
      try {
        TreeNode trN2 = TransferIzmNode_CallIzmImpl(trNode, trVDst);
        trVDst.Sort();
        trVDst.SelectedNode = trN2;
        if (trN2 != null && !trN2.IsVisible) {
          trN2.EnsureVisible();
        }
      }
      finally {
        trVSrc.EndUpdate();
        trVDst.EndUpdate();
      }
    }

    /// <summary>
    /// Moves a node's leaves one by one, recreating each in the destination through a GetOrAdd call
    /// that builds any missing ancestors there. For an inner node each recursion level takes Parent
    /// once, so the result sits at the dragged node's depth. For example, with protect P holding
    /// Outputs {o1, o2}, o2's new node has as parent the destination Outputs list, whose parent,
    /// the destination P, is returned and selected.
    /// </summary>
    TreeNode TransferIzmNode_CallIzmImpl(TreeNode transferNode, TreeView trVDst) {
      TreeNode ret = null;
      if (transferNode.Nodes.Count > 0) {
        // ToArray snapshots the children because each transfer removes its leaf, and possibly
        // emptied groups, from the source.
        foreach (TreeNode trN in transferNode.Nodes.Cast<TreeNode>().ToArray())
          ret = TransferIzmNode_CallIzmImpl(trN, trVDst).Parent;
        return ret;
      }
      else {
        if (transferNode.Tag is CZGVector) {
          ret = CallIzmLayoutManager.GetOrAddAnalogIzmNode(trVDst, (CZGVector)transferNode.Tag);
        }
        else if (transferNode.Tag is CZGAnalogCallIzm) {
          ret = CallIzmLayoutManager.GetOrAddAnalogIzmNode(trVDst, (CZGAnalogCallIzm)transferNode.Tag);
        }
        else if (transferNode.Tag is CzgProtectMeasuringCallIzm) {
          ret = CallIzmLayoutManager.GetOrAddProtectMeasuringIzmNode(trVDst, (CzgProtectMeasuringCallIzm)transferNode.Tag);
        }
        else if (transferNode.Tag is CzgProtectOutputCallIzm) {
          CzgProtectOutputCallIzm pic = (CzgProtectOutputCallIzm)transferNode.Tag;
          ret = CallIzmLayoutManager.GetOrAddProtectOutputIzmNode(trVDst, pic);
        }
        else if (transferNode.Tag is CzgProtectInputCallIzm) {
          ret = CallIzmLayoutManager.GetOrAddProtectInputIzmNode(trVDst, (CzgProtectInputCallIzm)transferNode.Tag);
        }
        else if (transferNode.Tag is CzgSwitchResourceCallIzm) {
          ret = CallIzmLayoutManager.GetOrAddSwitchResourceCallIzmNode(trVDst, (CzgSwitchResourceCallIzm)transferNode.Tag);
        }

        // Source cleanup runs only when the destination node was found or created. The leaf is
        // removed, then each ancestor left empty, up to the root. A leaf with an unhandled tag
        // returns null and stays where it was.
        if (ret != null) {
          TreeNode node = transferNode.Parent;
          transferNode.Remove();
          while (node != null && node.Nodes.Count == 0) {
            TreeNode temp = node;
            node = node.Parent;
            temp.Remove();
          }
        }
        return ret;
      }
    }
    #endregion

    /// <summary>
    /// Writes an edited value cell in column 1 back to the current izm by row. The combo rows
    /// convert the chosen caption to its enum through the parallel Tag list; for example, picking
    /// Items index 2 in row 4 sets PrimaryMeaning. Row 4 casts to CzgSwitchResourceCallIzm because
    /// UpdateView shows that row only for such izms.
    /// </summary>
    void dtGrdCallIzmProperties_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
      DataGridView dtGrid = (DataGridView)sender;
      if (e.ColumnIndex == 1) { // значения
        if (e.RowIndex == CallIzmName_RowIndex) {
          m_CallIzmPropertiesEditor_CurrentCallIzm.Name = (String)dtGrid[e.ColumnIndex, e.RowIndex].Value;
        }
        else if (e.RowIndex == CallIzmLcdTitle_RowIndex) {
          m_CallIzmPropertiesEditor_CurrentCallIzm.LcdTitle = (String)dtGrid[e.ColumnIndex, e.RowIndex].Value;
        }
        else if (e.RowIndex == CallIzmSmoothCoeff_RowIndex) {
          m_CallIzmPropertiesEditor_CurrentCallIzm.SmoothCoeff = (Double)dtGrid[e.ColumnIndex, e.RowIndex].Value;
        }
        else if (e.RowIndex == CallIzmVectorModuleMeasuringUnit_RowIndex) {
          DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dtGrid[e.ColumnIndex, e.RowIndex];
          List<CzgCallIzmVectorModuleUnitType> typesList = (List<CzgCallIzmVectorModuleUnitType>)cell.Tag;
          if (m_CallIzmPropertiesEditor_CurrentCallIzm is CZGAnalogCallIzm) {
            CZGAnalogCallIzm analogCallIzm = (CZGAnalogCallIzm)m_CallIzmPropertiesEditor_CurrentCallIzm;
            analogCallIzm.VectorModuleUnitType = typesList[cell.Items.IndexOf(cell.Value)];
          }
          else if (m_CallIzmPropertiesEditor_CurrentCallIzm is CzgProtectInputCallIzm) {
            CzgProtectInputCallIzm protectInputIzm = (CzgProtectInputCallIzm)m_CallIzmPropertiesEditor_CurrentCallIzm;
            protectInputIzm.ProtectInputModuleUnitType = typesList[cell.Items.IndexOf(cell.Value)];
          }
        }
        else if (e.RowIndex == SwitchCallIzmCurrentMeasuringUnit_RowIndex) {
          CzgSwitchResourceCallIzm swResIzm = (CzgSwitchResourceCallIzm)m_CallIzmPropertiesEditor_CurrentCallIzm;
          DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dtGrid[e.ColumnIndex, e.RowIndex];
          List<SwitchCallIzmCurrentMeasuringUnit> typesList = (List<SwitchCallIzmCurrentMeasuringUnit>)cell.Tag;
          swResIzm.CurrentMeasuringUnit = typesList[cell.Items.IndexOf(cell.Value)];
        }
      }
    }

    /// <summary>
    /// A node whose Tag is not a CZGCallIzm, such as a group node, yields null, which hides the
    /// grid.
    /// </summary>
    private void trVwSelectedCallIzms_AfterSelect(object sender, TreeViewEventArgs e) {
      CallIzmPropertiesEditor_CurrentCallIzm = e.Node != null ? e.Node.Tag as CZGCallIzm : null;
    }

    /// <summary>
    /// Shows the name trimmed, and a null name as an empty string. Setting FormattingApplied stops
    /// further formatting of the value. Only the display changes; the stored name is left as it is.
    /// </summary>
    void dtGrdCallIzmProperties_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
      if (e.ColumnIndex == 1) { // значения
        if (e.RowIndex == CallIzmName_RowIndex) {
          e.Value = (e.Value ?? String.Empty).ToString().Trim();
          e.FormattingApplied = true;
        }
      }
    }

    /// <summary>
    /// Validates only the smoothing row. Text that DataParser.TryParseDouble rejects cancels the
    /// edit, which keeps the cell in edit mode, and shows an error box.
    /// </summary>
    private void dtGrdCallIzmProperties_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
      if (e.ColumnIndex == 1) { // значения
        if (e.RowIndex == CallIzmSmoothCoeff_RowIndex) {
          String errMsg = String.Empty;
          Double d;
          if (!DataParser.TryParseDouble(e.FormattedValue.ToString(), out d)) {
            errMsg = Properties.Resources.ShKeyIzmZaForm_dtGrdCallIzmProperties_CellValidating_Неверно_введено_значение_коэффициента_сглаживания__Введите_вещественное_число_;
          }
          if (!String.IsNullOrEmpty(errMsg)) {
            e.Cancel = true;
            MessageBox.Show(errMsg, Properties.Resources.ShKeyIzmZaForm_dtGrdCallIzmProperties_CellValidating_Редактор_шкафных_измерений, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }
      }
    }

    #region Designer
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      // Disposes the designer components container, which owns imageList1.
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShKeyIzmZaForm));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.button1 = new System.Windows.Forms.Button();
      this.trVwAvailableCallIzms = new System.Windows.Forms.TreeView();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.panel1 = new System.Windows.Forms.Panel();
      this.trVwSelectedCallIzms = new System.Windows.Forms.TreeView();
      this.dtGrdCallIzmProperties = new System.Windows.Forms.DataGridView();
      this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.button2 = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOk = new System.Windows.Forms.Button();
      this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dtGrdCallIzmProperties)).BeginInit();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      resources.ApplyResources(this.splitContainer1, "splitContainer1");
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
      this.splitContainer1.Panel1.Controls.Add(this.button1);
      this.splitContainer1.Panel1.Controls.Add(this.trVwAvailableCallIzms);
      // 
      // splitContainer1.Panel2
      // 
      resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
      this.splitContainer1.Panel2.Controls.Add(this.panel1);
      this.splitContainer1.Panel2.Controls.Add(this.button2);
      // 
      // button1
      // 
      resources.ApplyResources(this.button1, "button1");
      this.button1.Name = "button1";
      this.button1.UseVisualStyleBackColor = true;
      // 
      // trVwAvailableCallIzms
      // 
      resources.ApplyResources(this.trVwAvailableCallIzms, "trVwAvailableCallIzms");
      this.trVwAvailableCallIzms.AllowDrop = true;
      this.trVwAvailableCallIzms.ImageList = this.imageList1;
      this.trVwAvailableCallIzms.Name = "trVwAvailableCallIzms";
      this.trVwAvailableCallIzms.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.trVwIzmZaList_ItemDrag);
      this.trVwAvailableCallIzms.DragDrop += new System.Windows.Forms.DragEventHandler(this.trVwShKeyIzmZaList_DragDrop);
      this.trVwAvailableCallIzms.DragOver += new System.Windows.Forms.DragEventHandler(this.trVwIzmZaList_DragOver);
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
      this.imageList1.Images.SetKeyName(0, "Empty.bmp");
      this.imageList1.Images.SetKeyName(1, "Protect.bmp");
      this.imageList1.Images.SetKeyName(2, "RO.bmp");
      this.imageList1.Images.SetKeyName(3, "ProtectOutFold.bmp");
      this.imageList1.Images.SetKeyName(4, "ProtectIzmFold.bmp");
      this.imageList1.Images.SetKeyName(5, "ProtectCFold.bmp");
      this.imageList1.Images.SetKeyName(6, "ProtectOut.bmp");
      this.imageList1.Images.SetKeyName(7, "ProtectIzm.bmp");
      this.imageList1.Images.SetKeyName(8, "ProtectC.bmp");
      this.imageList1.Images.SetKeyName(9, "Switch.bmp");
      this.imageList1.Images.SetKeyName(10, "phase.bmp");
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.Add(this.trVwSelectedCallIzms);
      this.panel1.Controls.Add(this.dtGrdCallIzmProperties);
      this.panel1.Name = "panel1";
      // 
      // trVwSelectedCallIzms
      // 
      resources.ApplyResources(this.trVwSelectedCallIzms, "trVwSelectedCallIzms");
      this.trVwSelectedCallIzms.AllowDrop = true;
      this.trVwSelectedCallIzms.HideSelection = false;
      this.trVwSelectedCallIzms.ImageList = this.imageList1;
      this.trVwSelectedCallIzms.Name = "trVwSelectedCallIzms";
      this.trVwSelectedCallIzms.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.trVwIzmZaList_ItemDrag);
      this.trVwSelectedCallIzms.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trVwSelectedCallIzms_AfterSelect);
      this.trVwSelectedCallIzms.DragDrop += new System.Windows.Forms.DragEventHandler(this.trVwShKeyIzmZaList_DragDrop);
      this.trVwSelectedCallIzms.DragOver += new System.Windows.Forms.DragEventHandler(this.trVwIzmZaList_DragOver);
      // 
      // dtGrdCallIzmProperties
      // 
      resources.ApplyResources(this.dtGrdCallIzmProperties, "dtGrdCallIzmProperties");
      this.dtGrdCallIzmProperties.AllowUserToAddRows = false;
      this.dtGrdCallIzmProperties.AllowUserToDeleteRows = false;
      this.dtGrdCallIzmProperties.AllowUserToResizeRows = false;
      this.dtGrdCallIzmProperties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dtGrdCallIzmProperties.ColumnHeadersVisible = false;
      this.dtGrdCallIzmProperties.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
      this.dtGrdCallIzmProperties.Name = "dtGrdCallIzmProperties";
      this.dtGrdCallIzmProperties.RowHeadersVisible = false;
      this.dtGrdCallIzmProperties.RowTemplate.Height = 18;
      this.dtGrdCallIzmProperties.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdCallIzmProperties_CellEndEdit);
      this.dtGrdCallIzmProperties.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dtGrdCallIzmProperties_CellFormatting);
      this.dtGrdCallIzmProperties.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdCallIzmProperties_CellValidating);
      // 
      // Column1
      // 
      this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
      this.Column1.DefaultCellStyle = dataGridViewCellStyle3;
      this.Column1.Frozen = true;
      resources.ApplyResources(this.Column1, "Column1");
      this.Column1.Name = "Column1";
      this.Column1.ReadOnly = true;
      // 
      // Column2
      // 
      this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.Column2, "Column2");
      this.Column2.Name = "Column2";
      // 
      // button2
      // 
      resources.ApplyResources(this.button2, "button2");
      this.button2.Name = "button2";
      this.button2.UseVisualStyleBackColor = true;
      // 
      // btnCancel
      // 
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // btnOk
      // 
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Name = "btnOk";
      this.btnOk.UseVisualStyleBackColor = true;
      // 
      // dataGridViewTextBoxColumn1
      // 
      this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
      this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle4;
      this.dataGridViewTextBoxColumn1.Frozen = true;
      resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      this.dataGridViewTextBoxColumn1.ReadOnly = true;
      // 
      // dataGridViewTextBoxColumn2
      // 
      this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      // 
      // ShKeyIzmZaForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.splitContainer1);
      this.Name = "ShKeyIzmZaForm";
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dtGrdCallIzmProperties)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.SplitContainer splitContainer1;
    /// <summary>
    /// Left-hand tree of izms not yet chosen; it is both a drag source and a drop target.
    /// </summary>
    private System.Windows.Forms.TreeView trVwAvailableCallIzms;
    /// <summary>
    /// Right-hand tree whose contents the saver writes to the config; its selection drives the
    /// property grid.
    /// </summary>
    private System.Windows.Forms.TreeView trVwSelectedCallIzms;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.Panel panel1;
    /// <summary>
    /// Five-row property grid, with captions in column 0 and values in column 1.
    /// </summary>
    private System.Windows.Forms.DataGridView dtGrdCallIzmProperties;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
    #endregion
    //-------------------------------------

    #region Реализация CzgCallIzmLayoutManager
    class CzgCallIzmLayoutManager {
      /// <summary>
      /// Searches one collection level linearly for a node whose Tag Equals the given tag. Boxed
      /// enums match only when both type and value agree, so CZGCallIzmType.Analog never matches a
      /// CZGProtectCallIzmType tag with the same number. A null tag matches a node with a null Tag.
      /// </summary>
      static protected TreeNode GetTreeNodeByTag(TreeNodeCollection nodes, Object tag) {
        foreach (TreeNode trN in nodes)
          if (trN.Tag != null && trN.Tag.Equals(tag) || (trN.Tag == null && tag == null))
            return trN;
        return null;
      }

      /// <summary>
      /// Dispatches by izm type to the specific lookup. Analog izms resolve to their vector node,
      /// not the Module or Phase child. Returns null for an unknown type or when no node exists.
      /// The switch-resource lookup creates the path down to the phase node as a side effect.
      /// </summary>
      public TreeNode GetCallIzmNode(TreeView trView, CZGCallIzm callIzm) {
        TreeNode trN = null;
        if (callIzm.CallIzmType == CZGCallIzmType.Analog) {
          trN = GetAnalogIzmNode(trView, ((CZGAnalogCallIzm)callIzm).Vector);
        }
        else if (callIzm.CallIzmType == CZGCallIzmType.Protect) {
          CZGProtectCallIzm pIzm = (CZGProtectCallIzm)callIzm;
          switch (pIzm.ProtectCallIzmType) {
            case CZGProtectCallIzmType.ProtectInput:
              trN = GetProtectInputIzmNode(trView, (CzgProtectInputCallIzm)pIzm);
              break;
            case CZGProtectCallIzmType.ProtectMeasuring:
              trN = GetProtectMeasuringIzmNode(trView, (CzgProtectMeasuringCallIzm)pIzm);
              break;
            case CZGProtectCallIzmType.ProtectOutput:
              trN = GetProtectOutputIzmNode(trView, (CzgProtectOutputCallIzm)pIzm);
              break;
          }
        }
        else if (callIzm.CallIzmType == CZGCallIzmType.SwitchResource) {
          trN = GetSwitchResourceCallIzmNode(trView, (CzgSwitchResourceCallIzm)callIzm);
        }
        return trN;
      }

      /// <summary>
      /// Looks the izm up first and adds it only on a miss. Because the analog lookup finds vector
      /// nodes, an existing vector node is returned as is and no Module or Phase child is added
      /// under it.
      /// </summary>
      public TreeNode GetOrAddCallIzmNode(TreeView trView, CZGCallIzm callIzm) {
        TreeNode trN = GetCallIzmNode(trView, callIzm);
        if (trN == null) {
          if (callIzm.CallIzmType == CZGCallIzmType.Analog) {
            trN = GetOrAddAnalogIzmNode(trView, (CZGAnalogCallIzm)callIzm);
          }
          else if (callIzm.CallIzmType == CZGCallIzmType.Protect) {
            CZGProtectCallIzm pIzm = (CZGProtectCallIzm)callIzm;
            switch (pIzm.ProtectCallIzmType) {
              case CZGProtectCallIzmType.ProtectInput:
                trN = GetOrAddProtectInputIzmNode(trView, (CzgProtectInputCallIzm)pIzm);
                break;
              case CZGProtectCallIzmType.ProtectMeasuring:
                trN = GetOrAddProtectMeasuringIzmNode(trView, (CzgProtectMeasuringCallIzm)pIzm);
                break;
              case CZGProtectCallIzmType.ProtectOutput:
                trN = GetOrAddProtectOutputIzmNode(trView, (CzgProtectOutputCallIzm)pIzm);
                break;
            }
          }
          else if (callIzm.CallIzmType == CZGCallIzmType.SwitchResource) {
            trN = GetOrAddSwitchResourceCallIzmNode(trView, (CzgSwitchResourceCallIzm)callIzm);
          }
        }
        return trN;
      }

      public TreeNode GetCallIzmTypeNode(TreeView trView, CZGCallIzmType callIzmType) {
        //перебираем только верхние элементы
        return GetTreeNodeByTag(trView.Nodes, callIzmType);
      }

      /// <summary>
      /// Creates the group at the root. Its title comes from GetCallIzmTypeTitle, which throws
      /// ArgumentException for any type other than Analog, Protect or SwitchResource.
      /// </summary>
      public TreeNode GetOrAddCallIzmTypeNode(TreeView trView, CZGCallIzmType callIzmType) {
        TreeNode trN = GetCallIzmTypeNode(trView, callIzmType);
        if (trN == null) {
          trN = new TreeNode();
          trN.Tag = callIzmType;
          trView.Nodes.Add(trN);
          trN.Text = GetCallIzmTypeTitle(callIzmType);
        }
        return trN;
      }

      public String GetCallIzmTypeTitle(CZGCallIzmType callIzmType) {
        switch (callIzmType) {
          case CZGCallIzmType.Analog: return Properties.Resources.CzgCallIzmLayoutManager_GetCallIzmTypeTitle_Аналоговые_измерения;
          case CZGCallIzmType.Protect: return Properties.Resources.CzgCallIzmLayoutManager_GetCallIzmTypeTitle_Защитные_измерения;
          case CZGCallIzmType.SwitchResource: return Properties.Resources.CzgCallIzmLayoutManager_GetCallIzmTypeTitle_Ресурс_переключателя;   
          default: throw new ArgumentException("Error CZGCallIzmType");
        }
      }
      //---------------------------------
      #region Analog IZM management
      public TreeNode GetAnalogIzmNode(TreeView trView, CZGVector vector) {
        TreeNode trN = GetCallIzmTypeNode(trView, CZGCallIzmType.Analog);
        if (trN != null)  return GetTreeNodeByTag(trN.Nodes, vector);
        return null;
      }

      /// <summary>
      /// Builds the label from the one-based index plus a colon, left-aligned in five characters,
      /// then a space and the name. For example, Index 0 named Ua gives "1:    Ua".
      /// </summary>
      public static String GetAnalogIzmTitle(CZGVector vector) {
        return String.Format(CultureInfo.CurrentCulture, "{0,-5} {1}",
          (vector.Index + 1).ToString(CultureInfo.CurrentCulture) + ":", vector.Name);//"{0,-5}" = выравнивание влево для 5 знакомест
      }

      /// <summary>
      /// Finds the Module or Phase child of the vector node by VectorMeasuringType; the cast
      /// requires every child of a vector node to carry a CZGAnalogCallIzm tag.
      /// </summary>
      public TreeNode GetAnalogIzmNode(TreeView trView, CZGAnalogCallIzm callIzm) {
        CZGVector vector = callIzm.Vector;
        TreeNode trN = GetAnalogIzmNode(trView, vector);
        if (trN != null) {
          return trN.Nodes.Cast<TreeNode>().FirstOrDefault(trN2 =>
            ((CZGAnalogCallIzm)trN2.Tag).VectorMeasuringType == callIzm.VectorMeasuringType);
        }
        return null;
      }

      /// <summary>
      /// Creates the Analog group when missing, then a vector node tagged with the vector itself.
      /// </summary>
      public TreeNode GetOrAddAnalogIzmNode(TreeView trView, CZGVector vector) {
        TreeNode trN = GetAnalogIzmNode(trView, vector);
        if (trN == null) {
          TreeNode trN2 = GetOrAddCallIzmTypeNode(trView, CZGCallIzmType.Analog);
          trN = new TreeNode();
          trN.Tag = vector;
          trN2.Nodes.Add(trN);
          trN.Text = GetAnalogIzmTitle(vector);
        }
        return trN;
      }

      /// <summary>
      /// Adds a child tagged with this izm under the vector node, creating the vector node and the
      /// group as needed. The caption is one of two resources, chosen by Module versus any other
      /// measuring type.
      /// </summary>
      public TreeNode GetOrAddAnalogIzmNode(TreeView trView, CZGAnalogCallIzm callIzm) {
        TreeNode trN = GetAnalogIzmNode(trView, callIzm);
        if (trN == null) {
          trN = new TreeNode();
          trN.Tag = callIzm;
          trN.Text = callIzm.VectorMeasuringType == CzgCallIzmVectorMeasuringType.Module ? 
            Properties.Resources.CzgCallIzmLayoutManager_GetOrAddAnalogIzmNode_Модуль_Угол : Properties.Resources.CzgCallIzmLayoutManager_GetOrAddAnalogIzmNode_Модуль_Частота;
          TreeNode trN2 = GetOrAddAnalogIzmNode(trView, callIzm.Vector);
          trN2.Nodes.Add(trN);
        }
        return trN;
      }
      #endregion 
      //-----------------------------------
      #region Protect IZM management
      public virtual TreeNode GetProtectNode(TreeView trView, CZGProtect protect) {
        TreeNode trN = GetCallIzmTypeNode(trView, CZGCallIzmType.Protect);
        return trN != null ? GetTreeNodeByTag(trN.Nodes, protect) : null;
      }

      public static String GetProtectTitle(CZGProtect protect) {
        return String.Format(CultureInfo.CurrentCulture, "{0,-5} {1}",
          (protect.Index + 1).ToString(CultureInfo.CurrentCulture) + ":", protect.Name);//"{0,-5}" = выравнивание влево для 5 знакомест
      }

      /// <summary>
      /// Uses the protect icon for RZA protects and the reacting-body icon for all others; the
      /// selected icon mirrors it.
      /// </summary>
      public virtual TreeNode GetOrAddProtectNode(TreeView trView, CZGProtect protect) {
        TreeNode trN = GetProtectNode(trView, protect);
        if (trN == null) {
          trN = new TreeNode();
          trN.Tag = protect;
          trN.Text = GetProtectTitle(protect);
          TreeNode trN2 = GetOrAddCallIzmTypeNode(trView, CZGCallIzmType.Protect);
          trN2.Nodes.Add(trN);
          trN.ImageIndex = protect.ProtectType == CZGProtectType.RZA ? ImgIndx_Protect : ImgIndx_RO;
          trN.SelectedImageIndex = trN.ImageIndex;
        }
        return trN;
      }

      /// <summary>
      /// Titles for the three list kinds; any other value throws ArgumentException.
      /// </summary>
      public String GetProtectCallIzmTypeTitle(CZGProtectCallIzmType protectCallIzmType) {
        switch (protectCallIzmType) {
          case CZGProtectCallIzmType.ProtectOutput:
            return Properties.Resources.CzgCallIzmLayoutManager_GetProtectCallIzmTypeTitle_Выходы;
          case CZGProtectCallIzmType.ProtectMeasuring:
            return Properties.Resources.CzgCallIzmLayoutManager_GetProtectCallIzmTypeTitle_Внутренние_измерения;
          case CZGProtectCallIzmType.ProtectInput:
            return Properties.Resources.CzgCallIzmLayoutManager_GetProtectCallIzmTypeTitle_Входы;
          default: throw new ArgumentException("Error CZGProtectCallIzmType");
        }
      }

      #region Protect Input IZM
      /// <summary>
      /// List nodes under a protect are tagged with the CZGProtectCallIzmType they hold, and are
      /// found by that tag.
      /// </summary>
      public TreeNode GetProtectInputIzmListNode(TreeView trView, CZGProtect protect) {
        TreeNode trN = GetProtectNode(trView, protect);
        if (trN != null) return GetTreeNodeByTag(trN.Nodes, CZGProtectCallIzmType.ProtectInput);
        return null;
      }

      public TreeNode GetOrAddProtectInputIzmListNode(TreeView trView, CZGProtect protect) {
        TreeNode trN = GetProtectInputIzmListNode(trView, protect);
        if (trN == null) {
          TreeNode trN2 = GetOrAddProtectNode(trView, protect);
          trN = new TreeNode();
          trN.Tag = CZGProtectCallIzmType.ProtectInput;
          trN2.Nodes.Add(trN);
          trN.Text = GetProtectCallIzmTypeTitle(CZGProtectCallIzmType.ProtectInput);
          trN.ImageIndex = ImgIndx_InputList;
          trN.SelectedImageIndex = ImgIndx_InputList;
        }
        return trN;
      }

      /// <summary>
      /// Phase letters indexed by ProtectInputPhaseIndex, which must be 0 to 2; index 0 gives A.
      /// </summary>
      readonly String[] m_StrPhaseTitle = new String[] { "A", "B", "C" };
      /// <summary>
      /// Fills a resource pattern with the one-based IzmIndex plus a colon, the binding name, the
      /// phase letter and a measuring caption. It needs a non-null Binding, and
      /// GetAllProtectInputCallIzm only generates izms for bound inputs.
      /// </summary>
      public String GetProtectInputCallIzmTitle(CzgProtectInputCallIzm inputCallIzm) {
        return String.Format(CultureInfo.CurrentCulture, Properties.Resources.CzgCallIzmLayoutManager_GetProtectInputCallIzmTitle__0__5___1___Фаза__2____3__,
          (inputCallIzm.IzmIndex + 1).ToString(CultureInfo.CurrentCulture) + ":",
          inputCallIzm.ProtectInput.Binding.Name,
          m_StrPhaseTitle[inputCallIzm.ProtectInputPhaseIndex],
          inputCallIzm.MeasuringType == CzgCallIzmVectorMeasuringType.Module ? Properties.Resources.CzgCallIzmLayoutManager_GetProtectInputCallIzmTitle_Модуль__угол : Properties.Resources.CzgCallIzmLayoutManager_GetProtectInputCallIzmTitle_Модуль__частота);
      }

      /// <summary>
      /// An input izm is identified by input, phase index and measuring type rather than by object
      /// identity, so a freshly built izm for the same triple finds the existing node.
      /// </summary>
      public TreeNode GetProtectInputIzmNode(TreeView trView, CzgProtectInputCallIzm callIzm) {
        TreeNode trN = GetProtectInputIzmListNode(trView, callIzm.Protect);
        if (trN != null) return 
            trN.Nodes.Cast<TreeNode>().FirstOrDefault(trN2 => {
              CzgProtectInputCallIzm izm = (CzgProtectInputCallIzm)trN2.Tag;
              return izm.ProtectInput == callIzm.ProtectInput &&
                izm.ProtectInputPhaseIndex == callIzm.ProtectInputPhaseIndex &&
                izm.MeasuringType == callIzm.MeasuringType;
            });
        return null;
      }

      public TreeNode GetOrAddProtectInputIzmNode(TreeView trView, CzgProtectInputCallIzm callIzm) {
        TreeNode trN = GetProtectInputIzmNode(trView, callIzm);
        if (trN == null) {
          TreeNode trN2 = GetOrAddProtectInputIzmListNode(trView, callIzm.Protect);
          trN = new TreeNode();
          trN.Tag = callIzm;
          trN2.Nodes.Add(trN);
          trN.Text = GetProtectInputCallIzmTitle(callIzm);
          trN.ImageIndex = ImgIndx_Input;
          trN.SelectedImageIndex = ImgIndx_Input;
        }
        return trN;
      }
      #endregion
      //
      #region Protect Measuring IZM
      public TreeNode GetProtectMeasuringIzmListNode(TreeView trView, CZGProtect protect) {
        TreeNode trN = GetProtectNode(trView, protect);
        if (trN != null) return GetTreeNodeByTag(trN.Nodes, CZGProtectCallIzmType.ProtectMeasuring);
        return null;
      }

      public TreeNode GetOrAddProtectMeasuringIzmListNode(TreeView trView, CZGProtect protect) {
        TreeNode trN = GetProtectMeasuringIzmListNode(trView, protect);
        if (trN == null) {
          TreeNode trN2 = GetOrAddProtectNode(trView, protect);
          trN = new TreeNode();
          trN.Tag = CZGProtectCallIzmType.ProtectMeasuring;
          trN2.Nodes.Add(trN);
          trN.Text = GetProtectCallIzmTypeTitle(CZGProtectCallIzmType.ProtectMeasuring);
          trN.ImageIndex = ImgIndx_MeasuringList;
          trN.SelectedImageIndex = ImgIndx_MeasuringList;
        }
        return trN;
      }

      public String GetProtectMeasuringCallIzmTitle(CZGProtectMeasuring meas) {
        return String.Format(CultureInfo.CurrentCulture, "{0,-5} {1}",
          (meas.Index + 1).ToString(CultureInfo.CurrentCulture) + ":", meas.Name);//"{0,-5}" = выравнивание влево для 5 знакомест
      }

      /// <summary>
      /// Delegates to the measuring overload, so two izm objects for the same measuring share one
      /// node.
      /// </summary>
      public TreeNode GetProtectMeasuringIzmNode(TreeView trView, CzgProtectMeasuringCallIzm callIzm) {
        return GetProtectMeasuringIzmNode(trView, callIzm.ProtectMeasuring);
      }

      /// <summary>
      /// The measuring's Owner.Owner is its protect. Children are matched by the measuring read
      /// from each child's izm tag.
      /// </summary>
      public TreeNode GetProtectMeasuringIzmNode(TreeView trView, CZGProtectMeasuring meas) {
        TreeNode trN = GetProtectMeasuringIzmListNode(trView, meas.Owner.Owner);
        //перебираем только верхние элементы
        if (trN != null) return 
            trN.Nodes.Cast<TreeNode>().FirstOrDefault(trN2 => 
              ((CzgProtectMeasuringCallIzm)trN2.Tag).ProtectMeasuring == meas);
        return null;
      }

      /// <summary>
      /// Adds the node under the protect given by callIzm.Protect; the node's tag is the passed izm
      /// itself.
      /// </summary>
      public TreeNode GetOrAddProtectMeasuringIzmNode(TreeView trView, CzgProtectMeasuringCallIzm callIzm) {
        TreeNode trN = GetProtectMeasuringIzmNode(trView, callIzm);
        if (trN == null) {
          TreeNode trN2 = GetOrAddProtectMeasuringIzmListNode(trView, callIzm.Protect);
          trN = new TreeNode();
          trN.Tag = callIzm;
          trN2.Nodes.Add(trN);
          trN.Text = GetProtectMeasuringCallIzmTitle(callIzm.ProtectMeasuring);
          trN.ImageIndex = ImgIndx_Measuring;
          trN.SelectedImageIndex = ImgIndx_Measuring;
        }
        return trN;
      }

      /// <summary>
      /// Wraps the raw measuring in a new CzgProtectMeasuringCallIzm, built with null as its list
      /// argument. This is the path the DOS loader uses.
      /// </summary>
      public TreeNode GetOrAddProtectMeasuringIzmNode(TreeView trView, CZGProtectMeasuring meas) {
        TreeNode trN = GetProtectMeasuringIzmNode(trView, meas);
        if (trN == null) {
          TreeNode trN2 = GetOrAddProtectMeasuringIzmListNode(trView, meas.Owner.Owner);
          trN = new TreeNode();
          trN.Tag = new CzgProtectMeasuringCallIzm(null, meas);
          trN2.Nodes.Add(trN);
          trN.Text = GetProtectMeasuringCallIzmTitle(meas);
          trN.ImageIndex = ImgIndx_Measuring;
          trN.SelectedImageIndex = ImgIndx_Measuring;
        }
        return trN;
      }
      #endregion
      //
      #region Protect Output IZM
      public TreeNode GetProtectOutputIzmListNode(TreeView trView, CZGProtect protect) {
        TreeNode trN = GetProtectNode(trView, protect);
        if (trN != null) return GetTreeNodeByTag(trN.Nodes, CZGProtectCallIzmType.ProtectOutput);
        return null;
      }

      public TreeNode GetOrAddProtectOutputIzmListNode(TreeView trView, CZGProtect protect) {
        TreeNode trN = GetProtectOutputIzmListNode(trView, protect);
        if (trN == null) {
          TreeNode trN2 = GetOrAddProtectNode(trView, protect);
          trN = new TreeNode();
          trN.Tag = CZGProtectCallIzmType.ProtectOutput;
          trN2.Nodes.Add(trN);
          trN.Text = GetProtectCallIzmTypeTitle(CZGProtectCallIzmType.ProtectOutput);
          trN.ImageIndex = ImgIndx_OutputList;
          trN.SelectedImageIndex = ImgIndx_OutputList;
        }
        return trN;
      }

      public String GetProtectOutputCallIzmTitle(CZGProtectOutput output) {
        return String.Format(CultureInfo.CurrentCulture, "{0,-5} {1}",
          (output.Index + 1).ToString(CultureInfo.CurrentCulture) + ":", output.Name);//"{0,-5}" = выравнивание влево для 5 знакомест
      }

      /// <summary>
      /// A pluses izm matches the protect's pluses node; any other izm matches by ProtectOutput, so
      /// two izms for the same output share a node.
      /// </summary>
      public TreeNode GetProtectOutputIzmNode(TreeView trView, CzgProtectOutputCallIzm callIzm) {
        TreeNode trN = GetProtectOutputIzmListNode(trView, callIzm.Protect);
        //перебираем только верхние элементы
        if (trN != null) return trN.Nodes.Cast<TreeNode>().FirstOrDefault(trN2 => {
          var isig = (CzgProtectOutputCallIzm)trN2.Tag;
          return callIzm.Pluses ? isig.Pluses : isig.ProtectOutput == callIzm.ProtectOutput;
        });
        return null;
      }

      /// <summary>
      /// Pluses nodes are captioned +++, and other outputs use the indexed output title.
      /// </summary>
      public TreeNode GetOrAddProtectOutputIzmNode(TreeView trView, CzgProtectOutputCallIzm callIzm) {
        TreeNode tn = GetProtectOutputIzmNode(trView, callIzm);
        if (tn == null) {
          var parent = GetOrAddProtectOutputIzmListNode(trView, callIzm.Protect);
          tn = new TreeNode();
          tn.Tag = callIzm;
          parent.Nodes.Add(tn);
          tn.Text = callIzm.Pluses ? "+++" : GetProtectOutputCallIzmTitle(callIzm.ProtectOutput);
          tn.ImageIndex = ImgIndx_Output;
          tn.SelectedImageIndex = ImgIndx_Output;
        }
        return tn;
      }
      #endregion
      #endregion
      #region Switch IZM management
      //Получение/создание узла списка переключателей
      public TreeNode GetOrAddSwitchNode(TreeView trVwIzmZaList, CZGSwitch czgSwitch) {
        // Switch nodes sit under the SwitchResource group and are titled with the switch name.
        TreeNode trN = GetSwitchNode(trVwIzmZaList, czgSwitch);
        if (trN == null) {
          trN = new TreeNode();
          trN.Tag = czgSwitch;
          trN.Text = czgSwitch.Name;
          trN.ImageIndex = trN.SelectedImageIndex = ImgIndx_Switch;
          TreeNode trN2 = GetOrAddCallIzmTypeNode(trVwIzmZaList, CZGCallIzmType.SwitchResource);
          trN2.Nodes.Add(trN);
        }
        return trN;
      }

      public TreeNode GetSwitchNode(TreeView trVwIzmZaList, CZGSwitch czgSwitch) {
        TreeNode trN = GetCallIzmTypeNode(trVwIzmZaList, CZGCallIzmType.SwitchResource);
        if (trN != null) {
          return GetTreeNodeByTag(trN.Nodes, czgSwitch);
        }
        return null;
      }

      //В дереве выбора измерений узел отдельной фазы со всеми таблицами подключений и переключений
      public TreeNode GetOrAddSwitchPhaseNode(TreeView trVwIzmZaList, CZGSwitchPhase switchPhase) {
        // Creates the switch node, and through it the group, when missing.
        TreeNode trN = GetSwitchPhaseNode(trVwIzmZaList, switchPhase);
        if (trN == null) {
          trN = new TreeNode();
          trN.Text = switchPhase.Name;
          trN.Tag = switchPhase;
          trN.ImageIndex = trN.SelectedImageIndex = ImgIndx_SwitchPhase;
          TreeNode trN2 = GetOrAddSwitchNode(trVwIzmZaList, switchPhase.OwningSwitch);
          trN2.Nodes.Add(trN);
        }
        return trN;
      }

      public TreeNode GetSwitchPhaseNode(TreeView trVwIzmZaList, CZGSwitchPhase switchPhase) {
        TreeNode trN = GetSwitchNode(trVwIzmZaList, switchPhase.OwningSwitch);
        if (trN != null) {
          return GetTreeNodeByTag(trN.Nodes, switchPhase);
        }
        return null;
      }

      /// <summary>
      /// Table nodes are tagged with SwitchCallIzmType OffTable or OnTable. The sorter compares
      /// that tag by value, and the v05 saver uses it to recognise table nodes.
      /// </summary>
      public TreeNode GetOrAddSwitchPhaseTableNode(TreeView trVwIzmZaList, CZGSwitchPhase switchPhase, SwitchTableInfoType switchTableType) {
        TreeNode trN = GetSwtichPhaseTableNode(trVwIzmZaList, switchPhase, switchTableType);
        if (trN == null) {
          trN = new TreeNode();
          if (switchTableType == SwitchTableInfoType.Off) {
            trN.Text = Properties.Resources.CzgCallIzmLayoutManager_GetOrAddSwitchPhaseTableNode_Таблица_отключений;
            trN.Tag = SwitchCallIzmType.OffTable;
          }
          else if (switchTableType == SwitchTableInfoType.On) {
            trN.Text = Properties.Resources.CzgCallIzmLayoutManager_GetOrAddSwitchPhaseTableNode_Таблица_включений;
            trN.Tag = SwitchCallIzmType.OnTable;
          }
          TreeNode trN2 = GetOrAddSwitchPhaseNode(trVwIzmZaList, switchPhase);
          trN2.Nodes.Add(trN);
        }
        return trN;
      }

      /// <summary>
      /// Maps the table type to the same SwitchCallIzmType tag used when the node is created;
      /// returns null when the phase has no such table node.
      /// </summary>
      public TreeNode GetSwtichPhaseTableNode(TreeView trVwIzmZaList, CZGSwitchPhase switchPhase, SwitchTableInfoType switchTableType) {
        TreeNode trN = GetSwitchPhaseNode(trVwIzmZaList, switchPhase);
        if (trN != null) {
          return GetTreeNodeByTag(trN.Nodes, switchTableType == SwitchTableInfoType.Off ?
            SwitchCallIzmType.OffTable : SwitchCallIzmType.OnTable);
        }
        return null;
      }

      /// <summary>
      /// Placement follows SwitchCallIzmType. A Switches resource goes directly under the phase
      /// node; an Off or On resource goes under its table node, with the total caption for
      /// PointIndex -1 or a point caption using PointIndex + 1, so point 0 shows 1. Any other type
      /// returns null without adding a node.
      /// </summary>
      public TreeNode GetOrAddSwitchResourceCallIzmNode(TreeView trVwIzmZaList, CzgSwitchResourceCallIzm swtichResourceCallIzm) {
        TreeNode trN = GetSwitchResourceCallIzmNode(trVwIzmZaList, swtichResourceCallIzm);
        if (trN == null) {
          TreeNode trN2 = GetOrAddSwitchPhaseNode(trVwIzmZaList, swtichResourceCallIzm.SwitchPhase);
          if (swtichResourceCallIzm.SwitchCallIzmType == SwitchCallIzmType.Switches) {
            trN = new TreeNode();
            trN.Tag = swtichResourceCallIzm;
            trN.Text = Properties.Resources.CzgCallIzmLayoutManager_GetOrAddSwitchResourceCallIzmNode_Ресурс_переключателя_в__;
            trN2.Nodes.Add(trN);
          }
          else if (swtichResourceCallIzm.SwitchCallIzmType == SwitchCallIzmType.OffTable ||
                    swtichResourceCallIzm.SwitchCallIzmType == SwitchCallIzmType.OnTable) {
            trN = new TreeNode();
            trN.Tag = swtichResourceCallIzm;
            trN.Text = swtichResourceCallIzm.PointIndex == -1 ? Properties.Resources.CzgCallIzmLayoutManager_GetOrAddSwitchResourceCallIzmNode_Общее_количество_переключений : String.Format(CultureInfo.CurrentCulture, Properties.Resources.CzgCallIzmLayoutManager_GetOrAddSwitchResourceCallIzmNode_Точка__0_, 
              swtichResourceCallIzm.PointIndex + 1 );
            SwitchTableInfoType switchTableType = swtichResourceCallIzm.SwitchCallIzmType == SwitchCallIzmType.OffTable ? 
              SwitchTableInfoType.Off : 
              SwitchTableInfoType.On;
            TreeNode trN3 = GetOrAddSwitchPhaseTableNode(trVwIzmZaList, swtichResourceCallIzm.SwitchPhase, switchTableType);
            trN3.Nodes.Add(trN);
          }
        }
        return trN;
      }

      /// <summary>
      /// Unlike the other lookups, this one calls GetOrAddSwitchPhaseNode, so it creates the group,
      /// switch and phase nodes even when no resource is found. A Switches resource matches the
      /// first phase child tagged as a resource, since table nodes carry enum tags; a table
      /// resource matches by PointIndex within its table.
      /// </summary>
      public TreeNode GetSwitchResourceCallIzmNode(TreeView trVwIzmZaList, CzgSwitchResourceCallIzm swtichResourceCallIzm) {
        TreeNode trN = GetOrAddSwitchPhaseNode(trVwIzmZaList, swtichResourceCallIzm.SwitchPhase);
        if (swtichResourceCallIzm.SwitchCallIzmType == SwitchCallIzmType.Switches) {
          return trN.Nodes.Cast<TreeNode>().Where(trN2 => trN2.Tag is CzgSwitchResourceCallIzm).FirstOrDefault();
        }
        else if (swtichResourceCallIzm.SwitchCallIzmType == SwitchCallIzmType.OffTable ||
                  swtichResourceCallIzm.SwitchCallIzmType == SwitchCallIzmType.OnTable) {
          SwitchTableInfoType switchTableType = swtichResourceCallIzm.SwitchCallIzmType == SwitchCallIzmType.OffTable ?
            SwitchTableInfoType.Off : /*Включения*/ SwitchTableInfoType.On;
          TreeNode trN3 = GetSwtichPhaseTableNode(trVwIzmZaList, swtichResourceCallIzm.SwitchPhase, switchTableType);
          if (trN3 != null) {
            return trN3.Nodes.Cast<TreeNode>().FirstOrDefault(trN4 =>
              ((CzgSwitchResourceCallIzm)trN4.Tag).PointIndex == swtichResourceCallIzm.PointIndex);
          }
        }
        return null;
      }
      #endregion
    }


    /// <summary>
    /// DOS layout: protect nodes sit at the tree root instead of under the Protect group, so
    /// protect, list and measuring are at levels 0, 1 and 2. These are the levels the DOS sorter
    /// and TransferIzmNode_ShKeyIzmZa test.
    /// </summary>
    class CzgCallIzmLayoutManager_v01_Dos : CzgCallIzmLayoutManager {
      public override TreeNode GetProtectNode(TreeView trView, CZGProtect protect) {
        // Searches only the root nodes, using the base class's static helper.
        return CzgCallIzmLayoutManager.GetTreeNodeByTag(trView.Nodes, protect);
      }

      public override TreeNode GetOrAddProtectNode(TreeView trView, CZGProtect protect) {
        TreeNode trN = GetProtectNode(trView, protect);
        if (trN == null) {
          trN = new TreeNode();
          trN.Tag = protect;
          trN.Text = GetProtectTitle(protect);
          trView.Nodes.Add(trN);
          trN.ImageIndex = protect.ProtectType == CZGProtectType.RZA ? ImgIndx_Protect : ImgIndx_RO;
          trN.SelectedImageIndex = trN.ImageIndex;
        }
        return trN;
      }
    }
    #endregion  
  }
}
