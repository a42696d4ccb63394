using System;
using System.Globalization;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Multilingual
{
    /// <summary>
    /// {multilang:Translate 'text'} gives the text's translation for the current UI culture from
    /// AppResources, or the text itself where there is none.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        static readonly ResourceManager resmgr = new ResourceManager("Multilingual.AppResources", typeof(TranslateExtension).Assembly);

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return resmgr.GetString(Text, CultureInfo.CurrentUICulture) ?? Text;
        }
    }
}
