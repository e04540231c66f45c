using IEC61850;
using MementoMaster.Classes;
using IEC61850TreeModel;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Iec61850;
using static IEC61850.CidEnums;

namespace Melrevio.CZGForms.Views
{
    public class SignalSelectingDialog : Form
    {
        private const int IndexSlowLogicImage = 18;
        private List<ObjectTypesEnum> _enabledTypes;

        public List<ObjectTypesEnum> EnabledTypes
        {
            get { return _enabledTypes; }
            set
            {
                _enabledTypes = value;
                BuildTree();
            }
        }

        private TreeNode currentNode;

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TreeView tvSignals;
        private System.Windows.Forms.ImageList imageList1;

        private readonly ToolTip _toolTip1 = new ToolTip();

        public DevContainer devContainer = null;

        public Attribute61850 Attribute61850 = null;

        public SignalViewModel SignalVm = null;

        private System.ComponentModel.IContainer components = null;

        public SignalSelectingDialog(DevContainer devCont, List<ObjectTypesEnum> types)
        {
            InitializeComponent();

            this.devContainer = devCont;
            EnabledTypes = types ?? new List<ObjectTypesEnum>();
        }

        public SignalSelectingDialog(DevContainer devCont)
            : this(devCont, null)
        {
            this.EnabledTypes = ((ObjectTypesEnum[])Enum.GetValues(typeof(ObjectTypesEnum))).Where(x => x != ObjectTypesEnum.SignalCalc).ToList();
        }

        public SignalSelectingDialog(DevContainer devCont, List<ObjectTypesEnum> types, SignalViewModel vm)
        {
            InitializeComponent();
            this.Attribute61850 = vm.Attribute;
            this.SignalVm = vm;
            this.devContainer = devCont;
            EnabledTypes = types ?? new List<ObjectTypesEnum>();
            currentNode = tvSignals.Nodes.Find(vm.SelectedSignal.ToString(), true).FirstOrDefault();
        }

        public SignalTag SelectedSignal
        {
            get { return tvSignals.SelectedNode?.Tag as SignalTag; }
        }

        private void tvSignals_AfterSelect(object sender, TreeViewEventArgs e)
        {
            btnOk.Enabled = tvSignals.SelectedNode?.Tag is SignalTag signalTag
                                                                && !(signalTag.Value is ElectronicKey key && key.IsUsedDataModel);
        }

        private void BuildTree()
        {
            tvSignals.Nodes.Clear();

            if (devContainer == null) return;

            TreeNode node = null;

            foreach (var type in EnabledTypes)
            {
                switch (type)
                {
                    case ObjectTypesEnum.SlowTSchemeInput:
                    case ObjectTypesEnum.SlowLSchemeInput4:
                    case ObjectTypesEnum.SlowLSchemeOutput:
                        var slowLogicMainNode = tvSignals.Nodes.Cast<TreeNode>().
                            FirstOrDefault(
                                r => (ObjectTypesEnum)r.Tag == ObjectTypesEnum.SlowLogic);
                        node = BuildMainNodeTree(type);
                        if (slowLogicMainNode == null) throw new NullReferenceException("slowLogicMainNode");
                        slowLogicMainNode.Nodes.Add(node);
                        break;
                    default:
                        node = BuildMainNodeTree(type);
                        tvSignals.Nodes.Add(node);
                        break;

                }

                var objectColl = devContainer.GetObjects(type, Attribute61850);
                if (objectColl != null && objectColl.Any())
                {
                    TreeNode devNameNode = null;

                    foreach (var o in objectColl)
                    {
                        switch (type)
                        {
                            case ObjectTypesEnum.SignalGoose:
                                if (Attribute61850 == null) break;
                                if (!SignalsTypes.GetAttrTypes(Attribute61850).Any(t => t.In(AttrType.BOOLEAN, AttrType.Int8, AttrType.Int16, AttrType.Int32,
                                    AttrType.Int64, AttrType.INT128,  AttrType.VisString255, AttrType.Dbpos, AttrType.Quality, AttrType.Enum))) continue;
                                if (devNameNode != null && o.Index >= 0)
                                {
                                    var pktNameNode = devNameNode.Nodes.Add(
                                        o.Item is InGoosePacketDataEntry x
                                            ? $"{x.Index + 1}:{x.PacketName}"
                                            : o.ToString());
                                    pktNameNode.Tag = new SignalTag(type, o.Item);
                                    pktNameNode.ImageIndex = GetImageIndex(type);
                                    pktNameNode.SelectedImageIndex = GetImageIndex(type);
                                }
                                else
                                    devNameNode = node.Nodes.Add(o.Item.ToString());
                                continue;
                            case ObjectTypesEnum.SignalHmi:
                                if (Attribute61850 == null || !Attribute61850.IsCtlVal ||
                                    !(o.Item is ElectronicKey ecKey)) break;

                                if (!ecKey.IsVisible)
                                {
                                    continue;
                                }

                                devNameNode = node.Nodes.Add(o.Item.ToString());

                                var ctlPVal1 = Attribute61850.GetParent<LogicalDevice>().GetAllSubElements<ControlPrivate>()
                                    .FirstOrDefault(x => (x.ObjectValue as ElectronicKey) == ecKey);

                                if (ctlPVal1 != null)
                                {
                                    ecKey.IsUsedDataModel = true;
                                    devNameNode.ForeColor = System.Drawing.Color.Gray;
                                    devNameNode.ToolTipText = ctlPVal1.Attribute == null ? string.Empty : 
                                        $"{Properties.Resources.EckAlreadyInUseDataModel}" + $"{ctlPVal1.Attribute.GetParent<DO>().Path.Replace('/', '.').Replace('$', '.')}";
                                }
                                
                                devNameNode.Name = $"{devNameNode.Parent.Text}:{ecKey.ToString()}";
                                devNameNode.Tag = new SignalTag(type, ecKey);
                                devNameNode.ImageIndex = GetImageIndex(type);
                                devNameNode.SelectedImageIndex = GetImageIndex(type);
                                continue;
                        }

                        var subNode = node.Nodes.Add(o.Item.ToString());
                        subNode.Tag = new SignalTag(type, o.Item);
                        subNode.ImageIndex = GetImageIndex(type);
                        subNode.SelectedImageIndex = GetImageIndex(type);
                    }
                }
            }
        }

        private TreeNode BuildMainNodeTree(ObjectTypesEnum type)
        {
            var node = new TreeNode(GetSignalTypeDescription(type));
            node.Tag = type;
            node.ImageIndex = GetImageIndex(type);
            node.SelectedImageIndex = GetImageIndex(type);
            return node;
        }

        private int GetImageIndex(ObjectTypesEnum type)
        {
            switch (type)
            {
                case ObjectTypesEnum.SlowLogic:
                case ObjectTypesEnum.SlowTSchemeInput:
                case ObjectTypesEnum.SlowLSchemeInput4:
                case ObjectTypesEnum.SlowLSchemeOutput:
                    return IndexSlowLogicImage;
                case ObjectTypesEnum.LogicScheme:
                    return 1;
                default:
                    return (int)type;
            }
        }

        private void tvSignals_DoubleClick(object sender, EventArgs e)
        {
            if (tvSignals.SelectedNode?.Tag is SignalTag)
                this.DialogResult = DialogResult.OK;
            ChangeEckUsedDataModel();
        }

        private void tvSignals_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if ((e.Node.Tag as SignalTag)?.Value is ElectronicKey ek && ek.IsUsedDataModel)
            {
                System.Threading.Thread.Sleep(100);
                e.Cancel = true;
            }
        }

        private void tvSignals_MouseMove(object sender, MouseEventArgs e)
        {
            var selectedNode = tvSignals.GetNodeAt(e.X, e.Y);
            _toolTip1.SetToolTip(this.tvSignals, selectedNode != null && !string.IsNullOrEmpty(selectedNode.ToolTipText) ? selectedNode.ToolTipText : string.Empty);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (tvSignals.SelectedNode?.Tag is SignalTag)
                this.DialogResult = DialogResult.OK;
            ChangeEckUsedDataModel();
        }

        private void ChangeEckUsedDataModel()
        {
            if ((currentNode?.Tag as SignalTag)?.Value is ElectronicKey ec) ec.IsUsedDataModel = false;
            if ((tvSignals.SelectedNode?.Tag as SignalTag)?.Value is ElectronicKey ek) ek.IsUsedDataModel = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalSelectingDialog));
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.tvSignals = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnOk);
            this.panel2.Controls.Add(this.button1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // tvSignals
            // 
            resources.ApplyResources(this.tvSignals, "tvSignals");
            this.tvSignals.ImageList = this.imageList1;
            this.tvSignals.Name = "tvSignals";
            this.tvSignals.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvSignals_BeforeSelect);
            this.tvSignals.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvSignals_AfterSelect);
            this.tvSignals.DoubleClick += new System.EventHandler(this.tvSignals_DoubleClick);
            this.tvSignals.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvSignals_MouseMove);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "None");
            this.imageList1.Images.SetKeyName(1, "Imos");
            this.imageList1.Images.SetKeyName(2, "SSF");
            this.imageList1.Images.SetKeyName(3, "DSPSSF");
            this.imageList1.Images.SetKeyName(4, "calc");
            this.imageList1.Images.SetKeyName(5, "calcbool");
            this.imageList1.Images.SetKeyName(6, "calcanalog");
            this.imageList1.Images.SetKeyName(7, "chain");
            this.imageList1.Images.SetKeyName(8, "11.bmp");
            this.imageList1.Images.SetKeyName(9, "Switch.png");
            this.imageList1.Images.SetKeyName(10, "7.bmp");
            this.imageList1.Images.SetKeyName(11, "led");
            this.imageList1.Images.SetKeyName(12, "goose");
            this.imageList1.Images.SetKeyName(13, "freq");
            this.imageList1.Images.SetKeyName(14, "ang");
            this.imageList1.Images.SetKeyName(15, "inpus");
            this.imageList1.Images.SetKeyName(16, "outputs");
            this.imageList1.Images.SetKeyName(17, "block");
            this.imageList1.Images.SetKeyName(18, "aux");
            this.imageList1.Images.SetKeyName(19, "logic.bmp");
            // 
            // SignalSelectingDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvSignals);
            this.Controls.Add(this.panel2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignalSelectingDialog";
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }

    public class SignalTag
    {
        public ObjectTypesEnum Type { get; private set; }
        public object Value { get; private set; }

        public SignalTag(ObjectTypesEnum type, object val)
        {
            this.Type = type;
            this.Value = val;
        }
    }
}
