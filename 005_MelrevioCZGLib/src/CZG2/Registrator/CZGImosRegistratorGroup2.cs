/*
 * Keeps this group's registrator events in step with the matrix inputs. The constructor subscribes
 * to five matrix events. Each handler finds the event tied to an input by reference comparison,
 * then inserts, removes, renames or moves it. An event's position is its input's index among the
 * matrix owner's inputs whose IsCPSignal is false, so inputs flagged as CP signals never hold an
 * event here. Every handler casts RegistratorEvents to CzgImosRegistratorEvent2, so any other
 * event type in the group makes Cast throw.
 */
using System;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Registrator
{
  [Serializable]
  class CzgImosRegistratorGroup2 : CzgRegistratorGroup2
  {
    /// <summary>
    /// Matrix whose row and input notifications drive this group; it is assigned and subscribed to
    /// only in the constructor.
    /// </summary>
    private CzgMatrix2 m_Matrix;
    public override string Title => Resources.CzgImosRegistratorGroup2_Title_Входы_матрицы;

    public CzgImosRegistratorGroup2(CzgRegistrator2 owner, LZGRegistratorGroup lzgRegGroup, CzgMatrix2 matrix) : base(owner, lzgRegGroup)
    {
      // Checked before subscribing, so a null matrix fails here rather than on the first event.
      m_Matrix = matrix ?? throw new ArgumentNullException(nameof(matrix));
      m_Matrix.RowAdded += m_Matrix_RowAdded;
      m_Matrix.RowRemoved += m_Matrix_RowRemoved;
      m_Matrix.ImosNameChanged += m_Matrix_ImosNameChanged;
      m_Matrix.RowMoved += m_Matrix_RowMoved;
      m_Matrix.DiscreteSignalParamOnChanged += M_MatrixOnDiscreteSignalParamOnChanged;
    }

    /// <summary>
    /// Reacts to an input switching between CP and non-CP: a newly non-CP input without an event
    /// gets one, and a newly CP input that has one loses it. Other combinations do nothing.
    /// </summary>
    private void M_MatrixOnDiscreteSignalParamOnChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
    {
      var registratorEvent = this.RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(regEvent => regEvent.Imos == e.Element);
      if (e.Element.IsCPSignal == false && registratorEvent == null)
      {
        // Index among non-CP inputs only: with inputs A (CP), B, C, the event for C is inserted at
        // position 1.
        var imosElements = e.Element.Owner.ImosList.Where(x => x.IsCPSignal == false).ToList();
        InsertRegistratorEvent(imosElements.IndexOf(e.Element), new CzgImosRegistratorEvent2(this, e.Element));
      }
      else if (e.Element.IsCPSignal && registratorEvent != null)
      {
        RemoveRegistratorEvent(registratorEvent);
        // Clears the input's back-reference so it no longer points at the removed event.
        e.Element.RegistratorEvent = null;
      }
    }

    /// <summary>
    /// Rows whose input is a CP signal get no event.
    /// </summary>
    private void m_Matrix_RowAdded(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
    {
      if (e.Element.Imos.IsCPSignal == false)
      {
        var imosElements = e.Element.Owner.ImosList.Where(x => x.IsCPSignal == false).ToList();
        InsertRegistratorEvent(imosElements.IndexOf(e.Element.Imos), new CzgImosRegistratorEvent2(this, e.Element.Imos));
      }
    }

    private void m_Matrix_RowRemoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
    {
      var registratorEvent = this.RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(regEvent => regEvent.Imos == e.Element.Imos);
      if (registratorEvent != null)
      {
        RemoveRegistratorEvent(registratorEvent);
        // The back-reference is cleared only when an event was found; inputs without one are left
        // untouched.
        e.Element.Imos.RegistratorEvent = null;
      }
    }

    private void m_Matrix_ImosNameChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
    {
      var registratorEvent = this.RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(regEvent => regEvent.Imos == e.Element);
      if (registratorEvent != null)
        registratorEvent.Name = e.Element.Name;
    }

    /// <summary>
    /// Recomputes the target position among non-CP inputs; a moved CP row has no event and is
    /// ignored.
    /// </summary>
    private void m_Matrix_RowMoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
    {
      var item = this.RegistratorEvents.Cast<CzgImosRegistratorEvent2>().FirstOrDefault(x => x.Imos == e.Element.Imos);
      if (item != null)
      {
        var imosElements = e.Element.Owner.ImosList.Where(x => x.IsCPSignal == false).ToList();
        MoveRegistratorEventTo(imosElements.IndexOf(e.Element.Imos), item);
      }
    }

    public override string GetPath()
    {
      return string.Format(CultureInfo.InvariantCulture, Resources.EventRecorderGroup, this.Title);
    }
  }
}
