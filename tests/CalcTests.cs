using System;
using System.Windows.Forms;
using Calc;
using Xunit;

namespace Tests
{
    public class CalcTests : IDisposable
    {
        private readonly Form form;

        public CalcTests()
        {
            form = Start();
        }

        private static Form Start()
        {
            CalcMain calc = new CalcMain();
            Suite.Show(calc);
            return calc;
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private CalcMain Calc { get { return (CalcMain)form; } }

        private void Press(params string[] keys)
        {
            foreach (string key in keys) Suite.Click(form, key);
        }

        [Fact]
        public void Arithmetic_gives_the_running_and_final_result()
        {
            Press("but1", "but2", "butplus", "but3");
            Assert.Equal("12+", Calc.StatementText);
            Press("butmult");
            Assert.Equal("15", Calc.MResultText);
            Press("but2", "butres");
            Assert.Equal("18", Calc.ResultText);
        }
    }
}
