using System;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Registrator.Groups;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Registrator.Events
{
    /// <summary>
    /// Событие регистратора ЦЗГ 2.х - блок диагностики.
    /// </summary>
    [Serializable]
    internal class CzgBlocksDiagRegistratorEvent2 : CzgRegistratorEvent2
    {
        /// <summary>
        ///  Связанный с данным регистратором блок ЦЗГ 2.х.
        /// </summary>
        public CzgBlock2 CzgBlock2 { get; private set; }

        /// <summary>
        /// Тип данного события - блок диагностики (ошибка блока/ошибка коннекта)
        /// </summary>
        public BlockDiagEventType BlocksDiagEventType { get; private set; }

        /// <summary>
        /// .ctor #1
        /// </summary>
        /// <param name="owner">Владелец - группа регистратора.</param>
        public CzgBlocksDiagRegistratorEvent2(CzgRegistratorGroup2 owner) : base(owner)
        {
        }

        /// <summary>
        /// .ctor #2
        /// </summary>
        /// <param name="owner">Владелец (экземпляр CzgBlocksDiagRegistratorGroup).</param>
        /// <param name="block">ЦЗГ блок 2.х</param>
        /// <param name="type">Тип события (ошибка блока/ошибка коннекта)</param>
        public CzgBlocksDiagRegistratorEvent2(CzgBlocksDiagRegistratorGroup owner, CzgBlock2 block, BlockDiagEventType type) : base(owner)
        {
            // This constructor calls AcceptChanges, so the initial name and type do not count as
            // edits.
            this.CzgBlock2 = block;
            BlocksDiagEventType = type;
            Name = GetEventName(block, type);
            AcceptChanges();
        }

        /// <summary>
        /// Получить имя события для регистратора.
        /// </summary>
        public static string GetEventName(CzgBlock2 block, BlockDiagEventType type)
        {
            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(block);
            // The diag name is looked up by the numeric value of the type. When no CzgConfig2
            // owner is found, a resource text chosen by type is used instead.
            return string.Format(CultureInfo.CurrentCulture, "[{0}] {1}",  block.Name, czgConfig?.LZGConfig.DiagErrorsNames[(int)type].Name ??
                (type == BlockDiagEventType.BlockErrors ? Resources.CzgBlocksDiagRegistratorEvent2_Block_error : Resources.CzgBlocksDiagRegistratorEvent2_Connect_error)); // Этого быть не должно.
        }

        /// <summary>
        /// Вызывается при обновлении "регистратором" имени события
        /// </summary>
        public void OnUpdate()
        {
            // Called after a block is renamed, since the name starts with the block name in
            // brackets.
            Name = CzgBlocksDiagRegistratorEvent2.GetEventName(this.CzgBlock2, BlocksDiagEventType);
        }
    }
}
