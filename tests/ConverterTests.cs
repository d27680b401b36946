/*
 * Exercises the unit converter window: its entry box fed by the on-screen keypad, the topic
 * buttons that choose which measures Settings lists, the Settings dialog that stores ticks in
 * measures.sdf, the Languages form and registration. Each test gets a new GalsaLio shown in the
 * constructor and disposed afterwards. Keys clicks buttons on the kbd control, and Settings opens
 * the menuItem4 dialog through Modal.Run so a callback can work the form.
 */
extern alias converter;
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using GalsaLio = converter::CalcMeasures.GalsaLio;
using TopicButton = converter::CalcMeasures.TopicButton;

namespace Tests
{
    /// <summary>The unit converter's window, keypad, topic buttons and dialogs.</summary>
    public class ConverterTests : IDisposable
    {
        private readonly GalsaLio converter;

        public ConverterTests()
        {
            converter = new GalsaLio();
            Suite.Show(converter);
        }

        public void Dispose()
        {
            converter.Dispose();
        }

        private TextBox Entry
        {
            get { return (TextBox)Suite.Get(converter, "txtEntry"); }
        }

        /// <summary>
        /// Scans only the form's direct controls for the TopicButton whose iNum is n and returns
        /// null when none matches, which the start test uses to prove that topics 1 and 2 exist.
        /// </summary>
        private TopicButton Topic(int n)
        {
            foreach (Control c in converter.Controls)
                if (c is TopicButton && ((TopicButton)c).iNum == n) return (TopicButton)c;
            return null;
        }

        private void Keys(params string[] keys)
        {
            foreach (string key in keys) Suite.Click(Suite.Get(converter, "kbd"), key);
        }

        /// <summary>Opens Settings for the current topic and hands it to the answer.</summary>
        private void Settings(Action<Form> answer)
        {
            Modal.Run(() => Suite.Menu(converter, "menuItem4"), answer);
        }

        [Fact]
        public void Start_shows_the_entry_keypad_topics_and_menu()
        {
            Assert.Equal("Unit Converter", converter.Text);
            Assert.Equal("Settings", ((MenuItem)Suite.Get(converter, "menuItem4")).Text);
            Assert.NotNull(Topic(1));
            Assert.NotNull(Topic(2));
            // The keypad writes into the very TextBox held as txtEntry.
            Assert.Equal(Entry, ((converter::CalcMeasures.KBD)Suite.Get(converter, "kbd")).txtBoxRef);
            Assert.NotNull(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\GalsaLio"));
        }

        [Fact]
        public void Keypad_writes_digits_one_point_and_backspace_into_the_entry()
        {
            // The second point is ignored, giving 1.250, and backspace then drops the 0 to leave
            // 1.25, which scrollEntry mirrors in full.
            Keys("but1", "butP", "but2", "butP", "but5", "but0", "butBack");
            Assert.Equal("1.25", Entry.Text);
            Assert.Equal("1.25", ((converter::scrollNew.ScrollLabel)Suite.Get(converter, "scrollEntry")).FullText);
        }

        [Fact]
        public void Topic_buttons_show_their_images_and_select_the_topic()
        {
            TopicButton second = Topic(2);
            System.Drawing.Image image = second.Image;
            Assert.NotNull(image);
            // Pressing swaps the topic image for another, and releasing and clicking selects the
            // topic, marked by a Fixed3D border while topic 1 loses its border; Settings then
            // lists that topic's measures.
            Suite.Call(second, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.NotSame(image, second.Image);
            Suite.Call(second, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Suite.Call(second, "OnClick", EventArgs.Empty);
            Assert.Equal(BorderStyle.Fixed3D, second.BorderStyle);
            Assert.Equal(BorderStyle.None, Topic(1).BorderStyle);
            Settings(form =>
            {
                ListView list = (ListView)Suite.Get(form, "custLV");
                Assert.Equal(new[] { "Kilogram", "Gram", "Pound" }, new[] { list.Items[0].Text, list.Items[1].Text, list.Items[2].Text });
                form.Close();
            });
        }

        [Fact]
        public void Settings_lists_the_topics_measures_and_writes_the_ticks_back()
        {
            // The first run changes two ticks and the save box, and closing writes them; the
            // second run sees them and sets them back, leaving measures.sdf as the other tests
            // expect.
            Settings(form =>
            {
                ListView list = (ListView)Suite.Get(form, "custLV");
                Assert.True(Suite.Draws(list, new System.Drawing.Rectangle(0, 0, list.Columns[0].Width, 12)));
                Assert.Equal(4, list.Items.Count);
                Assert.Equal("Metre", list.Items[0].Text);
                Assert.Equal("m", list.Items[0].SubItems[1].Text);
                Assert.True(list.Items[0].Checked);
                Assert.False(list.Items[2].Checked);
                Assert.True(((CheckBox)Suite.Get(form, "chbSave")).Checked);
                list.Items[0].Checked = false;
                list.Items[2].Checked = true;
                ((CheckBox)Suite.Get(form, "chbSave")).Checked = false;
                form.Close();
            });
            Settings(form =>
            {
                ListView list = (ListView)Suite.Get(form, "custLV");
                Assert.False(list.Items[0].Checked);
                Assert.True(list.Items[2].Checked);
                Assert.False(((CheckBox)Suite.Get(form, "chbSave")).Checked);
                list.Items[0].Checked = true;
                list.Items[2].Checked = false;
                ((CheckBox)Suite.Get(form, "chbSave")).Checked = true;
                form.Close();
            });
        }

        [Fact]
        public void Settings_stays_open_with_its_message_when_the_write_fails()
        {
            string database = Suite.In("GalsaLio", "measures.sdf");
            // Closing with measures.sdf moved away fails: the message is answered OK and the form
            // stays visible; with the file back, the second Close succeeds.
            Modal modal = Modal.Run(() => Suite.Menu(converter, "menuItem4"), form =>
            {
                File.Move(database, database + ".away");
                form.Close();
                Assert.True(form.Visible);
                File.Move(database + ".away", database);
                form.Close();
            }, Modal.OK);
            Assert.Equal("The settings could not be saved.", modal.Messages[0]);
        }

        [Fact]
        public void Languages_lists_loads_and_opens_its_help()
        {
            string file = Suite.In("Languages", "language.xml");
            // The Lang tags are renamed to Name first, and after Load the file again holds Lang
            // with lngEnglish. Load with nothing selected keeps the form open, and the form's
            // About and How to menus open the English help pages.
            File.WriteAllText(file, File.ReadAllText(file).Replace("Lang>", "Name>"));
            Modal.Run(() => Suite.Menu(converter, "menuLanguages"), form =>
            {
                ListBox list = (ListBox)Suite.Get(form, "lbLang");
                Assert.Equal("English", list.Items[0]);
                Suite.Click(form, "butLoad");
                Assert.True(form.Visible);
                list.SelectedIndex = 0;
                Suite.Menu(form, "menuAbout");
                Suite.Menu(form, "menuHowTo");
                Suite.Click(form, "butLoad");
            });
            Assert.Contains("<Lang>lngEnglish</Lang>", File.ReadAllText(file));
            Assert.True(Suite.WasOpened("GalsaLio/Help_English/CVEnglish_About_GalsaLio.htm"));
            Assert.True(Suite.WasOpened("GalsaLio/Help_English/CVEnglish_How_to.htm"));
            Assert.Equal("Languages", ((MenuItem)Suite.Get(converter, "menuLanguages")).Text);
        }

        [Fact]
        public void Registration_refuses_a_wrong_key()
        {
            // A wrong registration key is refused with the message.
            Assert.Equal("The enterred key is not valid.", Suite.WrongKeyAnswer(new GalsaLio()));
        }
    }
}
