using System;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Обозначает элемент функциональной схемы реализации
    /// </summary>
    [Serializable]
    public class LogicSchemeElement : LogicSchemeObject
    {
        /// <summary>
        /// устройства или объекта
        /// </summary>
        public LogicType Belonging { get; set; }

        /// <summary>
        /// Редактор, которому он принадлежит
        /// </summary>
        public ILogicSchemeEditor LgcSchemeEditor { get; set; }

        /// <summary>
        /// Перенести свойства и параметры, исходя из принадлежности конкретным типам данных
        /// </summary>
        /// <param name="prim"></param>
        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);
            LogicSchemeElement logicSchemeElementPrim;
            // Belonging is copied only when the target is also a LogicSchemeElement;
            // LgcSchemeEditor is never copied.
            if ((logicSchemeElementPrim = prim as LogicSchemeElement) != null) logicSchemeElementPrim.Belonging = Belonging;
        }

        /// <summary>
        /// Можно ли выделить элемент рамкой выделения (named by the editor's band selection).
        /// </summary>
        public bool IsSelectable { get; set; } = true;

        /// <summary>
        /// Описание элемента для сообщений (named by 022's history entry for hiding start sheet elements): его имя.
        /// </summary>
        public string ElementDescription => Name;
    }
}
