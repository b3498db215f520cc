using System;
using System.Drawing;
using System.Windows.Forms;
using cbar;
using Xunit;

namespace CyroLia.Tests
{
    public class CBarTests
    {
        [Fact]
        public void Smoke()
        {
            CBar bar = new CBar();
            Assert.True(bar.Enabled);
        }
    }
}
