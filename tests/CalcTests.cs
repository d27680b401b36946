/*
 * Drives the calculator window key by key and checks what it shows, its menus, its dialogs, and
 * the files and database it keeps. xUnit builds a new CalcTests for each test, so every test
 * starts from a freshly shown CalcMain and disposes it afterwards. Press clicks named buttons
 * through Suite, Calculate adds the result key and reads ResultText, and Modal.Run wraps any step
 * that opens a dialog, handing it the given answers and collecting the messages shown. Tests that
 * move, edit or empty a shared file or database put it back in a finally block, so later tests see
 * it as before.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Calc;
using Xunit;

namespace Tests
{
    /// <summary>The scientific calculator, started and used as its window joins the engine.</summary>
    public class CalcTests : IDisposable
    {
        /// <summary>
        /// Shown in the constructor and disposed in Dispose; every test works on this one window
        /// unless it builds another of its own.
        /// </summary>
        private readonly CalcMain calc;

        public CalcTests()
        {
            calc = new CalcMain();
            Suite.Show(calc);
        }

        public void Dispose()
        {
            calc.Dispose();
        }

        /// <summary>
        /// Clicks each named button in the given order, so the array is the key sequence a user
        /// would type; an empty call clicks nothing.
        /// </summary>
        private void Press(params string[] keys)
        {
            foreach (string key in keys) Suite.Click(calc, key);
        }

        /// <summary>
        /// Ends the sequence with the result key butres and returns the display text; called with
        /// no keys it only evaluates what was already entered, as the operator-replacement test
        /// does.
        /// </summary>
        private string Calculate(params string[] keys)
        {
            Press(keys);
            Press("butres");
            return calc.ResultText;
        }

        /// <summary>
        /// The lookup is cast to MenuItem, so a member of another type makes the cast throw and
        /// fails the test.
        /// </summary>
        private MenuItem Item(string name)
        {
            return (MenuItem)Suite.Get(calc, name);
        }

        /// <summary>
        /// Loads the whole XML file into a DataSet and returns the given column of the first row of
        /// the named table; a missing table or an empty one throws, which fails the test.
        /// </summary>
        private static string Table(string file, string table, string column)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(file);
            return ds.Tables[table].Rows[0][column].ToString();
        }

        [Fact]
        public void Start_takes_the_skin_its_fonts_and_the_trial()
        {
            // At start-up the skin library, the display image and the result font are in place,
            // the title and a display of 0 are shown, and the program's registry key exists.
            Assert.EndsWith("sknResources.dll", (string)Suite.Get(calc, "Skin"));
            Assert.NotNull(((PictureBox)Suite.Get(calc, "pbDisplay")).Image);
            Assert.Equal(9.25f, ((CalvaVan.ScrollLabel)Suite.Get(calc, "Result")).font.Size);
            Assert.Equal("Scientific Calculator", calc.Text);
            Assert.Equal("0", calc.ResultText);
            Assert.NotNull(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\NorvaZo"));
            // With calc.sdf moved away, building a window raises two dialogs, answered OK and No,
            // and its Constants menu then holds only 2 items; the finally block moves the database
            // back even when an assertion fails.
            string database = Suite.In("IFDCalc", "calc.sdf");
            File.Move(database, database + ".away");
            try
            {
                CalcMain without = null;
                Modal.Run(() => { without = new CalcMain(); without.Show(); }, Modal.OK, Modal.No);
                Assert.Equal(2, ((MenuItem)Suite.Get(without, "Constants")).MenuItems.Count);
                without.Dispose();
            }
            finally
            {
                File.Move(database + ".away", database);
            }
        }

        [Fact]
        public void Arithmetic_gives_the_running_and_final_result()
        {
            // 12+3 shows in the statement line; pressing * makes the running result 15 appear in
            // MResult, and its label must actually paint.
            Press("but1", "but2", "butplus", "but3");
            Assert.Equal("12+", calc.StatementText);
            Press("butmult");
            Assert.Equal("15", calc.MResultText);
            Label running = (Label)Suite.Get(calc.MResult, "lbl");
            Assert.True(Suite.Draws(running, running.ClientRectangle));
            // Multiplication binds tighter, so 12+3*2 gives 12 + 6 = 18 rather than 15 * 2 = 30.
            Assert.Equal("18", Calculate("but2"));
            Assert.Equal("12+3*2", calc.StatementText);
        }

        [Fact]
        public void Minus_divide_point_and_sign()
        {
            // Traced: 5 - 2.5 / (-2) = 5 + 1.25 = 6.25, so the sign key negates the last entry and
            // division goes before subtraction.
            Assert.Equal("6.25", Calculate("but5", "butminus", "but2", "butp", "but5", "butdiv", "but2", "butpm"));
        }

        [Fact]
        public void Operator_pressed_twice_replaces_the_first()
        {
            // The second operator replaces the first, leaving 8* in the statement, and the result
            // key alone then gives 8 * 2 = 16.
            Press("but8", "butplus", "butmult", "but2");
            Assert.Equal("8*", calc.StatementText);
            Assert.Equal("16", Calculate());
        }

        [Fact]
        public void A_point_is_taken_once_an_entry()
        {
            // The second point is ignored, so the entry reads 1.5 and not 1..5.
            Press("but1", "butp", "butp", "but5");
            Assert.Equal("1.5", calc.ResultText);
        }

        [Fact]
        public void Result_is_grouped_by_thousands_and_a_long_one_scrolls()
        {
            // 1234567 * 1 is grouped with an apostrophe every three digits.
            Assert.Equal("1'234'567", Calculate("but1", "but2", "but3", "but4", "but5", "but6", "but7", "butmult", "but1"));
            Press("butc");
            // 2^60 = 1152921504606846976 is shown in exponent form with 15 significant digits;
            // dragging the result label from x 10 to x 100 scrolls it so the leading 1.15 leaves
            // the view.
            Assert.Equal("1.15292150460685E+18", Calculate("but2", "butpower", "but6", "but0"));
            Label shown = (Label)Suite.Get(calc.Result, "lbl");
            Suite.Call(shown, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 7, 0));
            Suite.Call(shown, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 100, 7, 0));
            Assert.Equal("292150460685E+18", calc.ResultText);
        }

        [Fact]
        public void Precision_rounds_and_a_finished_result_is_evaluated_again()
        {
            // 1/3 first shows as 0.333; one step up makes PrecisionText 4 and evaluates the
            // finished result again as 0.3333, and two steps down give 0.33.
            Assert.Equal("0.333", Calculate("but1", "butdiv", "but3"));
            Press("butup");
            Assert.Equal("4", calc.PrecisionText);
            Assert.Equal("0.3333", calc.ResultText);
            Press("butdown", "butdown");
            Assert.Equal("0.33", calc.ResultText);
        }

        [Fact]
        public void Trigonometry_in_degrees_and_radians()
        {
            // Degrees are in force at start, so sin 30 = 0.5 and cotg 45 = 1; after butRad, cos 0
            // = 1.
            Assert.Equal("0.5", Calculate("butsin", "but3", "but0"));
            Press("butc");
            Assert.Equal("1", Calculate("butcotg", "but4", "but5"));
            Press("butc", "butRad");
            Assert.Equal("1", Calculate("butcos", "but0"));
        }

        [Fact]
        public void Shift_gives_the_inverse_functions()
        {
            // Shift swaps the visible keys for their inverses, so butasin shows and butsin hides.
            Press("butshift");
            Assert.True(((Control)Suite.Get(calc, "butasin")).Visible);
            Assert.False(((Control)Suite.Get(calc, "butsin")).Visible);
            // In degrees asin 0.5 = 30 and acotg 1 = 45; the last sequence must still give 5! + 1
            // = 121.
            Assert.Equal("30", Calculate("butasin", "but0", "butp", "but5"));
            Press("butc");
            Assert.Equal("45", Calculate("butacotg", "but1"));
            Press("butc");
            Assert.Equal("121", Calculate("but5", "butnfac", "butasin", "butplus", "but1"));
        }

        [Fact]
        public void Tangent_of_90_degrees_is_refused_with_a_warning()
        {
            // The warning is answered OK and the display stays at 0.
            Modal modal = Modal.Run(() => Calculate("buttg", "but9", "but0"), Modal.OK);
            Assert.Equal("tg(90) is not defined.", modal.Messages[0]);
            Assert.Equal("0", calc.ResultText);
        }

        [Fact]
        public void Logarithms_roots_and_powers()
        {
            // log 100 = 2, ln 1 = 0, sqrt 16 = 4, 1/4 = 0.25, and 2^10 = 1'024 with grouping.
            Assert.Equal("2", Calculate("butlog", "but1", "but0", "but0"));
            Press("butc");
            Assert.Equal("0", Calculate("butln", "but1"));
            Press("butc");
            Assert.Equal("4", Calculate("butsqrt", "but1", "but6"));
            Press("butc");
            Assert.Equal("0.25", Calculate("but1divx", "but4"));
            Press("butc");
            Assert.Equal("1'024", Calculate("but2", "butpower", "but1", "but0"));
            Press("butc");
            // Powers group from the left: (2^3)^2 + 1 = 65, whereas 2^(3^2) + 1 would be 513.
            Assert.Equal("65", Calculate("but2", "butpower", "but3", "butpower", "but2", "butplus", "but1"));
            // 10^400 lies beyond the largest double, about 1.8E+308, so the result key brings up
            // the overflow message.
            Press("butc", "but1", "but0", "butpower", "but4", "but0", "but0");
            Modal overflow = Modal.Run(() => Press("butres"), Modal.OK);
            Assert.Equal("Overflow: the result is out of range.", overflow.Messages[0]);
        }

        [Fact]
        public void Factorial_percent_abs_and_fe()
        {
            // 5! = 120; 200+10% takes 10 percent of 200, giving 200 + 20 = 220; abs of -7 is 7; fe
            // turns 1234 into the exponent form 1.234E+3.
            Assert.Equal("120", Calculate("but5", "butnfac"));
            Press("butc");
            Assert.Equal("220", Calculate("but2", "but0", "but0", "butplus", "but1", "but0", "butpercent"));
            Press("butc");
            Assert.Equal("7", Calculate("butabs", "but7", "butpm"));
            Press("butc", "but1", "but2", "but3", "but4", "butfe");
            Assert.Equal("1.234E+3", calc.ResultText);
        }

        [Fact]
        public void Brackets_and_the_bracket_key()
        {
            // With explicit brackets, (2+3)*4 = 20.
            Assert.Equal("20", Calculate("butopen", "but2", "butplus", "but3", "butclose", "butmult", "but4"));
            // The bracket key wraps everything before the pending operator, turning 2+3* into
            // (2+3)*, and the same 20 follows.
            Press("butc", "but2", "butplus", "but3", "butmult", "butbrackets");
            Assert.Equal("(2+3)*", calc.StatementText);
            Assert.Equal("20", Calculate("but4"));
        }

        [Fact]
        public void Division_by_zero_shows_the_engines_message()
        {
            // The message box shows the engine's text and is answered OK.
            Modal modal = Modal.Run(() => Calculate("but1", "butdiv", "but0"), Modal.OK);
            Assert.Equal("Division by zero.", modal.Messages[0]);
        }

        [Fact]
        public void Clear_keys()
        {
            // Backspace drops the last digit, CE clears only the entry and keeps 12+, and C also
            // empties the statement.
            Press("but1", "but2", "but3", "butback");
            Assert.Equal("12", calc.ResultText);
            Press("butplus", "but4", "butce");
            Assert.Equal("0", calc.ResultText);
            Assert.Equal("12+", calc.StatementText);
            Press("butc");
            Assert.Equal("", calc.StatementText);
        }

        [Fact]
        public void Memory_slots_keys_and_indicator()
        {
            // butmin stores 5 in the selected slot M1 and butmp adds 3, so M1 reads 8; after
            // Shift, butmm takes 2 away, giving 6.
            Press("but5", "butmin", "butc", "but3", "butmp");
            Assert.Equal("M1 = 8", Item("M1").Text);
            Press("butc", "butmr");
            Assert.Equal("8", calc.ResultText);
            Press("butshift", "butc", "but2", "butmm");
            Assert.Equal("M1 = 6", Item("M1").Text);
            // Choosing M2 in the menu makes it the slot the keys act on and the one named in
            // MemoryText; butmc then empties only M2.
            Item("M2").PerformClick();
            Assert.Equal("M2", calc.MemoryText);
            Assert.True(Item("M2").Checked);
            Press("butc", "but9", "butmin");
            Assert.Equal("M2 = 9", Item("M2").Text);
            Press("butmc");
            Assert.Equal("M2 (Empty)", Item("M2").Text);
            Control indicator = (Control)Suite.Get(calc, "MemoryItem");
            Control panel = (Control)Suite.Get(calc, "pnlMemoryValue");
            MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0);
            // Holding the indicator down puts the selected slot's text in lblMemoryValue, and
            // pnlMemoryValue is visible only while the button stays down.
            Suite.Call(indicator, "OnMouseDown", press);
            Assert.Equal("M2 (Empty)", ((Control)Suite.Get(calc, "lblMemoryValue")).Text);
            Item("M1").PerformClick();
            Suite.Call(indicator, "OnMouseDown", press);
            Assert.True(panel.Visible);
            Assert.Equal("M1 = 6", ((Control)Suite.Get(calc, "lblMemoryValue")).Text);
            Suite.Call(indicator, "OnMouseUp", press);
            Assert.False(panel.Visible);
            // 1000 * 2 = 2000, added to M1's 6, gives 2006; the sequence runs inside Modal.Run
            // with no answers.
            Modal.Run(() => Press("butc", "but1", "but0", "but0", "but0", "butmult", "but2", "butres", "butmp"));
            Assert.Equal("M1 = 2006", Item("M1").Text);
        }

        [Fact]
        public void Ans_recalls_the_last_result()
        {
            // After C clears the display, butans brings back the last result, 6 * 7 = 42.
            Calculate("but6", "butmult", "but7");
            Press("butc", "butans");
            Assert.Equal("42", calc.ResultText);
        }

        [Fact]
        public void Constant_menu_inserts_the_chosen_value()
        {
            // The first three items carry a value and a unit, and the menu ends with Settings.
            MenuItem constants = Item("Constants");
            Assert.Equal("c = 299792458 [m/s]", constants.MenuItems[0].Text);
            Assert.Equal("g = 9.80665 [m/s2]", constants.MenuItems[1].Text);
            Assert.Equal("Na = 6.02214076E23 [1/mol]", constants.MenuItems[2].Text);
            Assert.Equal("Settings", constants.MenuItems[constants.MenuItems.Count - 1].Text);
            // Choosing g inserts 9.80665, so g * 2 = 19.6133, shown as 19.613 at three decimals.
            constants.MenuItems[1].PerformClick();
            Assert.Equal("19.613", Calculate("butmult", "but2"));
        }

        [Fact]
        public void Constant_settings_saves_the_ticks_on_close()
        {
            // The settings list shows 7 constants with the first ticked; after unticking it,
            // ticking the second and closing, the Constants menu holds 5 items and starts with e.
            Modal.Run(() => Item("ConstSettings").PerformClick(), form =>
            {
                ListView list = (ListView)Suite.Get(form, "custLV");
                Assert.True(Suite.Draws(list, new System.Drawing.Rectangle(0, 0, list.Columns[0].Width, 12)));
                Assert.Equal(7, list.Items.Count);
                Assert.True(list.Items[0].Checked);
                list.Items[0].Checked = false;
                list.Items[1].Checked = true;
                form.Close();
            });
            Assert.Equal(5, Item("Constants").MenuItems.Count);
            Assert.StartsWith("e = ", Item("Constants").MenuItems[0].Text);
        }

        [Fact]
        public void Constant_settings_adds_edits_and_deletes()
        {
            ConstantsSettings settings = new ConstantsSettings();
            settings.Show();
            ListView list = (ListView)Suite.Get(settings, "custLV");
            // The first item's tick is flipped before adding and checked afterwards, so adding
            // must keep unsaved ticks; it is set back once the check is done.
            bool ticked = list.Items[0].Checked;
            string first = list.Items[0].Text;
            list.Items[0].Checked = !ticked;
            // The first save has no name and the second a value with two points, so the two OK
            // answers take the two messages in that order; the third save adds a ticked Rg and
            // takes the list to 8.
            Modal messages = Modal.Run(() => Suite.Menu(settings, "menuAdd"), edit =>
            {
                Suite.Click(edit, "butSave");
                ((TextBox)Suite.Get(edit, "txtName")).Text = "Rg";
                ((TextBox)Suite.Get(edit, "txtValue")).Text = "8.3.1";
                Suite.Click(edit, "butSave");
                ((TextBox)Suite.Get(edit, "txtValue")).Text = "8.314";
                ((CheckBox)Suite.Get(edit, "chkSelected")).Checked = true;
                Suite.Click(edit, "butSave");
            }, Modal.OK, Modal.OK);
            Assert.Equal(new[] { "Enter a name for the constant.", "The value must be a number." }, messages.Messages.ToArray());
            Assert.Equal(8, list.Items.Count);
            ListViewItem added = list.FindItemWithText("Rg");
            Assert.Equal("8.314", added.SubItems[1].Text);
            Assert.True(added.Checked);
            Assert.Equal(!ticked, list.FindItemWithText(first).Checked);
            list.FindItemWithText(first).Checked = ticked;

            // With only Rg selected, Edit loads it, and the saved value replaces 8.314.
            list.SelectedItems.Clear();
            added.Selected = true;
            Modal.Run(() => Suite.Menu(settings, "menuEdit"), edit =>
            {
                Assert.Equal("Rg", ((TextBox)Suite.Get(edit, "txtName")).Text);
                ((TextBox)Suite.Get(edit, "txtValue")).Text = "8.3145";
                Suite.Click(edit, "butSave");
            });
            Assert.Equal("8.3145", list.FindItemWithText("Rg").SubItems[1].Text);

            list.SelectedItems.Clear();
            list.FindItemWithText("Rg").Selected = true;
            // Delete asks first, answered Yes, and the list goes back to 7.
            Modal question = Modal.Run(() => Suite.Menu(settings, "menuDelete"), Modal.Yes);
            Assert.Equal("Do you want to delete the selected constant?", question.Messages[0]);
            Assert.Equal(7, list.Items.Count);
            Assert.Null(list.FindItemWithText("Rg"));
            settings.Dispose();

            // The database is copied aside, emptied with a DELETE and copied back in finally; on
            // the empty list, Edit runs with no answers and Add puts Rg first.
            string database = Suite.In("IFDCalc", "calc.sdf");
            File.Copy(database, database + ".kept", true);
            try
            {
                new DBCal("Data Source = " + database).ExecuteSQLCEQuery("DELETE FROM constants");
                ConstantsSettings empty = new ConstantsSettings();
                empty.Show();
                Modal.Run(() => Suite.Menu(empty, "menuEdit"));
                Modal.Run(() => Suite.Menu(empty, "menuAdd"), edit =>
                {
                    ((TextBox)Suite.Get(edit, "txtName")).Text = "Rg";
                    ((TextBox)Suite.Get(edit, "txtValue")).Text = "8.314";
                    Suite.Click(edit, "butSave");
                });
                Assert.Equal("Rg", ((ListView)Suite.Get(empty, "custLV")).Items[0].Text);
                empty.Dispose();
            }
            finally
            {
                File.Copy(database + ".kept", database, true);
            }
        }

        [Fact]
        public void Skins_lists_previews_and_loads_a_skin()
        {
            // Load with nothing selected leaves the form open; selecting Blue shows a preview, and
            // Load writes sknBlue into skin.xml and switches the window to sknBlue.dll.
            Modal.Run(() => Suite.Menu(calc, "Skins"), form =>
            {
                ListBox list = (ListBox)Suite.Get(form, "lbSkins");
                Assert.Equal(new object[] { "Blue" }, new System.Collections.ArrayList(list.Items).ToArray());
                Suite.Click(form, "butLoad");
                Assert.True(form.Visible);
                list.SelectedIndex = 0;
                Assert.NotNull(((PictureBox)Suite.Get(form, "pbPreview")).Image);
                Suite.Click(form, "butLoad");
            });
            Assert.Equal("sknBlue", Table(Suite.In("IFDCalc", "Skins", "skin.xml"), "Skin", "SkinName"));
            Assert.EndsWith("sknBlue.dll", (string)Suite.Get(calc, "Skin"));
            // Copying skin.xml back from the install folder returns later tests to the first skin.
            File.Copy(Path.Combine(Suite.Install, "IFDCalc", "Skins", "skin.xml"), Suite.In("IFDCalc", "Skins", "skin.xml"), true);
        }

        [Fact]
        public void Languages_lists_and_loads_a_language()
        {
            // The Lang elements are renamed to Name before the form opens; after loading, the Lang
            // column reads lngEnglish again, so loading writes the language anew.
            string file = Suite.In("Languages", "language.xml");
            File.WriteAllText(file, File.ReadAllText(file).Replace("Lang>", "Name>"));
            Modal.Run(() => Suite.Menu(calc, "menuLanguages"), form =>
            {
                ListBox list = (ListBox)Suite.Get(form, "lbLang");
                Assert.Equal(new object[] { "English" }, new System.Collections.ArrayList(list.Items).ToArray());
                Suite.Click(form, "butLoad");
                Assert.True(form.Visible);
                list.SelectedIndex = 0;
                Suite.Click(form, "butLoad");
            });
            Assert.Equal("lngEnglish", Table(Suite.In("Languages", "language.xml"), "Language", "Lang"));
            // Menu captions follow the loaded language.
            Assert.Equal("File", Item("File").Text);
            Assert.Equal("Settings", Item("Constants").MenuItems[Item("Constants").MenuItems.Count - 1].Text);
            string kept = File.ReadAllText(file);
            try
            {
                // An unknown language name, and then a deleted file, each make GetMessage return
                // an empty string after a dialog answered OK; the finally block writes the kept
                // text back.
                File.WriteAllText(file, kept.Replace("lngEnglish", "lngNone"));
                Modal.Run(() => Assert.Equal("", Languages.GetMessage("C-04")), Modal.OK);
                File.Delete(file);
                Modal.Run(() => Assert.Equal("", Languages.GetMessage("C-04")), Modal.OK);
            }
            finally
            {
                File.WriteAllText(file, kept);
            }
        }

        [Fact]
        public void Formula_hands_the_entry_over_and_takes_the_result_back()
        {
            // status.xml carries the exchange with the formula program: opening Formulas writes
            // FromCalculator and disables the calculator, and the test ends that program and
            // writes a FromFormulas answer itself.
            string status = Suite.In("status.xml");
            Press("but7");
            Suite.Menu(calc, "menuFormulas");
            Assert.Equal("FromCalculator", Table(status, "XML", "Status"));
            Assert.False(calc.Enabled);
            Suite.EndProgram("IFDFormula.exe");
            DataSet ds = new DataSet();
            ds.Tables.Add("XML");
            ds.Tables["XML"].Columns.Add("Status");
            ds.Tables["XML"].Columns.Add("Result");
            ds.Tables["XML"].Rows.Add("FromFormulas", "-1'234.5");
            ds.WriteXml(status);
            // Calling the timer handler directly reads the answer: the calculator is enabled
            // again, the grouping mark is dropped, the negative value is put in brackets, and
            // Status is emptied.
            Suite.Call(calc, "ChkTimer_Tick", calc, EventArgs.Empty);
            Assert.True(calc.Enabled);
            Assert.Equal("(-1234.5)", calc.ResultText);
            Assert.Equal("", Table(status, "XML", "Status"));
        }

        [Fact]
        public void Help_opens_the_pages_and_a_missing_page_gives_a_message()
        {
            // About opens the English help page under IFDCalc; moving the How-to page away makes
            // its menu show a message instead, and the page is moved back in finally.
            Suite.Menu(calc, "About");
            Assert.True(Suite.WasOpened("IFDCalc/Help_English/CAEnglish_About_Scientific_Calculator.htm"));
            File.Move(Suite.In("IFDCalc", "Help_English", "CAEnglish_How_to.htm"), Suite.In("IFDCalc", "how.htm"));
            try
            {
                Modal modal = Modal.Run(() => Suite.Menu(calc, "menuHowTo"), Modal.OK);
                Assert.Equal("The help file is missing.", modal.Messages[0]);
            }
            finally
            {
                File.Move(Suite.In("IFDCalc", "how.htm"), Suite.In("IFDCalc", "Help_English", "CAEnglish_How_to.htm"));
            }
        }

        [Fact]
        public void Registration_refuses_a_wrong_key()
        {
            // A wrong key is refused with the message, and the Licenced value stays 1.
            Assert.Equal("The enterred key is not valid.", Suite.WrongKeyAnswer(new CalcMain()));
            Assert.Equal("1", Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\NorvaZo").GetValue("Licenced"));
        }

        [Fact]
        public void Exit_closes_the_calculator()
        {
            // Exit ends the application's message loop and closes every window, so it runs on a
            // thread of its own with no other window open.
            calc.Dispose();
            Suite.OnThread(() =>
            {
                CalcMain other = new CalcMain();
                Suite.Show(other);
                Suite.Menu(other, "Exit");
                Assert.False(other.Visible);
            });
            // Mono posts the end of the loop to its first window thread too; it is taken here.
            Application.DoEvents();
        }
    }
}
