using System.Windows.Controls;
using Melrevio.ARMLib.Terminals;
using Syrotec.WpfLibrary.ViewModels;

namespace Syrotec.WpfLibrary.Views
{
  /// <summary>
  /// Базовый класс для визуализации модели терминала.
  /// </summary>
  public class ArmWpfViewBase : UserControl, IWpfViewBase
  {
    /// <summary>
    /// Модель данных.
    /// </summary>
    protected IArmViewModel viewModel;

    /// <summary>
    /// Визуализирует модель.
    /// </summary>
    /// <param name="terminal">Данные о состоянии устройства.</param>
    public virtual void Initialize(BaseTerminal terminal)
    {
      // A view model from CreateViewModel wins; otherwise one already set as DataContext (for
      // example from XAML) is reused.
      viewModel = CreateViewModel() ?? DataContext as IArmViewModel;
      // With no view model the terminal is ignored and the later Uninitialize and UpdateView calls
      // do nothing.
      if (viewModel == null) return;
      viewModel.Terminal = terminal;
      viewModel.Initialize(terminal);
      DataContext = viewModel;
    }

    /// <summary>
    /// Освобождает занятые ресурсы.
    /// </summary>
    public void Uninitialize()
    {
      if (viewModel == null) return;
      // DataContext is cleared before the terminal is dropped, so bindings stop reading it first.
      DataContext = null;
      viewModel.Terminal = null;
    }

    /// <summary>
    /// Обновляет информацию в визуализации модели.
    /// </summary>
    public virtual void UpdateView()
    {
      if (viewModel != null)
      {
        // Only asks for a redraw; the view model itself is not re-read here.
        InvalidateVisual();
      }
    }

    /// <summary>
    /// Создает модель данных.
    /// </summary>
    /// <returns>Ссылка на созданную визуализацию модели.</returns>
    public virtual IArmViewModel CreateViewModel()
    {
      // Returning null by default makes Initialize fall back to the existing DataContext.
      return null;
    }
  }
}
