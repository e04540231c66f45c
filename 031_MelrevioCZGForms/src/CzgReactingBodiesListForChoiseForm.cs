/*
 * Shows a modal dialog with a tree of reacting bodies grouped by type, lets the user pick one, and
 * reports the pick as a type plus an SRAB bit. Execute stores the configuration and the current
 * pick. ReloadList then builds the groups and their bodies and drops bodies whose bits are already
 * used by ROLogic protections. SelectCurrentRoNode highlights the current pick before ShowDialog.
 * While the dialog is open, the tree handlers overwrite SelectedRoType and SelectedRoSrabBit as
 * the user highlights or double-clicks a body node, and they enable OK only while a body node is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGForms
{
   /// <summary>
   /// Create the form, call Execute, and read SelectedRoType and SelectedRoSrabBit only when
   /// Execute returned true, because highlighting a body updates them even if the dialog is then
   /// cancelled.
   /// </summary>
   public class CzgReactingBodiesListForChoiseForm : Form
   {
       #region Вспомогательные поля

       //Префиксы имен по типу РО в системе
       private static readonly String[] arrRoTypeNamePrefix = new[] { "RO", "FRO", "TRO", "PROF", "TROF" };
       //Заголовки для типов РО при их отображении в виде дерева
       private static readonly String[] arrROTypeTitle = new[] { Melrevio.CZGForms.Properties.Resources.CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Простые__RO_, Melrevio.CZGForms.Properties.Resources.CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Фильтровые__FRO_, Melrevio.CZGForms.Properties.Resources.CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Трёхфазные__TRO_, Melrevio.CZGForms.Properties.Resources.CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Простые_частотно_независимые__RO_f__, Melrevio.CZGForms.Properties.Resources.CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Трёхфазные_частотно_независимые__TRO_f__ };
       //Начальные позиции для типов РО
       private static readonly int[] arrROTypeStartBit = new int[] { 0, 16, 32, 15, 47 };

       //Индексы для образов в ImageList
       private const int Directory_ImageIndex = 0;
       private const int Block_ImageIndex = 1;
       private const int Protect_ImageIndex = 2;
       /// <summary>
       /// Indices 0 to 3 follow the order of the images keyed in imageList1 by InitializeComponent;
       /// group nodes use the first and body nodes the last.
       /// </summary>
       private const int RO_ImageIndex = 3;
       #endregion

       #region Поля-члены

       //Конфигурация СЗГ
       private CZGConfig m_CzgConfig;
       //Выбранный тип РО
       private CZGReactingBodyType m_SelectedRoType;
       //Выбранный бит РО СРАБ
       private int m_SelectedRoSrabBit;

       //Флаг выбранности РО
       private Boolean m_RoSelected;
       #endregion

       #region Свойства

       public CZGConfig CzgConfig
       {
           get { return m_CzgConfig; }
           private set { m_CzgConfig = value; }
       }

       public CZGReactingBodyType SelectedRoType
       {
           get { return m_SelectedRoType; }
           private set { m_SelectedRoType = value; }
       }

       /// <summary>
       /// Holds the bit given to Execute until the user highlights or double-clicks another body
       /// node.
       /// </summary>
       public Int32 SelectedRoSrabBit
       {
           get { return m_SelectedRoSrabBit; }
           private set { m_SelectedRoSrabBit = value; }
       }
       #endregion

       #region Конструктор

       public CzgReactingBodiesListForChoiseForm()
       {
           InitializeComponent();
       }
       #endregion

       #region Приватные методы

       //Получение ноды по тэгу
       private TreeNode GetNodeByTag(TreeNodeCollection trNCollection, Object tag)
       {
           // Depth-first search that compares Tag by reference, so the tag passed in must be the
           // very object placed on the node; a separately boxed enum value never matches the boxed
           // group tags set in ReloadList.
           foreach (TreeNode tN in trNCollection)
           {
               if (tN.Tag == tag) return tN;
               if (tN.Nodes.Count > 0)
               {
                   TreeNode findNode = GetNodeByTag(tN.Nodes, tag);
                   if (findNode != null) return findNode;
               }
           }
           return null;
       }

       //Получение ноды ROal библиотеки по тэгу
       private TreeNode GetLibraryNodeByTag(Object tag)
       {
           return GetNodeByTag(treeView1.Nodes, tag);
       }

       //Удаление РО из списка по особенному биту
       private void RemoveROFromLibraryBySrabBit(Int32 srabBit)
       {
           // Matches are collected first and removed afterwards, so the node collections are not
           // changed while the loops enumerate them.
           List<TreeNode> listNodes = new List<TreeNode>();

           foreach (TreeNode tN in treeView1.Nodes)
           {
               foreach (TreeNode tNodeRO in tN.Nodes)
               {
                   // Only second-level nodes are checked, and matching is by bit alone, so every
                   // body with that bit is removed whatever its group.
                   if ((tNodeRO.Tag as CZGReactingBody)?.SRAB_ZA_Bit == srabBit)
                       listNodes.Add(tNodeRO);
               }
           }

           foreach (TreeNode tNode in listNodes)
               tNode.Remove();
       }

       //Перезагрузка списка
       private void ReloadList()
       {
           treeView1.Nodes.Clear();
           // With no configuration the tree is left empty.
           if (CzgConfig == null) return;

           //Определяем количество РО
           Int32 countTypeROInList = CzgConfig.Versions[CZGVersionType.CZG] >= "4.0.2.0" ? 3 : 5;

           //Добавили
           for (Int32 i = 0; i < countTypeROInList; i++)
           {
               TreeNode tTN = treeView1.Nodes.Add(arrROTypeTitle[i]);

               CZGReactingBodyType currentRoType = (CZGReactingBodyType)(i + 1);

               tTN.Tag = (CZGReactingBodyType)(i + 1);
               tTN.ImageIndex = Directory_ImageIndex;
               tTN.SelectedImageIndex = Directory_ImageIndex;

               //Создаем дочерние ноды
               Int32 countRoInType = 16;
               Int32 shift = 1;

               // Groups hold 16 bodies on rising bits unless the type is Profiltering1 or
               // Profiltering3, which hold 6 or 4 bodies on falling bits.
               switch (currentRoType)
               {
                   case CZGReactingBodyType.Profiltering1:
                       countRoInType = 6;
                       shift = -1;
                       break;
                   case CZGReactingBodyType.Profiltering3:
                       countRoInType = 4;
                       shift = -1;
                       break;
               }

               for (Int32 j = 0; j < countRoInType; j++)
               {
                   // Example: start 32 with shift 1 and 16 bodies gives bits 32 to 47; start 15
                   // with shift -1 and six bodies gives 15 down to 10.
                   Int32 currbit = arrROTypeStartBit[i] + j*shift;

                   // Names are the prefix plus the 1-based position, e.g. "TRO3" for j = 2 in the
                   // third group.
                   String roName = arrRoTypeNamePrefix[i] + (j + 1);
                   TreeNode tNTemp = new TreeNode(roName);
                   // The body is built with null as first argument just to carry name, type and
                   // bit; selection and removal later read ROType and SRAB_ZA_Bit from this tag.
                   tNTemp.Tag = new CZGReactingBody(null, roName, currentRoType, currbit);
                   tNTemp.ImageIndex = RO_ImageIndex;
                   tNTemp.SelectedImageIndex = RO_ImageIndex;

                   tTN.Nodes.Add(tNTemp);
               }
           }

           //Удаляем РО в списке тех, которые уже введены
           foreach (CZGProtect protect in CzgConfig.ProtectList)
           {
               // Bodies whose bits are taken by ROLogic protections are removed, so one bit cannot
               // be picked twice.
               if (protect.ProtectType != CZGProtectType.ROLogic)
                   continue;

               CZGReactingBody pRO = protect as CZGReactingBody;

               // The current pick's own bit is kept so the user can choose it again.
               if (pRO.SRAB_ZA_Bit == SelectedRoSrabBit)
                   continue;

               RemoveROFromLibraryBySrabBit(pRO.SRAB_ZA_Bit);
           }
       }

       //Выделение текущего РО Node
       private void SelectCurrentRoNode()
       {
           foreach (TreeNode item in treeView1.Nodes)
           {
               foreach (TreeNode itemRo in item.Nodes)
               {
                   // Every second-level node gets a CZGReactingBody tag in ReloadList, so this
                   // cast holds for the tree as built there.
                   CZGReactingBody ro = (CZGReactingBody)itemRo.Tag;

                   if (ro.ROType == SelectedRoType && ro.SRAB_ZA_Bit == SelectedRoSrabBit)
                   {
                       treeView1.SelectedNode = itemRo;
                       // Setting TopNode scrolls the match into view; break ends only the inner
                       // loop, so the remaining groups are still scanned.
                       treeView1.TopNode = itemRo;
                       break;
                   }
               }
           }
       }

       #endregion

       #region Общие методы

       public Boolean Execute(CZGConfig czgConfig, CZGReactingBodyType currentRoType, Int32 currentSrabBit)
       {
           if (czgConfig == null)
               throw new ArgumentNullException("czgConfig", "Parameter czgConfig is null.");

           CzgConfig = czgConfig;
           SelectedRoType = currentRoType;
           SelectedRoSrabBit = currentSrabBit;
           m_RoSelected = true;

           // The tree must be built and expanded before a body node can be selected and scrolled
           // to.
           ReloadList();
           treeView1.ExpandAll();

           SelectCurrentRoNode();

           // OK comes from btnOk, which carries DialogResult.OK and is the AcceptButton, or from a
           // double-click on a body node.
           if (ShowDialog() == DialogResult.OK)
               return true;
           return false;
       }
       #endregion

       #region Обработка сообщений компонентов формы

      private void treeView1_MouseDoubleClick(Object sender, MouseEventArgs e)
       {
           TreeNode tN = treeView1.GetNodeAt(e.Location);
           // Level 1 nodes are bodies; double-clicking a group header or empty space does nothing.
           if (tN != null && tN.Level == 1)
           {
               CZGReactingBody pRO = (CZGReactingBody)tN.Tag;

               SelectedRoType = pRO.ROType;
               SelectedRoSrabBit = pRO.SRAB_ZA_Bit;
               DialogResult = DialogResult.OK;
               Close();
           }
       }

      private void treeView1_AfterSelect(Object sender, TreeViewEventArgs e)
       {
           // Selecting a group header clears the flag and disables OK, so OK cannot confirm a
           // group.
           if (e.Node != null && e.Node.Level == 1)
           {
               CZGReactingBody pRO = (CZGReactingBody)e.Node.Tag;

               SelectedRoType = pRO.ROType;
               SelectedRoSrabBit = pRO.SRAB_ZA_Bit;

               m_RoSelected = true;
           }
           else
           {
               m_RoSelected = false;
           }

           btnOk.Enabled = m_RoSelected;
       }
       #endregion

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose( bool disposing )
        {
            // components owns imageList1, so disposing it also releases the images.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Код, автоматически созданный конструктором форм
        /// <summary>
        /// Требуемый метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CzgReactingBodiesListForChoiseForm));
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Name = "treeView1";
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "LogicElementSet.bmp");
            this.imageList1.Images.SetKeyName(1, "Empty.bmp");
            this.imageList1.Images.SetKeyName(2, "Protect.bmp");
            this.imageList1.Images.SetKeyName(3, "RO.bmp");
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // CzgReactingBodiesListForChoiseForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.treeView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "CzgReactingBodiesListForChoiseForm";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TreeView treeView1;
       private System.Windows.Forms.Button btnOk;
       private System.Windows.Forms.Button btnCancel;
       private System.Windows.Forms.ImageList imageList1;
       /// <summary>
       /// Container created in InitializeComponent and disposed in Dispose.
       /// </summary>
       private System.ComponentModel.IContainer components = null;
    }
}
