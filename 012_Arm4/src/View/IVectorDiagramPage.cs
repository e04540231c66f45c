/*
 * Page that can be told its vectors have changed.
 */
namespace Arm4.View
{
    interface IVectorDiagramPage
    {
        void NotifyVectorsChanged();
    }
}
