/*
 * Matrix inputs block in its flex form: the constructor gives it its own resource name and element
 * type and sets IsFlex. Users cannot copy it. Copy builds an empty instance and then transfers the
 * base properties together with Labels and Word.
 */
namespace LogicEditor.Graph.LogicElements
{
    using System;
    using System.Drawing;
    using Melrevio.CZGLib;

    /// <summary>
    /// Блок входов для матриц
    /// </summary>
    [Serializable]
    public class FlexMatrixInputs : MatrixInputs
    {
        #region Public Constructors

        /// <summary>
        /// Создает новый <see cref="FlexMatrixInputs"/>.
        /// </summary>
        public FlexMatrixInputs(Point location, Size boxsize)
            : base(location, boxsize)
        {
            Name = Melrevio.CZGLib.Properties.Resources.FlexMatrixInputsElementName;
            ElementType = ElementType.FlexMatrixInputs;
            IsFlex = true;
        }

        public override bool ParamsEqual(LogicalElement element)
        {
            // Equality also requires the other element to be a FlexMatrixInputs, so a plain
            // MatrixInputs with equal parameters does not match.
            return element is FlexMatrixInputs && base.ParamsEqual(element);
        }

        #endregion Public Constructors

        public override bool CanBeCopiedByUser => false;

        #region Public Methods

        public override LogicSchemeObject Copy()
        {
            // A zero location and size are used because CopyPropertiesTo fills in the actual
            // values.
            var result = new FlexMatrixInputs(Point.Empty, Size.Empty);
            CopyPropertiesTo(result);
            // Labels and Word are assigned directly after CopyPropertiesTo.
            result.Labels = Labels;
            result.Word = Word;
            return result;
        }

        #endregion Public Methods
    }
}
