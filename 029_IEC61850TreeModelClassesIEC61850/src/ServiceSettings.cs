/*
 * Abstract base for service-settings nodes that hold two ServiceSettingsEnum values, cbName and
 * datSet, both defaulting to Fix. Each node is named after its node type. Both values are
 * registered as editable properties and read from and written to CidServiceSettings. The
 * constructors here do not call UpdateProperties.
 */
using System;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public abstract class ServiceSettings : BaseElement61850
    {
        public Parameter<ServiceSettingsEnum> cbNameParam;
        public Parameter<ServiceSettingsEnum> datSetParam;

        public override string Name
        {
            // Name always follows Node61850Type, and assigning it does nothing.
            get { return Node61850Type.ToString(); }
            set { }
        }

        public ServiceSettingsEnum cbName
        {
            get { return cbNameParam.Value; }
            set { cbNameParam.Value = value; }
        }

        public ServiceSettingsEnum datSet
        {
            get { return datSetParam.Value; }
            set { datSetParam.Value = value; }
        }

        public override void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "cbName",
                o =>
                {
                    try
                    {
                        cbName = (ServiceSettingsEnum)o;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    return true;
                },
                () => cbName,
                cbName.GetType()
            ));
            AddReplaceProperty(new PropParameter(this, "datSet",
                o =>
                {
                    try
                    {
                        datSet = (ServiceSettingsEnum)o;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    return true;
                },
                () => datSet,
                datSet.GetType()
            ));
        }

        public ServiceSettings(Node61850Type elType) : base(elType)
        {
            CreateParams();
        }

        /// <summary>
        /// Shared by both constructors so that every instance gets its own Parameter objects.
        /// </summary>
        private void CreateParams()
        {
            cbNameParam = CreateParameter<ServiceSettingsEnum>(ServiceSettingsEnum.Fix);
            datSetParam = CreateParameter<ServiceSettingsEnum>(ServiceSettingsEnum.Fix);
        }

        /// <summary>
        /// Copy constructor. After base(node) it creates fresh parameters and copies the two
        /// values, so the copy and the source never share parameter objects.
        /// </summary>
        public ServiceSettings(ServiceSettings node)
            : base(node)
        {
            CreateParams();
            cbName = node.cbName;
            datSet = node.datSet;
        }

        public override void LoadFromCid(CidBase cidBase)
        {
            var elem = cidBase as CidServiceSettings;
            // Rejects other element types before base.LoadFromCid runs, so nothing is loaded from
            // a wrong element.
            if (elem == null) throw new ArgumentException("cidBase");
            base.LoadFromCid(elem);

            cbName = elem.cbName;
            datSet = elem.datSet;
        }

        public override CidBase PackToCid(CidBase cid)
        {
            var item = cid as CidServiceSettings;
            if (item == null) throw new ArgumentException();
            // Writes cbName and datSet, then hands the same element on to the base.
            item.cbName = cbName;
            item.datSet = datSet;
            return base.PackToCid(item);
        }
    }
}
