using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Markup;
using System.Windows.Media;

namespace PlainLister
{
    public class FontFamilyToNameConverter : IValueConverter
    {
        /// <summary>
        /// Shows the family name in the culture's language, otherwise its Source. It also sets the
        /// wait cursor on every call.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            var fontFamily = value as FontFamily;
            var currentLang = System.Windows.Markup.XmlLanguage.GetLanguage(culture.IetfLanguageTag);
            // A missing language yields a default pair whose Value is null, which triggers the
            // fallback. A value that is not a FontFamily (null while loading) gives null.
            return fontFamily?.FamilyNames.FirstOrDefault(o => o.Key == currentLang).Value
                ?? fontFamily?.Source;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only.
            throw new NotSupportedException();
        }
    }
}
