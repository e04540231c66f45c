/*
 * Generic view-model base that keeps a typed Owner, assigned by the constructor and hidden from
 * property browsers.
 */
using System.ComponentModel;
using Melrevio.CZGWpfPresentation.Commands;

namespace Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose
{
    public class ViewModelBase<T> : Melrevio.CZGWpfPresentation.ViewModels.ViewModelBase where T : class
    {
        [Browsable(false)]public T Owner;
        public ViewModelBase(T owner)
        {
            Owner = owner;
        }

    }
}
