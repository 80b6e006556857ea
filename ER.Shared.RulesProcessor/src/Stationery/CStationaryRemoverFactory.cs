using HtmlAgilityPack;

namespace ER.Shared.RulesProcessor.Stationery
{
    /// <summary>
    /// Gives a stationery remover for an HTML body that carries stationery (a background image or
    /// colour of the page, Outlook's VML page background or theme); null for one without.
    /// </summary>
    public class CStationaryRemoverFactory
    {
        public CStationeryRemover Proceed(string strHtml)
        {
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(strHtml ?? string.Empty);
            return CStationeryRemover.HasStationery(document) ? new CStationeryRemover() : null;
        }
    }
}
