/*
 * Derives from BaseLayout without adding HeaderPageLayout's header properties.
 */
namespace jp.co.zenvilia.JukenKisoApp.Views.Layouts.Base
{
    public class NoHeaderPageLayout : BaseLayout
    {
    }
}
