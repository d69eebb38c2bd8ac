using System.Windows.Forms;
using AITB.UI;
using Xunit;

namespace Tests
{
    public class BenchmarkTests : AppTest
    {
        [Fact]
        public void SphereMenuRunsBfoAndPrintsTheResult()
        {
            using (var form = new Form1())
            {
                Field<ToolStripMenuItem>(form, "sphereToolStripMenuItem").PerformClick();
                var text = form.richTextBox.Text;
                Assert.Contains("Optimzation done.", text);
            }
        }
    }
}
