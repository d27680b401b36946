/*
 * Drives the graph plotter: a formula entered in the function panel is drawn by butDraw into one
 * of the curves in the grafika array, whose sampled ArrX and ArrY values the tests check alongside
 * rendered pixels. At the default range of -5 to 5 on each axis over 240 pixels, one unit is 24
 * pixels and pixel 120 is the origin, which is where the pixel positions in the tests come from.
 * Scale, Settings, View, Intersections and Zoom change that shared state, and each test starts
 * from a new GarneBex that is disposed at the end.
 */
extern alias graph;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using GarneBex = graph::CalcGraph.GarneBex;
using Graph = graph::CalcGraph.Graph;

namespace Tests
{
    /// <summary>The graph plotter, started and used as its window joins the curves.</summary>
    public class GraphTests : IDisposable
    {
        private readonly GarneBex plotter;

        public GraphTests()
        {
            plotter = new GarneBex();
            Suite.Show(plotter);
        }

        public void Dispose()
        {
            plotter.Dispose();
        }

        /// <summary>
        /// Casts whatever Suite.Get returns for that member name to T.
        /// </summary>
        private T Get<T>(string field)
        {
            return (T)Suite.Get(plotter, field);
        }

        private Graph Curve(int i)
        {
            return Get<Graph[]>("grafika")[i];
        }

        /// <summary>
        /// Opens the function panel, types the formula, confirms it and presses Plot inside
        /// Modal.Run, so any dialog raised while drawing gets the given answers; the returned Modal
        /// holds their messages.
        /// </summary>
        private Modal Plot(string formula, params Action<Form>[] answers)
        {
            Suite.Menu(plotter, "miSetFunction");
            Get<TextBox>("tbFunction").Text = formula;
            Suite.Click(plotter, "butFuncOK");
            return Modal.Run(() => Suite.Click(plotter, "butDraw"), answers);
        }

        /// <summary>The curve crosses the x axis at these x values, to a pixel's width.</summary>
        private static void AssertZeros(Graph curve, params double[] expected)
        {
            // A zero is counted where consecutive samples change sign, placed midway between their
            // x values and allowed one StepX either way; a sample of exactly 0 counts as
            // non-negative, so a curve that starts at y = 0 adds no zero there.
            List<double> zeros = new List<double>();
            for (int i = 1; i < curve.ArrY.Length; i++)
                if (curve.ArrY[i - 1] < 0 != curve.ArrY[i] < 0)
                    zeros.Add((curve.ArrX[i - 1] + curve.ArrX[i]) / 2);
            Assert.Equal(expected.Length, zeros.Count);
            for (int i = 0; i < zeros.Count; i++)
                Assert.InRange(zeros[i], expected[i] - curve.StepX, expected[i] + curve.StepX);
        }

        /// <summary>
        /// Opens the scale panel, ticks chBoxMastab so the typed ranges apply, and enters x from, x
        /// to, y from, y to and the grid step, in that order.
        /// </summary>
        private void Scale(string x1, string x2, string y1, string y2, string grid)
        {
            Suite.Click(plotter, "butMastab");
            Get<CheckBox>("chBoxMastab").Checked = true;
            Get<TextBox>("textBox2").Text = x1;
            Get<TextBox>("textBox3").Text = x2;
            Get<TextBox>("textBox4").Text = y1;
            Get<TextBox>("textBox5").Text = y2;
            Get<TextBox>("tbGridStep").Text = grid;
            Suite.Click(plotter, "butOK");
        }

        private void Mouse(string handler, int x, int y)
        {
            // Calls the form's mouse handler with the form as sender, as a real press would.
            Suite.Call(plotter, handler, plotter, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        private Bitmap Picture()
        {
            // Renders the form into a 240 by 240 bitmap so that single pixels of the plot can be
            // checked.
            Bitmap picture = new Bitmap(240, 240);
            plotter.DrawToBitmap(picture, new Rectangle(0, 0, 240, 240));
            return picture;
        }

        [Fact]
        public void Start_shows_the_default_function_and_the_captions()
        {
            // The panel starts with sin(#x), and the function list holds 13 entries with the
            // second selected.
            Assert.Equal("sin(#x)", Get<TextBox>("tbFunction").Text);
            Button plot = Get<Button>("butDraw");
            Assert.Equal("Plot", plot.Text);
            Assert.True(Suite.Draws(plot, Rectangle.Inflate(plot.ClientRectangle, -4, -4)));
            Assert.Equal("View Functions", Get<MenuItem>("miView").Text);
            Assert.Equal(13, Get<ComboBox>("cbMathFunc").Items.Count);
            Assert.Equal(1, Get<ComboBox>("cbMathFunc").SelectedIndex);
            Assert.NotNull(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\GarneBex"));
        }

        [Fact]
        public void Plot_draws_sine_through_zero_and_pi()
        {
            Plot("sin(#x)");
            AssertZeros(Curve(0), -Math.PI, 0, Math.PI);
            // Sample 158 lies at x = (158 - 120) / 24, about 1.58, near pi/2, so sin rounds to 1,
            // and its pixel one unit up at row 96 is red.
            Assert.Equal(1, Math.Round(Curve(0).ArrY[158], 2));
            Color at = Picture().GetPixel(158, 120 - 24);
            Assert.Equal(Color.Red.ToArgb(), at.ToArgb());
            Plot("100*#x");
            Assert.Equal(Color.Red.ToArgb(), Picture().GetPixel(120, 116).ToArgb());
        }

        [Fact]
        public void Function_panel_takes_the_function_list_the_x_key_and_f_of_y()
        {
            // After the list choice and button1 the text reads sqrt(#x, and the test adds the
            // closing bracket.
            Suite.Menu(plotter, "miSetFunction");
            Get<TextBox>("tbFunction").Text = "";
            Get<ComboBox>("cbMathFunc").SelectedIndex = 10;
            Suite.Click(plotter, "button1");
            Get<TextBox>("tbFunction").Text += ")";
            Assert.Equal("sqrt(#x)", Get<TextBox>("tbFunction").Text);
            Get<RadioButton>("rbFunkY").Checked = true;
            // Colour entry 2 gives Blue.
            Get<ComboBox>("cbColors").SelectedIndex = 2;
            Suite.Click(plotter, "butFuncOK");
            Suite.Click(plotter, "butDraw");
            Assert.False(Curve(0).funkY);
            Assert.Equal(Color.Blue, Curve(0).Clr);
            // Drawn as a function of y, the samples run down the rows: row 24 is y = 5 - 1 = 4,
            // and sqrt 4 = 2.
            Assert.Equal(2, Math.Round(Curve(0).ArrX[120 - 96], 2));
            Assert.Equal(123456, Curve(0).ArrX[239]);
        }

        [Fact]
        public void Power_takes_its_arguments_with_the_caret()
        {
            // Zeros of x² - 4 at -2 and 2 show that power takes the expression written with ^
            // inside it.
            Plot("power(#x^2)-4");
            AssertZeros(Curve(0), -2, 2);
        }

        [Fact]
        public void At_most_five_curves_and_a_refused_formula_has_its_message()
        {
            // Five curves are accepted; the sixth is refused with a message answered OK, and so is
            // a formula missing its closing bracket.
            foreach (string f in new[] { "#x", "2*#x", "3*#x", "4*#x", "5*#x" }) Plot(f);
            Modal full = Plot("6*#x", Modal.OK);
            Assert.Equal("The maximum number of functions to be drawn is: 5.", full.Messages[0]);
            Modal wrong = Plot("sin(#x", Modal.OK);
            Assert.Equal("The Input Formula is incorrect.", wrong.Messages[0]);
        }

        [Fact]
        public void Scale_sets_the_ranges_and_its_limits_give_messages()
        {
            Plot("sin(#x)");
            // Over 0 to 10 the first sample is x = 0, where sin is 0 with no sign change, so only
            // pi, 2 pi and 3 pi count as zeros.
            Scale("0", "10", "-2", "2", "1");
            Assert.Equal(0, Curve(0).ArrX[0]);
            AssertZeros(Curve(0), Math.PI, 2 * Math.PI, 3 * Math.PI);
            // The limits: a range of 3000 exceeds 2000, a grid step of 0.1 is too small, an empty
            // field gives the grid step message, and a range of 0.002 is refused only when the
            // plot repaints, hence the Refresh inside Modal.Run.
            Modal big = Modal.Run(() => Scale("-1500", "1500", "-5", "5", "100"), Modal.OK);
            Assert.Equal("The scale exceeds 2000. Set a smaller scale.", big.Messages[0]);
            Modal grid = Modal.Run(() => Scale("-5", "5", "-5", "5", "0.1"), Modal.OK);
            Assert.Equal("The Grid's step is too small.", grid.Messages[0]);
            Modal empty = Modal.Run(() => Scale("", "10", "-2", "2", "1"), Modal.OK);
            Assert.Equal("Grid step value is incorrect.", empty.Messages[0]);
            Modal zoom = Modal.Run(() => { Scale("-0.001", "0.001", "-5", "5", "1"); plotter.Refresh(); }, Modal.OK);
            Assert.Equal("You can not zoom more", zoom.Messages[0]);
            // Over 2 to 12 a unit is still 24 pixels, so the vertical line x = 5 for f(y) = 5 lies
            // at column (5 - 2) * 24 = 72, and row 60 is y = 2.5.
            Scale("2", "12", "-5", "5", "1");
            Suite.Menu(plotter, "miSetFunction");
            Get<TextBox>("tbFunction").Text = "5";
            Get<RadioButton>("rbFunkY").Checked = true;
            Suite.Click(plotter, "butFuncOK");
            Suite.Click(plotter, "butDraw");
            Assert.Equal(Curve(1).Clr.ToArgb(), Picture().GetPixel(72, 60).ToArgb());
            // The default key puts the fields back to -5 and 5.
            Suite.Click(plotter, "butDefolt");
            Assert.Equal("-5", Get<TextBox>("textBox2").Text);
            Assert.Equal("5", Get<TextBox>("textBox5").Text);
        }

        [Fact]
        public void Zoom_to_a_dragged_box_then_back_and_forward()
        {
            Plot("sin(#x)");
            // Dragging from pixel (120, 96) to (168, 120) marks x from 0 to 2 and y from 1 to 0;
            // the new range shows in the fields at once, but the samples change only when the form
            // repaints.
            Suite.Click(plotter, "butZoom");
            Mouse("Form1_MouseDown", 120, 96);
            Mouse("Form1_MouseUp", 168, 120);
            Assert.Equal("0.004", Get<TextBox>("textBox2").Text);
            Assert.Equal("1.996", Get<TextBox>("textBox3").Text);
            plotter.Refresh();
            Assert.Equal(0.004, Curve(0).ArrX[0]);
            // Back returns to the previous range, and Fore to the zoomed one.
            Suite.Click(plotter, "butBack");
            Assert.Equal("-5", Get<TextBox>("textBox2").Text);
            Suite.Click(plotter, "butFore");
            Assert.Equal("0.004", Get<TextBox>("textBox2").Text);
        }

        [Fact]
        public void Mouse_read_out_shows_while_pressed()
        {
            // Pixel (24, 216) is x = -5 + 1 and y = 5 - 9, both -4; the read-out shows the two
            // values on two lines, its lower half must paint, and it hides on release.
            Mouse("Form1_MouseDown", 24, 216);
            Label readOut = Get<Label>("labMouse");
            Assert.True(readOut.Visible);
            Assert.Equal("-3.9992,\r\n-4.0072", readOut.Text);
            Assert.True(Suite.Draws(readOut, new Rectangle(0, readOut.Height / 2, readOut.Width, readOut.Height / 2)));
            Mouse("Form1_MouseUp", 24, 216);
            Assert.False(readOut.Visible);
        }

        [Fact]
        public void Settings_set_colours_grid_and_their_limits()
        {
            // Back colour entry 0 is White and grid colour entry 1 is Black, and a dynamic grid
            // distance of 10 is raised to 20 with a message. The grid pixel at column 48 turns
            // white once the grid is switched off, and the default key restores a black
            // background.
            Suite.Click(plotter, "butSet");
            Get<ComboBox>("cbBackColor").SelectedIndex = 0;
            Get<ComboBox>("cbGridColor").SelectedIndex = 1;
            Get<TextBox>("tbDinamicGridStep").Text = "10";
            Modal small = Modal.Run(() => Suite.Click(plotter, "butSetOK"), Modal.OK);
            Assert.Equal("The minimal grid distance can not be 10, so it is automaticlly changed to the minimal distance possible: 20", small.Messages[0]);
            Assert.Equal(Color.White, plotter.BackColor);
            Assert.Equal(Color.Black.ToArgb(), Picture().GetPixel(48, 1).ToArgb());
            Suite.Click(plotter, "butSet");
            Get<CheckBox>("chBoxGridOnOff").Checked = false;
            Suite.Click(plotter, "butSetOK");
            Assert.Equal(Color.White.ToArgb(), Picture().GetPixel(48, 1).ToArgb());
            Suite.Click(plotter, "butSetDefolt");
            Assert.Equal(Color.Black, plotter.BackColor);
        }

        [Fact]
        public void Dynamic_grid_box_switches_the_grid()
        {
            // With the scale from -5 to 5, column 72 is x = -2; unticking the dynamic grid box
            // must change that pixel.
            Scale("-5", "5", "-5", "5", "2");
            Bitmap statical = Picture();
            Get<CheckBox>("chboxDinGrid").Checked = false;
            Bitmap dynamical = Picture();
            Assert.NotEqual(statical.GetPixel(72, 10).ToArgb(), dynamical.GetPixel(72, 10).ToArgb());
        }

        [Fact]
        public void View_functions_edits_recolours_and_clears()
        {
            Plot("sin(#x)");
            Plot("cos(#x)");
            // The list names curves F0 and F1 in drawing order; button2 applies the edited formula
            // to the selected curve, and colour entry 1 makes it Green at once.
            Suite.Menu(plotter, "miView");
            ListBox list = Get<ListBox>("listBoxFunction");
            Assert.Equal(new object[] { "F0: sin(#x)", "F1: cos(#x)" }, new System.Collections.ArrayList(list.Items).ToArray());
            list.SelectedIndex = 1;
            Get<TextBox>("tbEditFunc").Text = "2*cos(#x)";
            Suite.Click(plotter, "button2");
            Assert.Equal("2*cos(#x)", Curve(1).InputFunction);
            Get<ComboBox>("cbViewPanColor").SelectedIndex = 1;
            Assert.Equal(Color.Green, Curve(1).Clr);
            Suite.Click(plotter, "butViewCancel");
            // After Cancel the curve holds 2*cos, and sample 120 is x = 0, giving 2.
            Assert.Equal(2, Math.Round(Curve(1).ArrY[120], 2));
            Suite.Menu(plotter, "miView");
            list.SelectedIndex = 0;
            // Clearing F0 renumbers the rest, so 2*cos(#x) becomes F0.
            Suite.Click(plotter, "butViewClear");
            Assert.Equal(new object[] { "F0: 2*cos(#x)" }, new System.Collections.ArrayList(list.Items).ToArray());
        }

        [Fact]
        public void Intersections_list_the_crossings_or_say_there_are_none()
        {
            Plot("sin(#x)");
            Plot("0");
            Plot("5");
            Suite.Menu(plotter, "miIntersec");
            // sin against 0 crosses at -pi, 0 and pi, listed as P1 to P3; against 5 it never does,
            // and that message is answered OK.
            Get<ComboBox>("cbPIntecY1").SelectedIndex = 0;
            Get<ComboBox>("cbPIntecY2").SelectedIndex = 1;
            Suite.Click(plotter, "butPanIntecOK");
            ListBox points = Get<ListBox>("lbPanIntec");
            Assert.Equal(3, points.Items.Count);
            Assert.StartsWith("P1 x: -3.14", points.Items[0].ToString());
            Assert.StartsWith("P2 x: 0", points.Items[1].ToString());
            Assert.StartsWith("P3 x: 3.14", points.Items[2].ToString());
            Get<ComboBox>("cbPIntecY2").SelectedIndex = 2;
            Modal none = Modal.Run(() => Suite.Click(plotter, "butPanIntecOK"), Modal.OK);
            Assert.Equal("The two Functions do not intersect.", none.Messages[0]);
            // #x against 4.95 crosses at 4.95, near the right edge of the default range.
            Plot("#x");
            Plot("4.95");
            Suite.Menu(plotter, "miIntersec");
            Get<ComboBox>("cbPIntecY1").SelectedIndex = 3;
            Get<ComboBox>("cbPIntecY2").SelectedIndex = 4;
            Suite.Click(plotter, "butPanIntecOK");
            Assert.StartsWith("P1 x: 4.95", points.Items[0].ToString());
        }

        [Fact]
        public void Languages_help_and_about()
        {
            // Load with nothing selected keeps the language form open; afterwards About and the
            // help menu open the English pages.
            Modal.Run(() => Suite.Menu(plotter, "miLanguages"), form =>
            {
                ListBox list = (ListBox)Suite.Get(form, "lbLang");
                Assert.Equal("English", list.Items[0]);
                Suite.Click(form, "butLoad");
                Assert.True(form.Visible);
                form.Close();
            });
            Suite.Menu(plotter, "miAbout");
            Suite.Menu(plotter, "miHilpH");
            Assert.True(Suite.WasOpened("GarneBex/Help_English/GREnglish_About_GarneBex.htm"));
            Assert.True(Suite.WasOpened("GarneBex/Help_English/GREnglish_How_to.htm"));
        }

        [Fact]
        public void Registration_refuses_a_wrong_key()
        {
            Assert.Equal("The enterred key is not valid.", Suite.WrongKeyAnswer(new GarneBex()));
        }

        [Fact]
        public void Exit_closes_the_plotter()
        {
            // Exit hides the plotter window.
            Suite.Menu(plotter, "miExit");
            Assert.False(plotter.Visible);
        }
    }
}
