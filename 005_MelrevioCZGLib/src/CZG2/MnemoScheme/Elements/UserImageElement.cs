/*
 * Wraps an image loaded from a chosen file: setting ImagePath goes through ReloadImage, which
 * replaces the element's image and records both the full path and its file name.
 */
using System;
using System.Drawing;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using System.IO;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Пользовательский изображение
    /// </summary>
    [Serializable]
    public class UserImageElement : SchemeElementWithImage
    {
        private string _imagepath;

        public string ImagePath
        {
            get { return _imagepath; }
            set
            {
                // The image is loaded from the new path before the field is stored.
                ReloadImage(value);
                _imagepath = value;
            } 
        }

        public string ImageFileName { get; set; } //только для сохранения

        public override string Description
        {
            get { return Resources.UserImageElement; }
        }

        public UserImageElement()
            : base(new UserImage())
        {
            // Starts with an empty path and loads no file until ImagePath or ReloadImage is used.
            _imagepath = string.Empty;
        }

        public SchemeElementImage GetImage()
        {
            return Image;
        }
        /// <summary>
        /// Перезагружает изображение из файла
        /// </summary>
        /// <param name="fileName"></param>
        public void ReloadImage(string fileName)
        {
            var image = new UserImage(fileName);
            ChangeImage(image);
            _imagepath = fileName;
            // ImageFileName keeps only the last path segment, so a path ending in \img\a.bmp
            // yields a.bmp.
            ImageFileName = Path.GetFileName(_imagepath);
        }

        protected override void LoadPropertiesFrom(MnemoSchemeElement element)
        {
            base.LoadPropertiesFrom(element);
            var userImageElement = (UserImageElement) element;
            if (userImageElement == null)
                return;
            // Going through the setter loads the image file again for the clone, so it gets a new
            // UserImage rather than the source's.
            ImagePath = userImageElement.ImagePath; 
        }
    }
}
