/*
 * Base dialog that holds the LineSettings being edited; assigning a non-null value calls the
 * LoadProperties hook, and derived forms override the empty load and save hooks.
 */
using System.Windows.Forms;

namespace Melrevio.Gate.Forms
{
    public class PortPropertiesBase : Form
    {
        protected LineSettings _lineSettings;

        public LineSettings LineSettings
        {
            get
            {
                return _lineSettings;
            }
            set
            {
                _lineSettings = value;
                // Assigning null skips loading and leaves the controls unchanged.
                if (_lineSettings != null)
                    LoadProperties();
            }
        }

        protected virtual void LoadProperties()
        {
        }

        protected virtual void SaveProperties()
        {
        }
    }
}
