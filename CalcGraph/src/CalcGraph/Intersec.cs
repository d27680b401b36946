/*
 * Finds where two sampled graphs cross inside a rectangular window and adds each crossing point to
 * a ListBox. When a graph's funkY is false, its X and Y arrays are swapped, and the window bounds
 * follow graf1.funkY. Comparisons therefore run on the second array as the dependent value, and
 * graf1's orientation decides how points are swapped back for display. intersecCalculation makes a
 * screening pass that can abort, then a listing pass that refines each crossing with
 * approximation. approximation resamples both expressions through Calculate, which evaluates each
 * value as an SQL SELECT against graph.sdf, while isPointOfContact drops places where the curves
 * only touch.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using ProbaSQL;

namespace CalcGraph
{
    public class Intersec
    {
        private const double NOTINIT = 8;

        private int Accuracy;   //Точност на изчисленията

        Graph graf1,        //Начала функция
                    graf2;  //Апроксимационна функция
        private double xMax,    //Максимална стойност по x
                       yMax,    //Максимална стойност по y
                       xMin,    //Мимимална стойност по x
                       yMin;    //Минимална стойност по y

        /// <summary>
        /// Set by the listing pass of intersecCalculation for each refined point and checked at its
        /// end to decide whether to show the no-intersection message.
        /// </summary>
        private bool isIntersection = false;    //Проверка дали се пресичат
        /// <summary>
        /// ChangeLanguage overwrites these English defaults at the end of the constructor; a key
        /// missing from the language table comes back as "!".
        /// </summary>
        private string mBox1 = "The two graphics intersects in this interval more than ";
        private string mBox1_1 = " times. Select another interval.";
        private string mBoxWarning = "Warning";
        private string mBox2x = "The two Functions do not intersect.";
        private string mBoxMessage = "Message";

        double[,] nachalniTochki = new double[10, 2];
        /// <summary>
        /// Crossings counted by the screening pass; another crossing found while it is already 5
        /// stops the calculation with the mBox1 warning.
        /// </summary>
        int index = 0;

        /// <summary>
        /// When gr1.funkY is false the X and Y bounds are exchanged, matching the array swap in
        /// intersecCalculation, so yMin/yMax bound the compared values. Example: xMin=-1, xMax=1,
        /// yMin=0, yMax=5 with funkY false gives this.xMin=0, this.xMax=5, this.yMin=-1,
        /// this.yMax=1.
        /// </summary>
        public Intersec(Graph gr1, Graph gr2, int Accuracy, double xMin, double xMax, double yMin, double yMax)
        {
            this.Accuracy = Accuracy;
            graf1 = gr1; graf2 = gr2;

            if (gr1.funkY)
            {
                this.xMax = xMax;
                this.xMin = xMin;
                this.yMin = yMin;
                this.yMax = yMax;
            }
            else
            {
                this.xMax = yMax;
                this.xMin = yMin;
                this.yMin = xMin;
                this.yMax = xMax;
            }
            ChangeLanguage();
        }

        /// <summary>
        /// Изчисляване на интересекция
        /// </summary>
        public void intersecCalculation(ListBox lbRef)
        {
            Cursor.Current = Cursors.WaitCursor;
            double[] y1, y2, x1; //Х1, х2 и у1 ще се ползват по-късно за апроксимацията
            // Each graph is oriented by its own funkY flag; y arrays hold the compared values and
            // x arrays the positions passed to approximation.
            if (graf1.funkY) { y1 = graf1.ArrY; x1 = graf1.ArrX; }
            else { y1 = graf1.ArrX; x1 = graf1.ArrY; }

            double[] x2;
            if (graf2.funkY) { y2 = graf2.ArrY; x2 = graf2.ArrX; }
            else { y2 = graf2.ArrX; x2 = graf2.ArrY; }

            //Проверка за допиране
            for (int i = 1; i < 240; i++)
            {
                // The screening pass covers indices 1..239, so both y arrays need at least 240
                // elements; a segment counts only when all four endpoints lie within [yMin, yMax].
                if (yMin <= y1[i - 1] && yMin <= y1[i] && yMax >= y1[i - 1] && yMax >= y1[i] && 
                    yMin <= y2[i - 1] && yMin <= y2[i] && yMax >= y2[i - 1] && yMax >= y2[i])
                {
                    // A crossing is a change in the order of the two curves between i-1 and i;
                    // equality at i-1 followed by a strict difference at i also counts, e.g. y1 =
                    // 2,3 and y2 = 2,1.
                    if ((y1[i - 1] >= y2[i - 1] && y1[i] < y2[i]) || (y1[i - 1] <= y2[i - 1] && y1[i] > y2[i]))
                    {
                        if (isPointOfContact(y1, y2, i))
                        {
                            continue;
                        }
                        // The check comes before the increment, so five crossings pass and the
                        // sixth aborts the whole calculation before anything is listed.
                        if (index >= 5)
                        {
                            MessageBox.Show(mBox1 + index.ToString(Globals.NFI) + mBox1_1, mBoxWarning,
                                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                        index++;
                    }
                }
            }

            int counter = 1;
            // The listing pass runs over all of graf1.ArrX; here the order must be strict at i-1
            // and equality is allowed at i, e.g. y1 = 1,2 and y2 = 3,2 is listed.
            for (int i = 1; i < graf1.ArrX.Length; i++)
            {
                if (yMin <= y1[i - 1] && yMin <= y1[i] && yMax >= y1[i - 1] && yMax >= y1[i] &&
                    yMin <= y2[i - 1] && yMin <= y2[i] && yMax >= y2[i - 1] && yMax >= y2[i])
                {
                    if ((y1[i - 1] > y2[i - 1] && y1[i] <= y2[i]) || (y1[i - 1] < y2[i - 1] && y1[i] >= y2[i]))
                    {
                        if (isPointOfContact(y1, y2, i))
                        {
                            continue;
                        }
                        // poz2 walks forward past segments where both curves are equal at both
                        // ends, so a stretch where they coincide becomes one range ending at poz2;
                        // at the last index poz2 stays i.
                        int poz2 = i;
                        while (poz2 < y1.Length - 1) // намиране на точката на пресичане
                        {
                            poz2++;
                            if ((y1[poz2 - 1] != y2[poz2 - 1]) || (y1[poz2] != y2[poz2]))
                                break;
                        }

                        isIntersection = true;
                        // The refinement range runs from i-1 to poz2 on each graph; y2[poz2] and
                        // y1[i-1] only feed the fallback midpoint.
                        double[] Pbuf = approximation(x1[i - 1], x1[poz2], x2[i - 1], x2[poz2], y2[poz2], y1[i - 1]);
                        // When graf1.funkY is false, Pbuf[0] lies on the swapped axis, so the
                        // coordinates are exchanged to print real x and y, each rounded to
                        // Accuracy decimals.
                        if (graf1.funkY)
                            lbRef.Items.Add( "P" + counter.ToString(Globals.NFI) + " x: " + Math.Round(Pbuf[0], Accuracy).ToString(Globals.NFI) 
                                + " y: " + Math.Round(Pbuf[1], Accuracy).ToString(Globals.NFI));
                        else
                            lbRef.Items.Add("P" + counter.ToString(Globals.NFI) + " x: " + Math.Round(Pbuf[1], Accuracy).ToString(Globals.NFI) 
                                + " y: " + Math.Round(Pbuf[0], Accuracy).ToString(Globals.NFI));

                        counter++;
                    }
                }
            }

            if (!isIntersection)
                MessageBox.Show(mBox2x, mBoxMessage, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Приближено намиране на точката на пресичане
        /// </summary>
        /// <param name="gr1X0"> Начало х за тази част графика 1</param>
        /// <param name="gr1X1"> Край х за тази част графика 1</param>
        /// <param name="gr2X0"> Начало х за тази част графика 2</param>
        /// <param name="gr2X1"> Край х за тази част графика 2</param>
        /// <param name="gr1Y0"> Начало у за тази част графика 1</param>
        /// <param name="gr1Y1"> Край у за тази част графика 1</param>
        /// <returns>Приближена точка на пресичане</returns>
        private double[] approximation(double gr1X0, double gr1X1, double gr2X0, double gr2X1, double gr1Y0, double gr1Y1)
        {
            // The fallback result is the midpoint of graph 1's x range and the mean of the two y
            // values; it is kept if the fine grid shows no change of order.
            double[] buf = new double[2];
            buf[0] = (gr1X0 + gr1X1) / 2;
            buf[1] = (gr1Y1 + gr1Y0) / 2;

            #region Inicialization
            double tmp;
            //guard, от по малко към по голямо
            if (gr1X0 > gr1X1)
            {
                tmp = gr1X1;
                gr1X1 = gr1X0;
                gr1X0 = tmp;
            }

            //guard, от по малко към по голямо
            if (gr2X0 > gr2X1)
            {
                tmp = gr2X1;
                gr2X1 = gr2X0;
                gr2X0 = tmp;
            }

            // N becomes the first i for which range/i drops below 0.001, otherwise it stays 100
            // with h = range/100. Example: range 0.05 gives N = 51, h ≈ 0.00098; range 1 gives N =
            // 100, h = 0.01; range 0 gives N = 1, h = 0.
            int N = 100;
            double h = 1;
            for (int i = 1; i <= N; i++)
            {
                h = (gr1X1 - gr1X0) / i;
                if (h < 0.001)
                {
                    N = i;
                    h = (gr1X1 - gr1X0) / N;
                    break;
                }
                h = (gr1X1 - gr1X0) / N;
            }

            // Both grids step by graph 1's h from their own lower ends; the last point is x0 +
            // (N-1)h, one step short of the upper end.
            double[] x1 = new double[N];
            double[] x2 = new double[N];
            x1[0] = gr1X0; x2[0] = gr2X0;
            for (int i = 1; i < x1.Length; i++)
            {
                x1[i] = x1[i - 1] + h;
                x2[i] = x2[i - 1] + h;
            }

            double[] F = Calculate(graf1.FunctionToCalculate, x1);
            double[] G = Calculate(graf2.FunctionToCalculate, x2);
            #endregion Inicialization

            for (int i = 1; i < F.Length; i++)
            {
                // The first change of order between F and G returns graph 2's sample just after
                // it; with N = 1 the loop does not run and the fallback is returned.
                if ((F[i - 1] >= G[i - 1] && F[i] < G[i]) || (F[i - 1] <= G[i - 1] && F[i] > G[i]))
                {
                    buf[0] = x2[i];
                    buf[1] = G[i];
                    return buf;
                }
            }
            return buf;
        }

        /// <summary>
        /// Изчислява функцията за всяка стойност от масива
        /// </summary>
        /// <param name="sExpression">Функцията която да ползвам</param>
        /// <param name="arr">Масива от числа, с които да заместя Х-а</param>
        public double[] Calculate(string sExpression, double[] arr)
        {
            // graph.sdf is expected beside the executing assembly; one connection serves every
            // value in arr.
            string dirName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            string connString = "Data Source = " + dirName + "\\graph.sdf";
            SqlCeConnection conn = new SqlCeConnection(connString);

            SqlCeCommand cmd = new SqlCeCommand();
            cmd.Connection = conn;
            double[] outArr = new double[arr.Length];

            try
            {
                conn.Open();
                for (int i = 0; i < arr.Length; i++)
                {
                    try
                    {
                        // Every "#x" is replaced by the value formatted with Globals.NFI. The
                        // leading space stops a negative value after a minus sign from forming
                        // "--", which SQL reads as a comment start; for example "1-#x" with -2
                        // becomes "1- -2".
                        cmd.CommandText = "SELECT " + sExpression.Replace("#x", " " + arr[i].ToString(Globals.NFI)) + " FROM calc_table";
                        SqlCeDataReader dr = cmd.ExecuteReader();
                        // Only the first row of calc_table is read; with no row, the element keeps
                        // its default 0.
                        if (dr.Read())
                        {
                            if (!Convert.IsDBNull(dr.GetValue(0)))
                            {
                                // A comma in the value's string form is changed to a dot before
                                // parsing with Globals.NFI, and the result is rounded to 7
                                // decimals.
                                string sAsString = dr.GetValue(0).ToString().Replace(",", ".");
                                outArr[i] = Math.Round(double.Parse(sAsString, Globals.NFI), 7);
                            }
                            else
                                outArr[i] = 0;
                        }
                        dr.Dispose();
                    }
                    catch (SqlCeException)
                    {
                        // A failure on one value does not stop the loop; the remaining values are
                        // still evaluated.
                        outArr[i] = 123456;  //индикатор за направен SQL Exception
                    }
                }
                return outArr;
            }
            catch (SqlCeException)
            {
                // If the connection cannot be opened, the whole result is null rather than a
                // partial array.
                return null;
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
            }
        }

        /// <summary>
        /// Проверка дали пресичанията са в точка на конткат на двете функции (ако са и двете успоредни на абисцисната ос)
        /// </summary>
        /// <param name="graf1"> Първа функция</param>
        /// <param name="graf2"> Втора функция</param>
        /// <param name="i"> Индекс от кой наква ще се търси (последователни Y координати)</param>
        /// <returns>true - ако е точка на контакт</returns>
        private bool isPointOfContact(double[] graf1, double[] graf2, int i)
        {
            // Scans from i+1 past points where both arrays are equal. It returns true if the first
            // unequal point has the same order as at i-1, meaning the curves met and separated on
            // the same side. Example: graf1 = 2,1,2 and graf2 = 1,1,1 with i = 1 gives true. A
            // reversed order or running past the end gives false.
            int j = i;
            while (true)
            {
                j++;
                if (graf1[i - 1] > graf2[i - 1])
                {
                    if (graf1.Length > j && graf1[j] == graf2[j])
                        continue;
                    else
                        if (graf1.Length > j && graf1[j] > graf2[j])
                            return true;
                }
                else if (graf1[i - 1] <= graf2[i - 1])
                {
                    if (graf1.Length > j && graf1[j] == graf2[j])
                        continue;
                    if (graf1.Length > j && graf1[j] < graf2[j])
                        return true;
                }
                break;
            }
            return false;
        }

        /// <summary>
        /// Language files are looked for in a Languages folder inside the parent of the executing
        /// assembly's directory. Each lookup rereads language.xml and loads the language assembly;
        /// this class's keys use "G-2-", and the caption key is shared under "G-1-".
        /// </summary>
        private void ChangeLanguage()
        {
            string dirName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            dirName = Path.GetDirectoryName(dirName);

            string dirLangDLL = dirName + @"\Languages\";
            string pref = "G-2-";

            mBox1 = Languages.GetFromStringTable(dirLangDLL, pref + "mBox1");
            mBox1_1 = Languages.GetFromStringTable(dirLangDLL, pref + "mBox1_1");
            mBoxWarning = Languages.GetFromStringTable(dirLangDLL, pref + "mBoxWarning");
            mBox2x = Languages.GetFromStringTable(dirLangDLL, pref + "mBox2x");
            mBoxMessage = Languages.GetFromStringTable(dirLangDLL, "G-1-mBoxMessage");
        }
    }
}
