/*
 * Supplies the font list and the current font for font selection. Its static fields read the
 * application's main window and its "ListText" TextBox, so both must exist before the first
 * instance is created.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PlainLister
{
    class MainWindowViewModel
    {
        /// <summary>
        /// Static initializers run once, when the type is first used, so they capture whichever
        /// window is MainWindow at that moment.
        /// </summary>
        private static Window mainwin = Application.Current.MainWindow;
        private static TextBox textBox = mainwin.FindName("ListText") as TextBox;

        public IEnumerable<FontFamily> FontList { get; set; }
        public FontFamily SelectFont { get; set; }

        public MainWindowViewModel()
        {
            // This throws if no element named "ListText" exists or it is not a TextBox, because
            // the cast then leaves textBox null.
            SelectFont = textBox.FontFamily;
            FontList = Fonts.SystemFontFamilies;
        }
    }
}
