/*
 * Models an authentication element as five boolean options (none, password, weak, strong,
 * certificate), each stored in a Parameter<bool>. By default none is on and the rest are off. It
 * can be built from a CidAuthentication, exposes the options as editable property-grid entries,
 * and packs them back into a CidAuthentication. In both directions the model's certificate flag
 * maps to the CID's certificates field. Its Name is fixed.
 */
using System;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    class Authentication : BaseElement61850
    {
        /// <summary>
        /// The name is constant and the setter discards any assigned value, so renaming has no
        /// effect.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Authentication";
            }

            set
            {

            }
        }

        public Parameter<bool> noneParam;
        public Parameter<bool> passwordParam;
        public Parameter<bool> weakParam;
        public Parameter<bool> strongParam;
        public Parameter<bool> certificateParam;
        public bool none
        {
            get
            {
                return noneParam.Value;
            }
            set
            {
                noneParam.Value = value;
            }
        }
        public bool password
        {
            get
            {
                return passwordParam.Value;
            }
            set
            {
                passwordParam.Value = value;
            }
        }
        public bool weak
        {
            get
            {
                return weakParam.Value;
            }
            set
            {
                weakParam.Value = value;
            }
        }
        public bool strong
        {
            get
            {
                return strongParam.Value;
            }
            set
            {
                strongParam.Value = value;
            }
        }
        public bool certificate
        {
            get
            {
                return certificateParam.Value;
            }
            set
            {
                certificateParam.Value = value;
            }
        }
        /// <summary>
        /// The parameters must be created before UpdateProperties, whose getter delegates and
        /// GetType calls read them.
        /// </summary>
        public Authentication()
            : base(Node61850Type.Authentication)
        {
            noneParam = base.CreateParameter<bool>(true);
            passwordParam = base.CreateParameter<bool>(false);
            weakParam = base.CreateParameter<bool>(false);
            strongParam = base.CreateParameter<bool>(false);
            certificateParam = base.CreateParameter<bool>(false);
            UpdateProperties();
        }
        /// <summary>
        /// Chains to the parameterless constructor so the parameters and property entries exist,
        /// then overwrites the defaults from the CID element. The entries still show the new values
        /// because their delegates read the live parameters.
        /// </summary>
        public Authentication(CidAuthentication elem)
            : this()
        {
            none = elem.none;
            password = elem.password;
            weak = elem.weak;
            strong = elem.strong;
            certificate = elem.certificates;
        }

        /// <summary>
        /// Registers each option through AddReplaceProperty with a success-reporting setter and a
        /// getter. Because it is declared without override, a call made through a BaseElement61850
        /// reference reaches the base method, not this one.
        /// </summary>
        public void UpdateProperties()
        {
            base.UpdateProperties();
            AddReplaceProperty(new PropParameter(this, "none",
                o =>
                {
                    // Unboxing o throws for anything but a boxed bool, such as the string "false"
                    // or null, and the catch reports that as false. The other four setters repeat
                    // this pattern.
                    try
                    {
                        none = (bool)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                },
                () => none, none.GetType()));
            AddReplaceProperty(new PropParameter(this, "password",
                o =>
                {
                    try
                    {
                        password = (bool)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                },
                () => password, password.GetType()));
            AddReplaceProperty(new PropParameter(this, "weak",
                o =>
                {
                    try
                    {
                        weak = (bool)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                },
                () => weak, weak.GetType()));
            AddReplaceProperty(new PropParameter(this, "strong",
                o =>
                {
                    try
                    {
                        strong = (bool)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                },
                () => strong, strong.GetType()));
            AddReplaceProperty(new PropParameter(this, "certificate",
                o =>
                {
                    try
                    {
                        certificate = (bool)o;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                },
                () => certificate, certificate.GetType()));
        }

        /// <summary>
        /// Static factory, equivalent to calling the CidAuthentication constructor directly.
        /// </summary>
        public static Authentication GetAuthentication(CidAuthentication elem)
        {
            Authentication authentication = new Authentication(elem);
            return authentication;
        }

        /// <summary>
        /// Starts from a new CidAuthentication built with a null argument and fills it through the
        /// overload below.
        /// </summary>
        public override CidBase PackToCid()
        {
            var auth = new CidAuthentication(null);
            return PackToCid(auth);
        }

        /// <summary>
        /// Rejects any cid that is not a CidAuthentication, null included, with ArgumentException.
        /// It copies the five flags, then lets the base PackToCid finish the same object.
        /// </summary>
        public override CidBase PackToCid(CidBase cid)
        {
            CidAuthentication authentication = cid as CidAuthentication;
            if (authentication == null) throw new ArgumentException();
            authentication.none = none;
            authentication.password = password;
            authentication.weak = weak;
            authentication.strong = strong;
            // The model's certificate maps to the CID's plural certificates field, mirroring the
            // mapping in the CID constructor.
            authentication.certificates = certificate;
            return base.PackToCid(authentication);
        }
    }
}
