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
    }
}
