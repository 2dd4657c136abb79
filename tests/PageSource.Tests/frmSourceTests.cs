/*
 * Tests frmSource by setting pageSource, showing the form and reading its single RichTextBox. One
 * test checks that the text appears unchanged. The other clicks the first entry under the first
 * menu, then checks each character's colour. Only the bracketed values in the marked input may
 * come out red.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ASXDownloader;
using Xunit;

namespace PageSource.Tests
{
    public class frmSourceTests
    {
        [Fact]
        public void ShowsThePageSourceInTheBox()
        {
            string page = "<html>\n<body>\n<p>Hello</p>\n</body>\n</html>";
            using (frmSource form = new frmSource())
            {
                form.pageSource = page;
                form.Show();
                Assert.Equal(page, form.Controls.OfType<RichTextBox>().Single().Text);
            }
        }

        // Values in [ ] must end up red and nothing else; the brackets are not part of the page.
        const string PricePage =
            "<th scope=\"row\" class=\"row\">[BHP]</th>\n" +
            "<td class=\"last\">[41.20]&nbsp;</td>\n" +
            "<td class=\"change indicator\" nowrap>[+0.35]</td>\n" +
            "<td>[41.00]</td><td></td><td>[41.30]</td><td>[40.90]</td><td>[1200]</td><td>[9:59]</td>\n" +
            "<tr><td>go('optionCode=[BHPXA1]',1)</td><td>[1.10]</td><td>[1.20]</td><td>[1.30]</td><td>[1.40]</td>" +
            "<td>[1.50]</td><td>[1.60]</td><td>[1.70]</td><td>[1.80]</td></tr>\n" +
            "<tr><td>go('optionCode=[BHPXB2]',1)</td><td>[2.10]</td><td>[2.20]</td><td>[2.30]</td><td>[2.40]</td>" +
            "<td>[2.50]</td><td>[2.60]</td><td>[2.70]</td><td>[2.80]</td></tr>\n";

        /// <summary>
        /// The cases are a full price page, the same page with an unfinished optionCode row left
        /// uncoloured, and a page with no values.
        /// </summary>
        [Theory]
        [InlineData(PricePage)]
        [InlineData(PricePage + "<tr><td>go('optionCode=BHPXC3")]
        [InlineData("<html>\n<body>\n<p>No prices here</p>\n</body>\n</html>")]
        public void HighlightPriceFieldsColoursTheValuesOnly(string marked)
        {
            // Brackets are stripped for the page and only toggle inValue, so expected has one
            // character per page character: "[BHP]" gives "RRR".
            string page = marked.Replace("[", "").Replace("]", "");
            string expected = "";
            bool inValue = false;
            foreach (char c in marked)
            {
                if (c == '[' || c == ']')
                    inValue = c == '[';
                else
                    expected += inValue ? 'R' : '.';
            }

            using (frmSource form = new frmSource())
            {
                form.pageSource = page;
                form.Show();
                ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems[0].PerformClick();

                RichTextBox box = form.Controls.OfType<RichTextBox>().Single();
                string red = "";
                // Each character is selected alone to read its colour; comparing ToArgb avoids
                // Color equality also comparing names.
                for (int i = 0; i < page.Length; i++)
                {
                    box.Select(i, 1);
                    red += box.SelectionColor.ToArgb() == Color.Red.ToArgb() ? 'R' : '.';
                }
                Assert.Equal(expected, red);
            }
        }
    }
}
