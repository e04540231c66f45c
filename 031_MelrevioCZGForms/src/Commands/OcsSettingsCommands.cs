using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Commands
{

    /// <summary>
    /// Команды изменения параметров группы входов.
    /// </summary>
    public class OcsSettingsCommands : CzgCommandSuiteBase
    {
        /// <summary>
        /// Создает команду для меатода ChangeOcsGroups.
        /// </summary>
        /// <param name="groups">
        /// Группы ОЦС.
        /// </param>
        /// <param name="newValues">
        /// Новые значения имен групп ОЦС.
        /// </param>
        /// <returns>
        /// Команда для меатода ChangeOcsGroups.
        /// </returns>
        public ICzgCommand ChangeOcsGroups_CreateCommand(
            OcsGroupList groups,
            List<GroupNamePair> newValues)
        {
            // Only groups is checked; a null newValues throws inside the command when it runs.
            if (groups == null)
                throw new ArgumentNullException();
            return CreateCommand(
                Resources.OcsParameterChanging,
                () =>
                {
                    // A group is kept only if some pair refers to it by reference in Value1; every
                    // other group is deleted before the reorder.
                    var groupsToDelete = groups
                        .Where(x => newValues.FirstOrDefault(item => item.Value1 == x) == null)
                        .ToList();
                    // The deletions use a list that was already materialized, because removing
                    // items while enumerating groups would break the enumeration.
                    groupsToDelete.ForEach(x => groups.Remove(x));

                    // After this loop, list position i holds the group for newValues[i]. A pair
                    // with a null Value1 is inserted as a new group at i.
                    for (int i = 0; i < newValues.Count; ++i)
                    {
                        GroupNamePair pair = newValues[i];
                        if (pair.Value1 == null)
                            groups.Insert(i, new OcsGroup { GroupName = pair.Value2 });
                        else
                        {
                            // The rename happens before the move, so the group already has its
                            // final name when it reaches its position.
                            pair.Value1.GroupName = pair.Value2;
                            //проверяем необходимость переноса на новую позицию, поскольку новые значения могут быть ином порядке.
                            groups.MoveTo(i, pair.Value1);
                        }
                    }
                });
        }

        #region Метод InsertMatrix

        /// <summary>
        /// Создает команду для метода InsertMatrix.
        /// </summary>
        /// <param name="matrixList">
        /// Список матриц.
        /// </param>
        /// <param name="pos">
        /// Позиция для вставки матрицы.
        /// </param>
        /// <returns>
        /// Команда для метода InsertMatrix.
        /// </returns>
        public ICzgCommand InsertMatrix_CreateCommand(MatrixOcsItemList matrixList, int pos)
        {
            if (matrixList == null)
                throw new ArgumentNullException();
            // pos is clamped to [0, Count] when the command is created. For example, Count 3 and
            // pos 7 give 3, meaning append, and pos -2 gives 0.
            pos = Math.Max(0, Math.Min(matrixList.Count, pos));
            return CreateCommand(
                Resources.OcsParameterChanging,
                () =>
                {
                    // The free name is looked up at run time from the names in the list then, so
                    // repeated inserts get distinct numbered names.
                    string newName = Common.Common.FindVacantNumeredName("Op_Matrix{0}", matrixList.Select(x => x.Name));
                    MatrixOcsItem val = new MatrixOcsItem(matrixList) { Name = newName };
                    matrixList.Insert(pos, val);
                });
        }

        #endregion

        #region Метод InsertVirtualKey

        /// <summary>
        /// Создает команду для метода InsertVirtualKey.
        /// </summary>
        /// <param name="vkList">
        /// Список виртуальных ключей.
        /// </param>
        /// <param name="pos">
        /// Позиция для вставки виртуального ключа.
        /// </param>
        /// <returns>
        /// Команда для метода InsertVirtualKey.
        /// </returns>
        public ICzgCommand InsertVirtualKey_CreateCommand(VirtualKeyOcsItemList vkList, int pos)
        {
            if (vkList == null)
                throw new ArgumentNullException();
            pos = Math.Max(0, Math.Min(vkList.Count, pos));
            return CreateCommand(
                Resources.OcsParameterChanging,
                () =>
                {
                    // Same naming scheme as matrices, using the "Op_Key{0}" pattern.
                    string newName = Common.Common.FindVacantNumeredName("Op_Key{0}", vkList.Select(x => x.Name));
                    VirtualKeyOcsItem val = new VirtualKeyOcsItem(vkList) { Name = newName };
                    vkList.Insert(pos, val);
                });
        }

        #endregion

        #region Метод InsertVariable

        /// <summary>
        /// Создает команду для метода InsertVariable.
        /// </summary>
        /// <param name="varList">
        /// Список переменных.
        /// </param>
        /// <param name="pos">
        /// Позиция для вставки переменной.
        /// </param>
        /// <returns>
        /// Команда для метода InsertVariable.
        /// </returns>
        public ICzgCommand InsertVariable_CreateCommand(VariableOcsItemList varList, int pos)
        {
            if (varList == null)
                throw new ArgumentNullException();
            pos = Math.Max(0, Math.Min(varList.Count, pos));
            return CreateCommand(
                Resources.OcsParameterChanging,
                () =>
                {
                    // Same naming scheme as matrices, using the "Op_Val{0}" pattern.
                    string newName = Common.Common.FindVacantNumeredName("Op_Val{0}", varList.Select(x => x.Name));
                    VariableOcsItem val = new VariableOcsItem(varList) { Name = newName };
                    varList.Insert(pos, val);
                });
        }

        #endregion

        #region Метод MoveItems

        /// <summary>
        /// Создает команду для метода MoveItems.
        /// </summary>
        /// <param name="itemList">
        /// Тип списка OCS, содержащего перемещаемые элементы.
        /// </param>
        /// <param name="indexes">
        /// Список индексов перемещаемых элементов.
        /// </param>
        /// <param name="moveUp">
        /// Значение свойства MoveUp
        /// </param>
        /// <returns>
        /// Команда для метода MoveItems.
        /// </returns>
        public ICzgCommand MoveItems_CreateCommand<T1, T2>(T1 itemList, List<int> indexes, bool moveUp, string commandName)
            where T1 : CzgElementListComponent2<T2>
            where T2 : OcsItemBase<T1>
        {
            return CreateCommand(commandName, () =>
            {
                // Moving up processes indexes in ascending order and moving down in descending
                // order, so each element steps into a slot its neighbour in the selection has
                // already left. For example, moving {1,2} up handles 1 first, then 2.
                var indxes = (moveUp
                                  ? indexes.OrderBy(i => i)
                                  : indexes.OrderByDescending(i => i)).ToList();
                // An empty selection does nothing. The whole move is also skipped when the first
                // sorted index is already at the edge it moves toward: 0 for an upward move,
                // Count - 1 for a downward move.
                if (!indxes.Any() || indxes.First() == (moveUp ? 0 : itemList.Count - 1))
                    return;
                indxes.ForEach(x =>
                {
                    var item = itemList[x];
                    // Remove-then-insert at x±1 swaps the item with its neighbour, which keeps the
                    // list the same length.
                    itemList.RemoveAt(x);
                    itemList.Insert(x + (moveUp ? -1 : 1), item);
                });
            });
        }

        #endregion

        #region Метод DeleteItems

        /// <summary>
        /// Создает команду DeleteItemsByIndexes.
        /// </summary>
        /// <param name="itemList">
        /// Тип списка OCS, содержащего удаляемые элементы.
        /// </param>
        /// <param name="indexes">
        /// Список индексов удаляемых элементов
        /// </param>
        /// <param name="commandName">
        /// Имя команды
        /// </param>
        /// <returns>
        /// Команда для метода
        /// </returns>
        public ICzgCommand DeleteItems_CreateCommand<T1, T2>(T1 itemList, List<int> indexes, string commandName)
            where T2 : OcsItemBase<T1>
            where T1 : CzgElementListComponent2<T2>
        {
            return CreateCommand(commandName, () =>
            {
                // Removing from the highest index down keeps the lower indexes valid. For example,
                // deleting {1,3} removes 3 first, so index 1 still points to the same item.
                var indxes = (indexes.OrderByDescending(i => i)).ToList();
                if (!indxes.Any()) return;
                indxes.ForEach(x => itemList.RemoveAt(x));
                // Once items are deleted, the owning settings are told about the change when the
                // list has an owner; a list without one is left silent.
                var owner = itemList.Owner;
                if (owner != null)
                {
                    owner.OperationalControlSettings.OnParametersChanged();
                }
            });
        }
        #endregion
    }

    /// <summary>
    /// имя+OCS
    /// </summary>
    public class GroupNamePair : Pair<OcsGroup, String>
    {
        /// <summary>
        /// Value1 is an existing group, or null to request a new one. Value2 is the name that group
        /// should carry.
        /// </summary>
        public GroupNamePair(OcsGroup va1, string val2)
            : base(va1, val2)
        {
        }
    }
}
