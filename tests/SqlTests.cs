/*
 * Checks through xunit how expressions from the calculator and the plotter are answered by the SQL
 * Server CE database. Each calculation opens calc.sdf in the suite's copy of the IFDCalc folder
 * and returns either the engine's result or its error text, as a string. Numeric results are
 * parsed and rounded so that floating results compare exactly. The plotter's Graph, reached
 * through the extern alias, is checked for how it answers expressions the engine refuses.
 */
extern alias graph;
using System;
using Calc;
using Xunit;
using Graph = graph::CalcGraph.Graph;

namespace Tests
{
    /// <summary>
    /// Statements as the calculator and the plotter send them, answered on the built databases as
    /// SQL Server CE answers them.
    /// </summary>
    public class SqlTests
    {
        private static string Calculate(string expression)
        {
            // A new DBCal is made for each expression, on the database the suite copied from the
            // install folder.
            return new DBCal("Data Source = " + Suite.In("IFDCalc") + @"\calc.sdf").Calculate(expression);
        }

        private static double Number(string expression)
        {
            // Parsing uses the program's own number format, and rounding to six places lets log(e)
            // compare equal to 1 despite float error.
            return Math.Round(double.Parse(Calculate(expression), ProbaSQL.Globals.NFI), 6);
        }

        [Fact]
        public void Values_and_functions_as_SQL_Server_CE_names_them()
        {
            Assert.Equal("8", Calculate("2.000+3.000*2.000"));
            // Integer operands divide as integers, so 7/2 gives 3, while 7.000/2.000 keeps the
            // fraction, 3.5.
            Assert.Equal("3", Calculate("7/2"));
            Assert.Equal("3.5", Calculate("7.000/2.000"));
            Assert.Equal(1, Number("log((2.718281828459045))"));
            Assert.Equal(3, Number("log10((1000.000))"));
            Assert.Equal(1, Number("cot(pi()/4)"));
            Assert.Equal(1024, Number("power(2.000,10.000)"));
            Assert.Equal(4, Number("sqrt((16.000))"));
            Assert.Equal(3, Number("ABS((-3.000))"));
            Assert.Equal(0.5, Number("sin((pi()/180)*(30.000))"));
            Assert.Equal(Math.Round(Math.PI / 2, 6), Number("asin((1.000))"));
            Assert.Equal(Math.Round(Math.PI, 6), Number("acos((-1.000))"));
            Assert.Equal(Math.Round(Math.PI / 4, 6), Number("atan((1.000))"));
        }

        [Fact]
        public void Errors_give_DBCals_messages()
        {
            Assert.Equal("Division by zero.", Calculate("1/0"));
            Assert.Equal("Division by zero.", Calculate("5.000/(2.000-2.000)"));
            Assert.Equal("Invalid argument for the function 'log'.", Calculate("log((0.000))"));
            Assert.Equal("Invalid argument for the function 'sqrt'.", Calculate("sqrt((-1.000))"));
            Assert.Equal("Invalid argument for the function 'asin'.", Calculate("asin((2.000))"));
            Assert.Equal("Invalid argument for the function 'acos'.", Calculate("acos((-1.500))"));
            Assert.Equal("Overflow: the result is out of range.", Calculate("1E308*10.000"));
            Assert.Equal("Invalid argument for the function 'power'.", Calculate("power(0.000,-1.000)"));
            // An incomplete expression gives an empty string, not a message.
            Assert.Equal("", Calculate("5+"));
        }

        [Fact]
        public void A_point_the_engine_refuses_is_skipped_by_the_plotter()
        {
            Assert.Equal("123456", Graph.Calculate("1/0"));
            Assert.Equal("123456", Graph.Calculate("log( -1)"));
            Assert.Equal("2", Graph.Calculate("sqrt( 4)"));
            Assert.True(Graph.formulaCheck("log(#x)"));
            // formulaCheck accepts log(#x) but rejects 1/(#x-#x), whose denominator is zero for
            // every value.
            Assert.False(Graph.formulaCheck("1/(#x-#x)"));
        }
    }
}
