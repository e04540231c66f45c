/*
 * Builds an SCL-style configuration object (Cid) from a device container. It first builds the data
 * type templates: it walks every sub-element of every IED, groups logical nodes, CDC-bearing DOs
 * and SDIs, and struct SDIs by type hash, and copies each group's first type id into the final
 * type of every member. It then emits one template per group, plus one enum type per distinct type
 * id. Only after that are the communication, header and IEDs packed and the namespaces attached.
 * The three hash maps are instance state that template generation fills and GenerateLNodeType
 * reads.
 */
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;
using IEC61850TreeModel.Intefaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class ICDFileGenerator
    {
        /// <summary>
        /// Set only by GenerateICD through the object initializer; every other method reads it.
        /// </summary>
        DevContainer container;
        /// <summary>
        /// Assigned in GetCid before GenerateDataTypeTemplates runs, because that method stores its
        /// new template object on it straight away.
        /// </summary>
        Cid Cid;

        public static Cid GenerateICD(DevContainer _container)
        {
            var generator = new ICDFileGenerator
            {
                container = _container
            };
            // RecalcParams runs before any hashing or packing, so everything read afterwards sees
            // the container after that call.
            _container.RecalcParams();
            return generator.GetCid();
        }

        private Cid GetCid()
        {
            Cid = new Cid();
            // Templates are built first, so the FinalType and FinalLnType values they assign are
            // already set when the IEDs are packed below.
            var dataTypeTemplates = GenerateDataTypeTemplates();
            if (container.Communication != null)
            {
                // The casts throw InvalidCastException if PackToCid returns an object of another
                // type.
                var comm = (CidCommunication)container.Communication.PackToCid();
                Cid.Communication = comm;
            }
            if (container.Header != null)
                Cid.Header = (CidHeader)container.Header.PackToCid();
            foreach (var ied in container.IEDs)
            {
                var cidIED = (CidIed)ied.PackToCid();
                Cid.AddIed(cidIED);
            }
            // The same object was already stored on Cid when template generation began; this
            // assignment repeats it.
            Cid.DataTypeTemplates = dataTypeTemplates;
            Cid.Namespaces = container.Namespaces;
            return Cid;
        }

        /// <summary>
        /// In each map, elements with equal keys form a group, and the first element stands for the
        /// whole group, both for the shared type id and for the single template entry.
        /// </summary>
        Dictionary<int, List<AnyLN>> lnClassMap = new Dictionary<int, List<AnyLN>>();
        /// <summary>
        /// A DO's key is its GetTypeHash(true). An SDI's key is its GetTypeHash(false), plus its
        /// Path hash when it is not a struct.
        /// </summary>
        Dictionary<int, List<BaseElement61850>> cdcMap = new Dictionary<int, List<BaseElement61850>>();
        Dictionary<int, List<SDI>> sdaMap = new Dictionary<int, List<SDI>>();

        private CidLNodeType GenerateLNodeType(AnyLN ln)
        {
            var res = new CidLNodeType
            {
                id = ln.LnType,
                lnClass = ln.LnClass
            };
            ln.SubElements.OfType<DO>().ToList().ForEach(dO =>
            {
                // Nothing is added to a DO's hash when cdcMap is built, so this plain hash is
                // exactly the DO's own key.
                var hash = dO.GetTypeHash(true);
                // DOs with an undefined CDC were left out of the grouping above, so they are
                // skipped here. Each list holds at least one element, so FirstOrDefault does not
                // yield null here.
                List<BaseElement61850> group;
                if (!cdcMap.TryGetValue(hash, out group))
                    return;
                var dotype = group.FirstOrDefault();
                CidDo cidDo = null;
                switch (dotype.Node61850Type)
                {
                    case Node61850Type.SDI:
                        cidDo = GenerateDo(dotype as SDI);
                        break;
                    case Node61850Type.DO:
                        cidDo = GenerateDo(dotype as DO);
                        break;
                }
                // The child is built from dO itself, keeping its own name and the FinalType copied
                // from its group. The group's first element only decides whether a child is added.
                if (cidDo != null)
                    res.AddChild(GenerateDo(dO));
            });
            return res;
        }

        private CidDo GenerateDo(DO dO)
        {
            return new CidDo
            {
                name = dO.Name,
                type = dO.FinalType
            };
        }

        private CidDo GenerateDo(SDI sdi)
        {
            return new CidDo
            {
                name = sdi.Name,
                type = sdi.FinalType
            };
        }

        private CidDoType GenerateDoType(DO dO)
        {
            var res = new CidDoType
            {
                id = dO.Type,
                cdc = dO.Cdc,
            };
            // SDI children are added before attributes, so sub-objects always precede plain data
            // attributes in the output, whatever their order in the tree.
            dO.SubElements.OfType<SDI>().ToList().ForEach(sdi =>
            {
                // A struct SDI becomes a Struct DA that uses its shared FinalType; any other SDI
                // becomes an SDO that keeps its own Type.
                if (sdi.IsStruct)
                    res.AddChild(GenerateDa(sdi));
                else
                    res.AddChild(GenerateSdo(sdi));
            });
            dO.SubElements.OfType<Attribute61850>().ToList().ForEach(dai =>
            {
                res.AddChild(GenerateDa(dai));
            });
            return res;
        }

        private CidDoType GenerateDoType(SDI sdi)
        {
            var res = new CidDoType
            {
                id = sdi.Type,
                cdc = sdi.Cdc,
            };
            sdi.SubElements.OfType<SDI>().ToList().ForEach(_sdi =>
            {
                if (_sdi.IsStruct)
                    res.AddChild(GenerateDa(_sdi));
                else
                    res.AddChild(GenerateSdo(_sdi));
            });
            sdi.SubElements.OfType<Attribute61850>().ToList().ForEach(dai =>
            {
                res.AddChild(GenerateDa(dai));
            });
            return res;
        }

        private CidDa GenerateDa(Attribute61850 attr)
        {
            var res = new CidDa
            {
                name = attr.Name,
                bType = attr.bType,
                type = attr.Type,
                valKind = attr.ValKind,
                fc = attr.Fc,
                dchg = attr.Dchg,
                qchg = attr.Qchg,
                dupd = attr.Dupd
            };
            return res;
        }

        /// <summary>
        /// Unlike the attribute overload, this sets no valKind and takes the group-wide FinalType
        /// rather than the element's own type.
        /// </summary>
        private CidDa GenerateDa(SDI sdi)
        {
            var res = new CidDa
            {
                name = sdi.Name,
                bType = BType.Struct,
                type = sdi.FinalType,
                fc = sdi.Fc,
                dchg = sdi.Dchg,
                qchg = sdi.Qchg,
                dupd = sdi.Dupd
            };
            return res;
        }

        private CidSdo GenerateSdo(SDI sdi)
        {
            var res = new CidSdo
            {
                name = sdi.Name,
                type = sdi.Type
            };
            return res;
        }

        private CidEnumType GenerateEnumType(EDAttribute attr)
        {
            var res = new CidEnumType
            {
                id = attr.Type,
            };
            // Each ValList key becomes the ord and each value becomes the text, in ValList's
            // enumeration order.
            res.AddChilds(attr.ValList.Select(x => new CidEnumVal
            {
                ord = x.Key,
                value = x.Value
            }));
            return res;
        }

        private CidDataTypeTemplates GenerateDataTypeTemplates()
        {
            var res = Cid.DataTypeTemplates = new CidDataTypeTemplates();

            // SelectMany is deferred, so the tree is walked only at the later ToList calls, after
            // UpdateAllSDIType has run, and walked again at each of them.
            var allSDO = container.IEDs.SelectMany(x => x.GetAllSubElements());

            SDI.UpdateAllSDIType(container);

            sdaMap.Clear();
            var struct_sdi = allSDO.OfType<SDI>().Where(x => x.IsStruct).ToList();
            struct_sdi.ForEach(sdi =>
            {
                var hash = sdi.GetTypeHash(false);
                if (sdaMap.ContainsKey(hash))
                    sdaMap[hash].Add(sdi);
                else
                    sdaMap.Add(hash, new List<SDI> { sdi });
            });
            sdaMap.ToList().ForEach(sda =>
            {
                // Example: struct SDIs typed A, B and C that share one hash all get FinalType A,
                // so only A's DA type is emitted.
                var sdi = sda.Value.First();
                sda.Value.ForEach(x =>
                {
                    x.FinalType = sdi.Type;
                });
            });

            cdcMap.Clear();
            var prepared_cdc = allSDO.OfType<ICdc>().Where(x => x.Cdc != CDCEnum.None).OfType<BaseElement61850>();
            var cdcList = prepared_cdc.ToList();
            cdcList.ForEach(sd =>
            {
                var typeHash = sd.GetTypeHash(sd is DO);
                var sdi = sd as SDI;
                // Example: a non-struct SDI with type hash 100 and Path hash 7 gets key 107. Equal
                // types at different paths therefore fall into separate groups.
                var hash = (typeHash + (sdi != null && !sdi.IsStruct ? sdi.Path.GetHashCode() : 0)).GetHashCode();
                if (cdcMap.ContainsKey(hash))
                    cdcMap[hash].Add(sd);
                else
                    cdcMap.Add(hash, new List<BaseElement61850> { sd });
            });
            cdcMap.ToList().ForEach(cdc =>
            {
                var sd = cdc.Value.First();
                // Every member, the first included, takes the first element's Type as its
                // FinalType.
                cdc.Value.OfType<ICdc>().ToList().ForEach(x => x.FinalType = (sd as ICdc).Type);
            });

            lnClassMap.Clear();
            var lns = allSDO.OfType<AnyLN>().ToList();
            lns.ForEach(ln =>
            {
                var hash = ln.GetTypeHash(true);
                if (lnClassMap.ContainsKey(hash))
                    lnClassMap[hash].Add(ln);
                else
                    lnClassMap.Add(hash, new List<AnyLN> { ln });
            });
            lnClassMap.ToList().ForEach(kvp =>
            {
                var ln = kvp.Value.First();
                // Logical nodes with equal hashes share the first node's LnType as FinalLnType,
                // and only that first node is emitted.
                kvp.Value.ToList().ForEach(x => x.FinalLnType = ln.LnType);
            });

            // Output order is LNode types first, then DO types, then DA types, then enum types.
            lnClassMap.ToList().ForEach(kvp =>
            {
                AnyLN ln = kvp.Value.First();
                res.AddChild(GenerateLNodeType(ln));
            });

            cdcMap.ToList().ForEach(cdc =>
            {
                var sd = cdc.Value.First();
                switch (sd.Node61850Type)
                {
                    case Node61850Type.SDI:
                        res.AddChild(GenerateDoType(sd as SDI));
                        break;
                    case Node61850Type.DO:
                        res.AddChild(GenerateDoType(sd as DO));
                        break;
                }
            });

            sdaMap.ToList().ForEach(sda =>
            {
                var sdi = sda.Value.First();
                res.AddChild(GenerateDaType(sdi));
            });

            // Only Enum, Dbpos and Tcmd attributes produce enum types.
            List<EDAttribute> enumList = allSDO.OfType<EDAttribute>().Where(x => ((x.bType == BType.Enum) || (x.bType == BType.Dbpos)) || x.bType == BType.Tcmd).ToList();
            var eTypeIdList = new List<string>();
            enumList.ForEach((EDAttribute attr) =>
            {
                // The first attribute seen with a given Type supplies the values. Later attributes
                // with the same Type are skipped even if their ValList differs.
                if (eTypeIdList.Contains(attr.Type))
                    return;
                eTypeIdList.Add(attr.Type);
                res.AddChild(GenerateEnumType(attr));
            });
            return res;
        }

        private CidDaType GenerateDaType(SDI sdi)
        {
            if (sdi == null) return null;
            // A non-struct SDI yields null, and that null would be passed to AddChild. The callers
            // here pass only the first member of an sdaMap group, and those groups were filtered
            // to IsStruct.
            if (!sdi.IsStruct)  return null;
            var res = new CidDaType
            {
                id = sdi.FinalType,
            };

            sdi.SubElements.OfType<SDI>().ToList().ForEach(x =>
            {
                res.AddChild(GenerateBDA(x));
            });
            sdi.SubElements.OfType<Attribute61850>().ToList().ForEach(x =>
            {
                res.AddChild(GenerateBDA(x));
            });
            return res;

        }

        /// <summary>
        /// This overload does not check IsStruct; every SDI child becomes a Struct BDA with its
        /// FinalType.
        /// </summary>
        private CidBda GenerateBDA(SDI sdi)
        {
            if (sdi == null) return null;
            var res = new CidBda
            {
                name = sdi.Name,
                bType = BType.Struct,
                type = sdi.FinalType,
            };
            return res;
        }

        private CidBda GenerateBDA(Attribute61850 attr)
        {
            if (attr == null) return null;
            // Unlike GenerateDa, the attribute BDA carries sAddr and omits fc, dchg, qchg and
            // dupd.
            var res = new CidBda
            {
                name = attr.Name,
                bType = attr.bType,
                type = attr.Type,
                sAddr = attr.sAddr,
                valKind = attr.ValKind,
            };
            return res;
        }
    }
}
