// Part of the SQL Server CE stand-in: the functions as SQL Server CE names them, registered with
// SQLite. log is the natural logarithm, log10 the common one. A function whose argument is outside
// its domain (log of a non-positive number, sqrt of a negative, asin or acos beyond +-1, cot of 0),
// or whose result is out of range for arguments in its domain (power(10, 400)), records the error
// that SQL Server CE would raise, and the command raises it.
using System;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal abstract class SqlCeFunctions : SqliteFunction
    {
        [ThreadStatic] internal static SqlCeException Failed;
        private static bool registered;

        internal static void Register()
        {
            if (registered) return;
            foreach (Type type in typeof(SqlCeFunctions).GetNestedTypes(System.Reflection.BindingFlags.NonPublic))
                RegisterFunction(type);
            registered = true;
        }

        protected abstract double Eval(double[] a);

        public override object Invoke(object[] args)
        {
            string name = ((SqliteFunctionAttribute)Attribute.GetCustomAttribute(GetType(), typeof(SqliteFunctionAttribute))).Name;
            bool overflow = false;
            try
            {
                double[] a = new double[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i] == null || args[i] is DBNull) return DBNull.Value;
                    a[i] = Convert.ToDouble(args[i], CultureInfo.InvariantCulture);
                }
                double result = Eval(a);
                if (!double.IsNaN(result) && !double.IsInfinity(result)) return result;
            }
            catch (OverflowException)
            {
                overflow = true;
            }
            catch (Exception)
            {
            }
            if (Failed == null)
                Failed = overflow ? new SqlCeException(SqlCeError.Overflow, "The result of " + name + " is out of range.", name)
                    : new SqlCeException(SqlCeError.FunctionArgument, "The function " + name + " has no value for its argument.", name);
            return DBNull.Value;
        }

        [SqliteFunction(Name = "log", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Log : SqlCeFunctions { protected override double Eval(double[] a) { return Math.Log(a[0]); } }

        [SqliteFunction(Name = "log10", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Log10 : SqlCeFunctions { protected override double Eval(double[] a) { return Math.Log10(a[0]); } }

        [SqliteFunction(Name = "sqrt", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Sqrt : SqlCeFunctions { protected override double Eval(double[] a) { return Math.Sqrt(a[0]); } }

        [SqliteFunction(Name = "power", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class Power : SqlCeFunctions
        {
            // Only 0 to a negative power is outside the domain; any other infinite power overflows.
            protected override double Eval(double[] a)
            {
                double result = Math.Pow(a[0], a[1]);
                if (double.IsInfinity(result) && a[0] != 0) throw new OverflowException();
                return result;
            }
        }

        [SqliteFunction(Name = "pi", Arguments = 0, FuncType = FunctionType.Scalar)]
        private class Pi : SqlCeFunctions { protected override double Eval(double[] a) { return Math.PI; } }

        [SqliteFunction(Name = "sin", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Sin : SqlCeFunctions { protected override double Eval(double[] a) { return Math.Sin(a[0]); } }

        [SqliteFunction(Name = "cos", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Cos : SqlCeFunctions { protected override double Eval(double[] a) { return Math.Cos(a[0]); } }

        [SqliteFunction(Name = "tan", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Tan : SqlCeFunctions { protected override double Eval(double[] a) { return Math.Tan(a[0]); } }

        [SqliteFunction(Name = "cot", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Cot : SqlCeFunctions { protected override double Eval(double[] a) { return 1 / Math.Tan(a[0]); } }

        [SqliteFunction(Name = "asin", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Asin : SqlCeFunctions { protected override double Eval(double[] a) { return Math.Asin(a[0]); } }

        [SqliteFunction(Name = "acos", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Acos : SqlCeFunctions { protected override double Eval(double[] a) { return Math.Acos(a[0]); } }

        [SqliteFunction(Name = "atan", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Atan : SqlCeFunctions { protected override double Eval(double[] a) { return Math.Atan(a[0]); } }
    }
}
