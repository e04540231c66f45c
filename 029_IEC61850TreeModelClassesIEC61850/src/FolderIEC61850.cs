/*
 * Folder element that packs itself into a whole Cid document and reports MMS_FcdaExtRef and
 * MMS_Fcda changes through four events. The tree calls the ElementAdded and ElementRemoving
 * overrides, while the two On methods let callers raise the parameter and path events.
 */
using System;
using System.Collections.Generic;
using IEC61850TreeModel.Enums;
using IEC61850.Cid;
using System.Xml;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class FolderIEC61850 : BaseElement61850
    {
        public event EventHandler FcdaExtRefAdded;
        public event EventHandler FcdaParameterChanged;
        public event EventHandler FcdaExtRefRemoved;
        public event EventHandler FcdaPathChanged;

        public FolderIEC61850() : base(Node61850Type.Folder) { }

        public override CidBase PackToCid()
        {
            return PackToCid(new Cid());
        }

        public override CidBase PackToCid(CidBase cid)
        {
            Cid cidDoc = cid as Cid;
            // Only a Cid document is accepted. The base class fills it, and its result is
            // returned.
            if (cidDoc == null) { throw new System.ArgumentException(); }
            CidBase cidBase = base.PackToCid(cidDoc);
            
            return cidBase;

        }

        public override void Save(XmlDocument document, XmlElement xmlElement)
        {
            // Each save packs a fresh Cid and writes it under the given element.
            PackToCid().Save(document, xmlElement);
        }

        public override void ElementAdded(BaseElement61850 node)
        {
            base.ElementAdded(node);
            // Fires after the base handling, with the added element as sender. Other element types
            // raise nothing.
            if (node is MMS_FcdaExtRef)
                FcdaExtRefAdded?.Invoke(node, EventArgs.Empty);
        }

        public void OnFcdaParameterChanged(MMS_Fcda fcda)
        {
            FcdaParameterChanged?.Invoke(fcda, EventArgs.Empty);
        }

        public override void ElementRemoving(BaseElement61850 node)
        {
            // Removing any other element reports each MMS_FcdaExtRef beneath it, one event per
            // element, so listeners see every reference that leaves with the subtree.
            base.ElementRemoving(node);
            MMS_FcdaExtRef extRef = node as MMS_FcdaExtRef;
            if (extRef != null)
            {
                FcdaExtRefRemoved?.Invoke(extRef, EventArgs.Empty);
            }
            else
            {
                IEnumerable<MMS_FcdaExtRef> extrefs = node.GetAllSubElements<MMS_FcdaExtRef>();
                foreach (var item in extrefs)
                {
                    FcdaExtRefRemoved?.Invoke(item, EventArgs.Empty);
                }
            }

        }

        public void OnFcdaPathChanged(MMS_Fcda fcda)
        {
            FcdaPathChanged?.Invoke(fcda, EventArgs.Empty);
        }
    }
}
