/*
 * Models an IEC 61850 logical node, whose Title joins prefix, class and instance, and which holds
 * the top-level data objects. Changes to Prefix, LnClass or Instance, and removal, set the
 * configuration's restart flag through the static NotifyAboutRestart, which Iec61850DataObject
 * also calls. AddDataObject chooses an instance number for the new object and inflates its
 * mandatory attributes from the library.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static IEC61850.CidEnums;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.LIB61850
{
    public class Iec61850LNode : CZGElement<Iec61850LNodeList>
    {
        public ICzgParameter<string> Prefix_Param { get; private set; }
        public ICzgParameter<string> LnClass_Param { get; private set; }
        public ICzgParameter<Int32> Instance_Param { get; private set; }

        /// <summary>
        /// Префикс логического узла
        /// </summary>
        public string Prefix
        {
            get { return GetCzgParameterValue(Prefix_Param); }
            set
            {
                SetCzgParameterValue(Prefix_Param, value);
                // Prefix feeds Title, so a change marks the configuration for a terminal restart;
                // LnClass below does the same.
                NotifyAboutRestart(this);
            }
        }

        /// <summary>
        /// Класс узла
        /// </summary>
        public string LnClass
        {
            get { return GetCzgParameterValue(LnClass_Param); }
            set
            {
                SetCzgParameterValue(LnClass_Param, value);
                NotifyAboutRestart(this);
            }
        }

        /// <summary>
        /// Экземпляр, если 0 то он не печатается при генерации
        /// </summary>
        public int Instance
        {
            get { return GetCzgParameterValue(Instance_Param); }
            set
            {
                SetCzgParameterValue(Instance_Param, value);
                NotifyAboutRestart(this);
            }
        }
        /// <summary>
        /// Возвращает строку логического узла.
        /// Например: XCBR1 или XSWI2
        /// </summary>
        public string Title
        {
            // An instance of 0 is left out of the title, so prefix "Q0", class "XSWI" and instance
            // 0 give "Q0XSWI".
            get { return Prefix + LnClass + (Instance > 0 ? Instance.ToString() : ""); }
        }
        public CzgChildObjectList<Iec61850DataObject> DataObjects { get; private set; }
        public Iec61850LNode(Iec61850LNodeList owner)
            : base(owner)
        {
            Prefix_Param = CreateCzgParameter("");
            LnClass_Param = CreateCzgParameter("");
            Instance_Param = CreateCzgParameter(0);
            RegisterChildEntities(
                DataObjects = new CzgChildObjectList<Iec61850DataObject>(this)
                );
        }

        public void Remove()
        {
            Owner.Remove(this);
            NotifyAboutRestart(this);
        }

        public static void NotifyAboutRestart(ICZGOwner sender, bool value = true)
        {
            // Walks up from any owned object to its CzgConfig2 and sets the flag, which is true
            // unless a value is passed in.
            OwnerHelper.GetOwner<CzgConfig2>(sender).TermRestartAfterUpdateConfigFlag = value;
        }

        public Iec61850DataObject AddDataObject(Lib61850 lib, Lib61850DO libNode)
        {
            // With FInst 0 the instance stays 0. The first object of a type gets SInst, and later
            // ones get Maxn of the same-type instances plus one: instances 1 and 2 give 3.
            int inst = 0;
            if (libNode.FInst > 0)
            {
                if (DataObjects.All(n => n.Type != libNode.Type))
                    inst = libNode.SInst;
                else
                    inst = DataObjects.Where(n => n.Type == libNode.Type).Maxn(n => n.Instance) + 1;
            }
            var obj = new Iec61850DataObject(this)
            {
                Class = Lib61850Class.DO,
                Name = libNode.Name,
                Type = libNode.Type,
                Instance = inst,
            };
            DataObjects.Add(obj);
            // The Instance setter in the initializer has already set the restart flag, and the
            // attributes added during inflation set it again.
            obj.InflateDO(lib, libNode.Type);
            return obj;
        }
    }
}
