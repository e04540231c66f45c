/*
 * Shows an external picture: the file name given to the constructor is stored read-only and handed
 * to a UserFigure as the only shape, with zero padding and stroke thickness 2.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
    [global::System.Serializable]
    public class UserImage : SchemeElementImage
    {
        private readonly string _filename;


        public string ImagePath
        {
            get { return _filename; }
        }


        public UserImage(string fileName)
            : base(1)
        {
            _filename = fileName;
        }

        /// <summary>
        /// Leaves _filename null, so ImagePath returns null and DefineShapes passes null to
        /// UserFigure.
        /// </summary>
        public UserImage()
            : base(1)
        {
        }


        protected override Padding DefinePadding()
        {
            return new Padding(0, 0, 0, 0);
        }


        protected override System.Collections.Generic.IEnumerable<Shape> DefineShapes(int stateIndex)
        {
            yield return
                new PathShape(
                    new Figures.UserFigure(_filename)
                ) { StrokeThickness = 2 };
        }
    }
}
