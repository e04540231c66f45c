using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using Melrevio.CZGLib.CZGFileIO;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Абстрактный алгоритм загрузки конфигурации TЭЛ
    /// </summary>
    abstract class CzgConfigLoadAlgorithmBase : ICzgConfigLoadAlgorithm
    {
        /// <summary>
        /// Filled by BuildConfigLoadAlogrithm in registration order; that order sets which ready
        /// component is tried first in each pass.
        /// </summary>
        private readonly List<KeyValuePair<ICzgComponent, ICzgComponentLoadAlgorithm>> _loadingComponents = new List<KeyValuePair<ICzgComponent, ICzgComponentLoadAlgorithm>>();
        private CzgComponentsLoadPrerequisitesManager ComponentsLoadPrerequisitesManager;

        /// <summary>
        /// Построить алгоритм чтения
        /// </summary>
        /// <param name="loader">Загрузчик</param>
        /// <param name="config">Загружаемая конфигурация</param>
        /// <remarks>
        /// Метод должен задать в коллекции <see cref="_loadingComponents"/> алгоритмы и компоненты для загрузки 
        /// посредством вызова метода <see cref="AddLoadingComponent"/>
        /// </remarks>
        protected abstract void BuildConfigLoadAlogrithm(ETAL.IETALReader loader, ICzgConfig config);

        /// <summary>
        /// Инициализатор и получатель логгера
        /// </summary>
        public NLog.Logger Logger { get; set; }

        /// <summary>
        /// Добваить сообщение в лог
        /// </summary>
        /// <param name="message">Сообщение</param>
        public void LogInfo(string message)
        {
            // Logging is optional; with no logger, messages are dropped.
            if (Logger!=null)
            Logger.Info(message);
        }

        /// <summary>
        /// Добавить в коллекцию загружаемых компонентов пару (компоннет, алгоритм его загрузки)  
        /// </summary>
        /// <param name="czgComponent">Загружаемый компонент</param>
        /// <param name="czgComponentLoadAlgorithm">Алгоритм загрузки компонента</param>
        protected void AddLoadingComponent(CZGComponent czgComponent, ICzgComponentLoadAlgorithm czgComponentLoadAlgorithm)
        {
            _loadingComponents.Add(new KeyValuePair<ICzgComponent, ICzgComponentLoadAlgorithm>(czgComponent, czgComponentLoadAlgorithm));
        }

        /// <summary>
        /// Очистить коллекцию загружаемых конфигураций
        /// </summary>
        private void ClearLoadingComponents()
        {
            _loadingComponents.Clear();
        }

        /// <summary>
        /// Загрузить конфигурацию <paramref name="config"/> с помощью загрузчика <paramref name="loader"/>
        /// </summary>
        /// <param name="loader">Загрузчик.<paramref name="loader"/> не может быть равным null</param>
        /// <param name="config">Загружаемая конфигурация. <paramref name="config"/> не может быть равным null</param>
        /// <exception cref="CzgLoadException">
        /// <list type="bullet">
        ///     <item>При ошибке построения алгоритма загрузки</item>
        ///     <item>При ошибке создания элемента списка-компонента</item>
        ///     <item>При ошибке выполнения алгоритма загрузки компонента</item>
        /// </list> 
        /// </exception>
        public void Load(ETAL.IETALReader loader, ICzgConfig config)
        {
            //Пересоздаем внутренний менеджер алгоритма загрузки
            ComponentsLoadPrerequisitesManager = new CzgComponentsLoadPrerequisitesManager();
            //Строим список загружаемых компонентов
            ClearLoadingComponents();
            // The list is cleared first, so calling Load again does not load components twice.
            BuildConfigLoadAlogrithm(loader, config);
            //Создаем пререквизиты загрузки
            foreach (KeyValuePair<ICzgComponent, ICzgComponentLoadAlgorithm> loadingComponent in _loadingComponents)
            {
                ICzgComponent component = loadingComponent.Key;
                ICzgComponentLoadAlgorithm loadAlgorithm = loadingComponent.Value;

                //Создание элементов
                foreach (CzgComponentRequiredForLoad compRequiredForCreate in loadAlgorithm.GetRequiedComponentsForCreate(config))
                {
                    ComponentsLoadPrerequisitesManager.AddComponentElementsCreatePrerequisite(component, compRequiredForCreate);
                }
                
                //Загрузка элементов
                foreach (CzgComponentRequiredForLoad compRequriedForLoad in loadAlgorithm.GetRequiedComponentsForLoad(config))
                {
                    ComponentsLoadPrerequisitesManager.AddComponentLoadPrerequisite(component, compRequriedForLoad);
                }
                // Each component's algorithm shares this loader's logger; the logger is set before
                // any loading starts.
                loadAlgorithm.Logger = this.Logger;
            }
            //Запускаем алгоритм загрузки и возможно создания элементов
            //Для сделанного списка загружаемых компонент и алгоритмов их загрузки
            var componentsForLoad = new List<KeyValuePair<ICzgComponent, ICzgComponentLoadAlgorithm>>(_loadingComponents);
            // Each outer pass scans the pending list and stops after the first component that
            // becomes Loaded, then rescans from the start.
            while (componentsForLoad.Count > 0)
            {
                // wasLoad is also set when elements are only created, so a pass that creates but
                // loads nothing still counts as progress.
                bool wasLoad = false;
                int i = 0;
                while (i < componentsForLoad.Count)
                {
                    KeyValuePair<ICzgComponent, ICzgComponentLoadAlgorithm> loadingComponent = componentsForLoad[i];
                    ICzgComponent component = loadingComponent.Key;
                    string componentName = component.ComponentName;
                    ICzgComponentLoadAlgorithm componentLoadAlgorithm = loadingComponent.Value;
                    var elementListLoadAgoritm = componentLoadAlgorithm as ICzgElementListComponentLoadAlgorithm;
                    if (elementListLoadAgoritm != null)
                    {
                        // A component with a list loader is assumed to be a list component;
                        // otherwise the cast throws.
                        var element=(ICzgElementListComponent)component;
                        
                        //Если еще компонент не создал свои элементы
                        if (ComponentsLoadPrerequisitesManager.GetComponentLoadState(component) < CzgComponentLoadState.ElementsCreated)
                        {
                            //Но уже все компоненты, требующиеся для создания элементов списка созданы или загружены, то..
                            if (ComponentsLoadPrerequisitesManager.ComponentElementsCreatePrerequisitesCompleated(component))
                            {
                                //создаем элементы
                                elementListLoadAgoritm.CreateElements(loader, componentName, element);
                                // Marking ElementsCreated can satisfy other components that only
                                // need this one's elements to exist.
                                ComponentsLoadPrerequisitesManager.SetComponentLoadState(component, CzgComponentLoadState.ElementsCreated);
                                wasLoad = true;
                            }
                            else
                            {
                                // Creation prerequisites are not met yet, so the load check is
                                // skipped for this component.
                                i++;
                                continue;
                            }
                        }
                        //Список кодиков созданы
                        //Если все компоненты нужны для загрузки текущего (в том числе и сам текущий!) 
                        //загружены и сами компоненты отмечены как успешно загруженные, то..
                        if (ComponentsLoadPrerequisitesManager.ComponentLoadPrerequisitesCompleated(component))
                        {
                            //компонент заавтоматически загружен
                            elementListLoadAgoritm.LoadElements(loader, componentName, element);
                            // Prerequisites include the component itself, so it loads only once
                            // its own elements are created.
                            ComponentsLoadPrerequisitesManager.SetComponentLoadState(component, CzgComponentLoadState.Loaded);
                        }
                    }
                    else
                    {
                        //Если все компоненты нужны для загрузки текущего (в том числе и сам текущий!) 
                        //загружены и сами компоненты отмечены как успешно загруженные, то..
                        if (ComponentsLoadPrerequisitesManager.ComponentLoadPrerequisitesCompleated(component))
                        {
                            //компонент заавтоматически загружен
                            componentLoadAlgorithm.Load(loader, componentName, component);
                            // Non-list components load in a single step once their prerequisites
                            // are Loaded.
                            ComponentsLoadPrerequisitesManager.SetComponentLoadState(component, CzgComponentLoadState.Loaded);
                        }
                    }

                    //Если компонент автоматически стал готовым, то..
                    if (ComponentsLoadPrerequisitesManager.GetComponentLoadState(component) == CzgComponentLoadState.Loaded)
                    {
                        //удалем его из загружаемых автоматически
                        componentsForLoad.RemoveAt(i);
                        // Restarts the scan because removing at i shifts the later items.
                        wasLoad = true;
                        break;
                    }
                    i++;
                }
                // A full pass with no creation and no load means none of the remaining components
                // can ever become ready, which is treated as a dependency cycle.
                if (!wasLoad)
                {
                    throw new CzgLoadException(Properties.Resources.CzgConfigLoadAlgorithmBase_Load_Ошибка_в_построении_алгоритма_загрузки__обнаружены_неразрешимые_циклические_связи_между_компонентами_);
                }
            }
            // Runs only after every registered component is Loaded; if a cycle is found, the
            // exception skips it.
            AfterLoaded(config);
        }

        /// <summary>
        /// Действия выполняющиеся после загрузки всей конфигурации
        /// </summary>
        /// <param name="config">Загруженная конфигурация</param>
        protected virtual void AfterLoaded(ICzgConfig config)
        {

        }
    }
}
