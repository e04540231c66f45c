using System.Collections.Generic;

namespace Melrevio.CZGLib.CZG
{
    // CzgComponentLoadState (Start, ElementsCreated, Loaded) is declared in CzgEnums.cs.

    /// <summary>
    /// Параметры компонента config-файла, необходимого загрузки другого компонента.
    /// </summary>
    class CzgComponentRequiredForLoad
    {
        /// <summary>
        /// Возвращает компонент config-файла.
        /// </summary>
        public ICzgComponent Component { get; private set; }
        /// <summary>
        /// Возвращает уровень загрузки компонента необходимого для загрузки.
        /// </summary>
        public CzgComponentLoadState State { get; set; }

        /// <summary>
        /// Создает экземпляр класса <see cref="CzgComponentRequiredForLoad" />.
        /// Длительность операции составляет О(1).
        /// </summary>
        /// <param name="component">Компонент config-файла.</param>
        /// <param name="state">Уровень загрузки компонента необходимого для загрузки.</param>
        public CzgComponentRequiredForLoad(ICzgComponent component, CzgComponentLoadState state)
        {
            Component = component;
            // State has a public setter, so a registered requirement can be raised or lowered
            // after it is added.
            State = state;
        }
    }

    /// <summary>
    /// Респонсибилити - управляет необходимыми условиями загрузки для компонентов config-файла.
    /// </summary>
    class CzgComponentsLoadPrerequisitesManager
    {
        /// <summary>
        /// Requirements that must be met before a component may create its element list.
        /// </summary>
        Dictionary<ICzgComponent, List<CzgComponentRequiredForLoad>> m_ComponentElementsCreatePrerequisites 
            = new Dictionary<ICzgComponent,List<CzgComponentRequiredForLoad>>();

        /// <summary>
        /// Requirements that must be met before a component may finish loading.
        /// </summary>
        Dictionary<ICzgComponent, List<CzgComponentRequiredForLoad>> m_ComponentLoadPrerequisite
            = new Dictionary<ICzgComponent, List<CzgComponentRequiredForLoad>>();

        /// <summary>
        /// Состояния загруженности компонентов конфигурационного файла.
        /// </summary>
        Dictionary<ICzgComponent, CzgComponentLoadState> m_ComponentsLoadState
            = new Dictionary<ICzgComponent, CzgComponentLoadState>();

        /// <summary>
        /// Добавляет необходимое условие компонента, необходимое для создания списка элементов компонента.
        /// Длительность операции составляет О(1).
        /// </summary>
        /// <param name="component">Компонент config файла.</param>
        /// <param name="prerequisite">Предусловие, необходимое для создания списка элементов компонента.</param>
        public void AddComponentElementsCreatePrerequisite(ICzgComponent component, 
            CzgComponentRequiredForLoad prerequisite)
        {
            // A list is created lazily on the first requirement. Adding the same requirement twice
            // stores it twice, which does not change the result of the check.
            if (!m_ComponentElementsCreatePrerequisites.ContainsKey(component))
                m_ComponentElementsCreatePrerequisites[component] = new List<CzgComponentRequiredForLoad>();

            this.m_ComponentElementsCreatePrerequisites[component].Add(prerequisite);
        }

        /// <summary>
        /// Добавляет необходимое условие компонента, необходимое для загрузки компонента.
        /// Длительность операции составляет О(1).
        /// </summary>
        /// <param name="component">Компонент config файла.</param>
        /// <param name="prerequisite">Предусловие, необходимое для загрузки компонента.</param>
        public void AddComponentLoadPrerequisite(ICzgComponent component, 
            CzgComponentRequiredForLoad prerequisite)
        {
            if (!m_ComponentLoadPrerequisite.ContainsKey(component))
                m_ComponentLoadPrerequisite[component] = new List<CzgComponentRequiredForLoad>();

            this.m_ComponentLoadPrerequisite[component].Add(prerequisite);
        }

        /// <summary>
        /// Определяет достаточно ли условия для создания списка элементов компонента
        /// были выполнены.
        /// Длительность операции составляет О(p + e), где p - кол-во требований компонента,
        /// e - кол-во элементов каждого требования.
        /// </summary>
        /// <param name="component">Компонент config файла.</param>
        /// <returns>Возвращает true, если необходимое условие было выполнено.</returns>
        public bool ComponentElementsCreatePrerequisitesCompleated(ICzgComponent component)
        {
            // A component with no registered requirements is always ready and returns true.
            if (m_ComponentElementsCreatePrerequisites.ContainsKey(component))
            {
                foreach (CzgComponentRequiredForLoad item in m_ComponentElementsCreatePrerequisites[component])
                {
                    CzgComponentLoadState loadState = item.State;
                    ICzgComponent prerequisiteComponent = item.Component;
                    // A requirement is met when the prerequisite is at or past the required stage.
                    // For example, a requirement of ElementCreated is met by ElementFilled but not
                    // by ElementsIdentfyPerfomed.
                    if (GetComponentLoadState(prerequisiteComponent) < loadState)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Определяет все ли условия для загрузки компонента были выполнены.
        /// Длительность операции составляет О(p + e), где p - кол-во требований компонента,
        /// e - кол-во элементов каждого требования.
        /// </summary>
        /// <param name="component">Компонент config файла.</param>
        /// <returns>Возвращает true, если условие было выполнено.</returns>
        public bool ComponentLoadPrerequisitesCompleated(ICzgComponent component)
        {
            // Same rule as for element creation, checked against the load requirement set; no
            // entry means ready.
            if (m_ComponentLoadPrerequisite.ContainsKey(component))
            {
                foreach (CzgComponentRequiredForLoad item in m_ComponentLoadPrerequisite[component])
                {
                    CzgComponentLoadState loadState = item.State;
                    ICzgComponent prerequisiteComponent = item.Component;
                    if (GetComponentLoadState(prerequisiteComponent) < loadState)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Устанавливает состояние загруженности компонента.
        /// Длительность операции составляет О(1).
        /// </summary>
        /// <param name="component">Компонент конфигурационного файла.</param>
        /// <param name="loadState">Состояние загрузки.</param>
        public void SetComponentLoadState(ICzgComponent component, CzgComponentLoadState loadState)
        {
            // Overwrites without checking order, so a stage can also be moved backwards.
            m_ComponentsLoadState[component] = loadState;
        }

        /// <summary>
        /// Возвращает состояние загруженности компонента.
        /// Длительность операции составляет О(1).
        /// </summary>
        /// <param name="component">Компонент конфигурационного файла.</param>
        public CzgComponentLoadState GetComponentLoadState(ICzgComponent component)
        {
            // A component that was never set counts as Start, the lowest stage, so it meets only
            // Start requirements.
            return m_ComponentsLoadState.ContainsKey(component)
                ? m_ComponentsLoadState[component]
                : CzgComponentLoadState.Start;
        }
    }
}
