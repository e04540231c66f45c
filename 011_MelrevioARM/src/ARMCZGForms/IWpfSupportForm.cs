/*
 * Contract for a provider that exposes and creates a CzgDocumentViewBase form.
 */
using Melrevio.CZGForms;

namespace Melrevio.ARM.ARMCZGForms
{
    internal interface IWpfSupportForm
    {
        CzgDocumentViewBase Form { get; }
        CzgDocumentViewBase CreateForm();
    }
}
