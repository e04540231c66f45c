/*
 * Composite quality attribute built from five child attributes: validity, detailQual, source, test
 * and operatorBlocked. They are added in that order and all take the functional constraint given
 * to the parent. The copy constructor rebuilds each child through that child's own copy
 * constructor. PackToCid writes only the parent's own DAI fields.
 */
using System;
using IEC61850;
using IEC61850.Cid;
using IEC61850TreeModel.Enums;
using MementoMaster.Classes;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class AttributeQuality : SDAttribute
    {
        /// <summary>
        /// Field initialisers run on every construction, copying included, so these default
        /// children exist before either constructor body runs; the copy constructor replaces them.
        /// </summary>
        AttributeValidity attr_validity = new AttributeValidity(Validity.Good)
        {
            Name = "validity"
        };
        AttributeSourсe attr_source = new AttributeSourсe(Source.Process)
        {
            Name = "source"
        };
        AttributeBool attr_test = new AttributeBool(false)
        {
            Name = "test"
        };
        AttributeBool attr_operatorBlocked = new AttributeBool(false)
        {
            Name = "operatorBlocked"
        };
        AttributeDetailQual attr_detailQual = new AttributeDetailQual()
        {
            Name = "detailQual"
        };
        public AttributeQuality(CidEnums.FCEnum fc = default(CidEnums.FCEnum))
            : base()
        {
            Name = "Quality";
            AddAttribute(attr_validity);
            AddAttribute(attr_detailQual);
            AddAttribute(attr_source);
            AddAttribute(attr_test);
            AddAttribute(attr_operatorBlocked);
            // One chained assignment gives all five children the same FC. With no argument, fc is
            // the enum's default value.
            attr_validity.Fc = attr_detailQual.Fc = attr_source.Fc = attr_test.Fc = attr_operatorBlocked.Fc = fc;
            UpdateProperties();
        }
        public AttributeQuality(AttributeQuality attr) : base(attr)
        {
            Name = "Quality";
            // Each child is rebuilt from the source's child and stored back in its field, so later
            // references use the added copy rather than the default made by the initialiser.
            AddAttribute(attr_validity = new AttributeValidity(attr.attr_validity));
            AddAttribute(attr_detailQual = new AttributeDetailQual(attr.attr_detailQual));
            AddAttribute(attr_source = new AttributeSourсe(attr.attr_source));
            AddAttribute(attr_test = new AttributeBool(attr.attr_test));
            AddAttribute(attr_operatorBlocked = new AttributeBool(attr.attr_operatorBlocked));
            // The FC comes from attr.Fc, the source parent, not from the source's children.
            attr_validity.Fc = attr_detailQual.Fc = attr_source.Fc = attr_test.Fc = attr_operatorBlocked.Fc = attr.Fc;
            UpdateProperties();
        }
        public override BaseElement61850 Clone()
        {
            var clone = new AttributeQuality(this);
            return clone;
        }
        /// <summary>
        /// Accepts only a CidDai and throws ArgumentException for null or any other type. It fills
        /// in name, ix, valKind and sAddr, then returns the same object.
        /// </summary>
        public override CidBase PackToCid(CidBase cid)
        {
            CidDai dai = cid as CidDai;
            if (dai == null) throw new ArgumentException();
            dai.name = Name;
            dai.ix = Ix;
            dai.valKind = ValKind;
            dai.sAddr = sAddr;
            return dai;
        }

    }
}
