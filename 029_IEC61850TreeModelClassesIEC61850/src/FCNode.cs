/*
 * Bare tree element of node type FC, adding nothing to its base.
 */
using IEC61850.Cid;
using IEC61850TreeModel.Enums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class FCNode : BaseElement61850
    {
        public FCNode() : base(Node61850Type.FC) { }
    }
}
