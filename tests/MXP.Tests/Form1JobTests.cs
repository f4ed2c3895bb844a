using Xunit;
using MXP_A5_VB2010;

namespace MXP.Tests
{
    public class Form1JobTests
    {
        [Fact]
        public void InitKernel_StartsTheKernelAndFillsTheDefaults()
        {
            using var ui = new Form1Driver();
            ui.InitKernel();
            Assert.Contains(ui.Messages, m => m.Contains("Kernel Load Success"));
            Assert.Equal("500000", ui.Text("Abs_Positon"));
            ui.WaitFor("Readstatus_M00", "Disabled");
        }
    }
}
