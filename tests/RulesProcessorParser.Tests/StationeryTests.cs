/*
 * Checks that the stationery remover strips page-level background decoration from an HTML message
 * while keeping the rest of the content.
 */
using ER.Shared.RulesProcessor.Stationery;
using Xunit;

namespace RulesProcessorParser.Tests
{
    public class StationeryTests
    {
        [Fact]
        public void Remover_TakesOutPageBackgroundsVmlAndTheme()
        {
            string strHtml = "<html><head><link rel=themeData href=\"x.thmx\"><link rel=File-List href=\"f.xml\">"
                + "<style><!--\nbody\n\t{background-image:url(cid:bg.jpg); font-family:Arial;}\np.a {background:red;}\n--></style></head>"
                + "<body background=\"cid:bg.jpg\" bgcolor=\"#ffffcc\" style=\"background-color:#ffc; color:#000\" lang=EN>"
                + "<!--[if gte vml 1]><v:background fillcolor=\"#fc0\"><v:fill type=\"frame\" src=\"cid:bg.jpg\"/></v:background><![endif]-->"
                + "<p class=a>Hello</p></body></html>";

            // The factory's Proceed returns a remover whose own Proceed gives the cleaned HTML.
            // The theme link, body background attributes, background style properties and VML
            // background block go, while the p.a rule keeps its background.
            string strResult = new CStationaryRemoverFactory().Proceed(strHtml).Proceed(strHtml);

            Assert.Equal("<html><head><link rel=File-List href=\"f.xml\">"
                + "<style><!--\nbody\n\t{ font-family:Arial;}\np.a {background:red;}\n--></style></head>"
                + "<body style=\"color:#000\" lang=EN><p class=a>Hello</p></body></html>", strResult);
            // With nothing left to remove, the factory returns null instead of a remover.
            Assert.Null(new CStationaryRemoverFactory().Proceed(strResult));
        }
    }
}
