/*
 * Shows one ActiveWaitForm status window at a time, with a message and a progress bar. CreateForm
 * shows it modeless, and CreateShowDialogForm shows it modal, blocking until the window closes.
 * Each create call stores its new window in _form. ChangeStatus, CloseStatus, CloseForm and
 * DisplayExitButton then act on that latest window. Closing the window re-enables the parent form
 * passed to CreateForm.
 */
using System;
using System.Windows.Forms;
using Melrevio.ARMLib.StatusShowForm;
using Melrevio.ARMLib.Terminals;
using Melrevio.UUtils;


namespace Melrevio.ARMLib.StatusFormManager
{
   public class StatusFormManager: IDisposable
   {

      /// <summary>
      /// Replaced by every create call; an earlier window is not closed here.
      /// </summary>
      private ActiveWaitForm _form;

      private Form parentForm;

      /// <summary>
      /// The terminal argument is not kept.
      /// </summary>
      public StatusFormManager( BaseTerminal owner)
      {

      }

      public void Dispose()
      {
         if (_form != null)
         {	
			_form.Close();
			_form.Dispose();
         }
      }
      public void CreateForm(string statusMessage, Form _parentForm = null)
      {
         _form = new ActiveWaitForm(0, statusMessage);
         _form.FormClosed += new FormClosedEventHandler(_form_FormClosed);
         parentForm = _parentForm;
         _form.ControlBox = true;
         _form.Show();
         _form.Run();
      }
      /// <summary>
      /// RunWithTimeout counts one tick per second up to duration, then closes the window and calls
      /// timedOutCallback.
      /// </summary>
      public void CreateForm(int duration, string statusMessage, Form _parentForm = null, Action timedOutCallback = null)
      {
          _form = new ActiveWaitForm(duration, statusMessage, timedOutCallback);
          parentForm = _parentForm;
          _form.FormClosed += new FormClosedEventHandler(_form_FormClosed);
          _form.ControlBox = true;
          _form.Show();            
          _form.RunWithTimeout();
      }
		
      public void CreateShowDialogForm(int duration, string statusMessage)
      {
         _form = new ActiveWaitForm(duration, statusMessage);
         _form.FormClosed += new FormClosedEventHandler(_form_FormClosed);
         _form.ControlBox = true;
         _form.RunWithTimeout();
		   // ShowDialog blocks here. With no control box, the window ends only by its countdown or
		   // by a close from elsewhere.
		   _form.ControlBox = false;                
		   _form.ShowDialog();
      }

      public void CreateShowDialogForm(string statusMessage)
      {
         _form = new ActiveWaitForm(0, statusMessage);
         _form.FormClosed += new FormClosedEventHandler(_form_FormClosed);
         _form.ControlBox = true;
         _form.Run();
		 _form.ControlBox = false;                
         _form.ShowDialog();
      }


      void _form_FormClosed(object sender, FormClosedEventArgs e)
      {
         if (parentForm != null)
            parentForm.Enabled = true;
      }

      public void ChangeStatus(string statusMessage)
      {
         if (_form != null)
         {
            _form.StatusMessage = statusMessage;
         }
      }

      public void CloseStatus()
      {
         if (_form != null)
         {
            // Hide leaves the window alive, so FormClosed does not fire and the parent form is not
            // re-enabled.
            _form.Hide();            
         }
      }

      public void CloseForm()
      {
         if (_form != null)
         {
            _form.InvokeControlAction( f => f.Close());
         }
      }

      public bool DisplayExitButton
      {
         set
         {
            _form.ControlBox = value;
         }
      }
   }
}
