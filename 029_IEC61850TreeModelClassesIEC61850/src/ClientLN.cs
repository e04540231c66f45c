/*
 * Models a ClientLN entry, which refers to a logical node by six string attributes: access point,
 * prefix, LN class, LN instance, IED name and LD instance. Each attribute is stored in a
 * Parameter<string> created with a verifier from Veryfyers, and the public properties read and
 * write that parameter's Value. GetClientLn fills a new node from a CidClientLN, UpdateProperties
 * exposes the six values as editable properties, and PackToCid copies them back into a
 * CidClientLN. CreateParams must run before anything else touches the properties.
 */
#region

using System;
using System.Xml;
using IEC61850;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850.Types;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

#endregion

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class ClientLN : BaseElement61850
    {
        /// <summary>
        /// These fields stay null until CreateParams runs. Until then, any property below throws a
        /// NullReferenceException when it dereferences its parameter.
        /// </summary>
        public Parameter<string> ApRefParam, PrefixParam, LnClassParam, LnInstParam, IedNameParam, LdInstParam;

        public string ApRef
        {
            get { return ApRefParam.Value; }
            set { ApRefParam.Value = value; }
        }

        public string Prefix
        {
            get { return PrefixParam.Value; }
            set { PrefixParam.Value = value; }
        }

        public string LnClass
        {
            get { return LnClassParam.Value; }
            set { LnClassParam.Value = value; }
        }

        public string LnInst
        {
            get { return LnInstParam.Value; }
            set { LnInstParam.Value = value; }
        }

        public string IedName
        {
            get { return IedNameParam.Value; }
            set { IedNameParam.Value = value; }
        }

        public string LdInst
        {
            get { return LdInstParam.Value; }
            set { LdInstParam.Value = value; }
        }

        /// <summary>
        /// Each parameter starts as an empty string with its own verifier, and gets a Name that
        /// matches the property it backs. The empty defaults matter: UpdateProperties calls
        /// ApRef.GetType() and similar, which would throw if a value were null.
        /// </summary>
        private void CreateParams()
        {
            ApRefParam = CreateParameter("", Veryfyers.tAccessPointName);
            ApRefParam.Name = "ApRef";
            PrefixParam = CreateParameter("", Veryfyers.tPrefix);
            PrefixParam.Name = "Prefix";
            LnClassParam = CreateParameter("", Veryfyers.tLNClassEnum);
            LnClassParam.Name = "LnClass";
            LnInstParam = CreateParameter("", Veryfyers.tLNInstOrEmpty);
            LnInstParam.Name = "LnInst";
            IedNameParam = CreateParameter("", Veryfyers.tIEDName);
            IedNameParam.Name = "IedName";
            LdInstParam = CreateParameter("", Veryfyers.tLDInst);
            LdInstParam.Name = "LdInst";
        }

        public ClientLN()
            : base(Node61850Type.ClientLN)
        {
            // CreateParams must come first, because UpdateProperties reads every property while it
            // registers them.
            CreateParams();
            UpdateProperties();
        }

        /// <summary>
        /// The copy constructor makes fresh parameters and then copies the source values into them.
        /// </summary>
        public ClientLN(ClientLN node)
            : base(node)
        {
            CreateParams();
            UpdateProperties();
            // The values are assigned after UpdateProperties. This still shows up in the property
            // list, because each registered getter is a lambda that reads the current value when
            // it is called.
            ApRef = node.ApRef;
            Prefix = node.Prefix;
            LnClass = node.LnClass;
            LnInst = node.LnInst;
            IedName = node.IedName;
            LdInst = node.LdInst;
        }

        /// <summary>
        /// The object initializer runs after the parameterless constructor, so these setters write
        /// into parameters that already exist. elem is dereferenced without a check, so a null
        /// argument throws a NullReferenceException.
        /// </summary>
        public static ClientLN GetClientLn(CidClientLN elem)
        {
            var node = new ClientLN
                {
                    Desc = elem.desc,
                    ApRef = elem.apRef,
                    Prefix = elem.prefix,
                    LnClass = elem.lnClass,
                    LnInst = elem.lnInst,
                    IedName = elem.iedName,
                    LdInst = elem.ldInst
                };
            return node;
        }

        /// <summary>
        /// Registers one editable property for each attribute. Each setter lambda casts the
        /// incoming object to string and reports false instead of throwing if the cast or the
        /// assignment fails. For example, a boxed int 5 raises InvalidCastException and yields
        /// false, while null casts successfully to a null string. The type argument is taken from
        /// the value at registration time, so it is always string.
        /// </summary>
        public override void UpdateProperties()
        {
            base.UpdateProperties();

            AddReplaceProperty(new PropParameter
                                   (this, "ApRef",
                                    o =>
                                        {
                                            try
                                            {
                                                ApRef = (string) o;
                                            }
                                            catch
                                            {
                                                return false;
                                            }
                                            return true;
                                        },
                                    () => ApRef,
                                    ApRef.GetType()));

            AddReplaceProperty(new PropParameter
                                   (this, "Prefix",
                                    o =>
                                        {
                                            try
                                            {
                                                Prefix = (string) o;
                                            }
                                            catch
                                            {
                                                return false;
                                            }
                                            return true;
                                        },
                                    () => Prefix,
                                    Prefix.GetType()));

            AddReplaceProperty(new PropParameter
                                   (this, "LnClass",
                                    o =>
                                        {
                                            try
                                            {
                                                LnClass = (string) o;
                                            }
                                            catch
                                            {
                                                return false;
                                            }
                                            return true;
                                        },
                                    () => LnClass,
                                    LnClass.GetType()));

            AddReplaceProperty(new PropParameter
                                   (this, "LnInst",
                                    o =>
                                        {
                                            try
                                            {
                                                LnInst = (string) o;
                                            }
                                            catch
                                            {
                                                return false;
                                            }
                                            return true;
                                        },
                                    () => LnInst,
                                    LnInst.GetType()));

            AddReplaceProperty(new PropParameter
                                   (this, "IedName",
                                    o =>
                                        {
                                            try
                                            {
                                                IedName = (string) o;
                                            }
                                            catch
                                            {
                                                return false;
                                            }
                                            return true;
                                        },
                                    () => IedName,
                                    IedName.GetType()));

            AddReplaceProperty(new PropParameter
                                   (this, "LdInst",
                                    o =>
                                        {
                                            try
                                            {
                                                LdInst = (string) o;
                                            }
                                            catch
                                            {
                                                return false;
                                            }
                                            return true;
                                        },
                                    () => LdInst,
                                    LdInst.GetType()));
        }

        /// <summary>
        /// Creates an empty CidClientLN with no XmlElement, fills it through the overload below,
        /// and returns the new object itself rather than the overload's return value.
        /// </summary>
        public override CidBase PackToCid()
        {
            var res = new CidClientLN((XmlElement) null);
            PackToCid(res);
            return res;
        }

        public override CidBase PackToCid(CidBase cid)
        {
            // Accepts only a CidClientLN and throws ArgumentException for any other type,
            // including null. The six attributes are copied first, and then the base class packs
            // the fields it handles.
            var temp = cid as CidClientLN;
            if (temp == null)
                throw new ArgumentException();

            temp.apRef = ApRef;
            temp.prefix = Prefix;
            temp.lnClass = LnClass;
            temp.lnInst = LnInst;
            temp.iedName = IedName;
            temp.ldInst = LdInst;
            return base.PackToCid(cid);
        }
    }
}
