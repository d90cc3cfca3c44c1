/*
 * Subclasses the FFImageLoading CachedImage control, adding no members of its own.
 */
using FFImageLoading.Maui;

namespace jp.co.zenvilia.JukenKisoApp.Views.Extensions
{
    public class ExCachedImage : CachedImage
    {
        public ExCachedImage() : base() { }
    }
}
