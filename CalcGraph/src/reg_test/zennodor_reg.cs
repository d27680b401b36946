/*
 * Manages a trial period and licence state for one program of a bundle, stored under a vendor key
 * in the local machine registry. progResgister is the entry point. On the first run it creates the
 * root and bundle keys, including a device-based client id, and then the program's own key holding
 * its install, expiry and last-use dates. On later runs a licence marker of "-1" on either the
 * bundle or the program lets the program through. Otherwise isBundleLicenced checks the trial
 * dates for a clock set back, and it may open the register form, whose key check is KeyValidation:
 * the decoded key must equal the program code followed by the client id.
 */
using System;
using OpenNETCF.Win32;
using System.Windows.Forms;
using DrateRia;
using DevID;
using CalcGraph;
using ProbaSQL;

namespace reg_test
{
    public class zennodor_reg
    {
        public RegistryKey myReg;
        private string progName;
        private string progCode;
        private string bundleCode;
        private TextBox tb;
        private Kripter m_kripter;

        /// <summary>
        /// English defaults; ChangeLanguage replaces all of them from the string table in the
        /// constructor. The mesB3, mesB3_1 and mesB4 texts are static because KeyValidation, a
        /// static method, uses them.
        /// </summary>
        private string mesB1 = "The trial period of ";
        private string mesB1_1 = " has expired. Do you want to register now?";
        private string mesB2 = "Date has been Changed. Please set the Date right.";
        private static string mesB3 = "You have successfully registerred ";
        private static string mesB3_1 = ". Thank you for choosing our Products.";
        private static string mesB4 = "The enterred key is not valid.";
        private string mesB5 = "The trial period of ";
        private string mesB5_1 = " expires in ";
        private string mesB5_2 = ". Do you want to register now?";

        /// <summary>
        /// progCode becomes the program's RegKey value and forms the first part of the expected
        /// licence text; bundleCode is passed on to the register form.
        /// </summary>
        public zennodor_reg(string progName, string bundleCode, string progCode)
        {
            tb = tb;
            this.progName = progName;
            this.progCode = progCode;
            this.bundleCode = bundleCode;
            m_kripter = new Kripter();
            ChangeLanguage();

        }
        /// <summary>
        /// Returns true when the program may run. A first run, with no root key present, sets
        /// everything up and returns false. A failed trial check calls Application.Exit and also
        /// returns false.
        /// </summary>
        public bool progResgister()
        {
            RegistryKey myReg = Registry.LocalMachine;
            //glavni zennodor kljuc
            if (myReg.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR") != null)
            {
                if (myReg.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName) == null)
                    AddRegisterValues(myReg);
                // A licence marker of "-1" on the bundle key licenses every program. When the
                // value is absent, the default 1 turns into "1" and the check fails.
                if (myReg.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle") != null && myReg.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle").GetValue("Licenced", 1).ToString() == "-1")
                    return true;
                // The per-program check may show dialogs and open the register form before it
                // answers.
                if (isBundleLicenced(myReg))
                    return true;
                else
                    Application.Exit();
            }
            else
            {
                // First run: the root key and the bundle key are created, and the bundle starts
                // unlicensed, with a marker of "1".
                myReg.CreateSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR");
                myReg.CreateSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle");
                myReg.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle", true).SetValue("Licenced", "1");
                myReg.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle", true).SetValue("RegKey", "BN1");//BN for Bundle
                //kreiranje kljuca za klijenta
                string clientKey = devid.GetDeviceID();
                // The client id stored here is appended to a program code both by KeyValidation
                // and by ProgramCode, so it ties a key to this device.
                myReg.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle", true).SetValue("Client", clientKey);

                // The program key is created as well, so the trial starts now; the call still
                // returns false for this run.
                AddRegisterValues(myReg);
                return false;
            }
            return false;

        }
        /// <summary>
        /// Writes the program's initial values: a Version, the install date, an expiry 15 days
        /// later, a last-use date equal to the install date, the program code, and the unlicensed
        /// marker "1".
        /// </summary>
        private void AddRegisterValues(RegistryKey regKey)
        {
            //kreiranje registarkog klucza prvog programa koji je prvi korisnik pokusao da otvori
            regKey.CreateSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName);
            regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName, true);

            regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName, true).SetValue("Version", "1.0");

            // Dates are stored as month/day/year strings built from Globals.DFI's calendar, and
            // isBundleLicenced reads them back by parsing with the same format info.
            String day = Globals.DFI.Calendar.GetDayOfMonth(DateTime.Now).ToString();
            String month = Globals.DFI.Calendar.GetMonth(DateTime.Now).ToString();
            String year = Globals.DFI.Calendar.GetYear(DateTime.Now).ToString();
            String date = month + "/" + day + "/" + year;

            //install date
            regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName, true).SetValue("Install Date", date);

            // Expiry is the current date plus 15 days, taken from DateTime.Now three separate
            // times for its parts.
            String Expday = DateTime.Now.AddDays(15).Day.ToString();
            String Expmonth = DateTime.Now.AddDays(15).Month.ToString();
            String Expyear = DateTime.Now.AddDays(15).Year.ToString();
            String ExpDate = Expmonth + "/" + Expday + "/" + Expyear;

            //exp date
            regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName, true).SetValue("Exp Date", ExpDate);
            //last date
            regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName, true).SetValue("Last Date", date);
            //registarcioni kod programa
            regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName, true).SetValue("RegKey", progCode);
            // "1" marks the trial state, and KeyValidation changes it to "-1" when a key is
            // accepted.
            regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName, true).SetValue("Licenced", "1");

        }
        /// <summary>
        /// Returns true when the program is licensed, or when it is in a valid trial period whose
        /// dates are consistent.
        /// </summary>
        private bool isBundleLicenced(RegistryKey regKey)
        {
            String day = Globals.DFI.Calendar.GetDayOfMonth(DateTime.Now).ToString();
            String month = Globals.DFI.Calendar.GetMonth(DateTime.Now).ToString();
            String year = Globals.DFI.Calendar.GetYear(DateTime.Now).ToString();
            String date = month + "/" + day + "/" + year;
            // Round-tripping through the date string drops the time of day, so dateNow is today's
            // date at midnight.
            DateTime dateNow = DateTime.Parse(date, Globals.DFI);

            // A licence on the program key passes at once, without any date checks.
            if (regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName).GetValue("Licenced", 1).ToString() == "-1")
                return true;
            else
            {

                // The stored expiry parses to midnight and is compared with DateTime.Now, which
                // includes the time. So the trial already counts as expired during its expiry day.
                DateTime expDate = DateTime.Parse(regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName).GetValue("Exp Date", 1).ToString(), Globals.DFI);
                //datum isteka trial-a
                if (expDate < DateTime.Now)
                {
                    // Even on expiry the last-use date is advanced to today before the user is
                    // asked whether to register.
                    regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName, true).SetValue("Last Date", date);
                    if (DialogResult.Yes == MessageBox.Show(mesB1 + progName + mesB1_1, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                    {
                        // The register form is shown modally and then disposed.
                        register reg = new register(progName, progCode, bundleCode);
                        reg.ShowDialog();
                        reg.Dispose();
                        // Re-running the check returns true once a key has been accepted. If no
                        // key was accepted, the expired branch asks the user again, and this
                        // repeats until a key is accepted or the user declines.
                        if (isBundleLicenced(regKey))
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;


                }
                else
                {
                    //provera da li je promenjen datum
                    DateTime lastUsedDate = DateTime.Parse(regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName).GetValue("Last Date", 1).ToString(), Globals.DFI);
                    //posmatramo da li je trenutni datum manji od poslednjeg koriscenog datuma
                    if (lastUsedDate > dateNow)
                    {
                        // A last-use date later than today means the clock was moved back, so the
                        // program does not run.
                        MessageBox.Show(mesB2, "System Info #1", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                    else
                    {
                        // Today is recorded as the new last-use date; the comparison below still
                        // uses the earlier value held in lastUsedDate.
                        regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName, true).SetValue("Last Date", date);
                        //proverava da li je poslednji korisceni datum manji od datuma kada je instaliran program
                        DateTime instalDate = DateTime.Parse(regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName).GetValue("Install Date", 1).ToString(), Globals.DFI);
                        // A last-use date before the install date is also treated as a changed
                        // date.
                        if (lastUsedDate < instalDate)
                        {
                            MessageBox.Show(mesB2, "System Info #2", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            return false;
                        }
                        else
                        {
                            // A valid trial offers to register and shows the expiry date. The
                            // method returns true whatever the user picks, since the trial is
                            // still running.
                            if (DialogResult.Yes == MessageBox.Show(mesB5 + progName + mesB5_1 + expDate + mesB5_2, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                            {
                                register reg = new register(progName, progCode, bundleCode);
                                reg.ShowDialog();
                                reg.Dispose();
                            }
                            return true;
                        }

                    }
                }
            }

        }
        //Validacija unesenog kljuca
        public static bool KeyValidation(string clientKey, string progName)
        {
            RegistryKey myReg = Registry.LocalMachine;
            Kripter kr1= new Kripter();
            // The entered key is passed through Kripter's getDeCiptedString before it is compared.
            clientKey = kr1.getDeCiptedString(clientKey);
            // The expected text is the program's RegKey value followed by the bundle's Client
            // value, the same string that ProgramCode builds.
            if (myReg.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName).GetValue("RegKey", 1).ToString() + myReg.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle").GetValue("Client", 1).ToString() == clientKey)
            {
                // A match sets the program's marker to "-1", which progResgister and
                // isBundleLicenced accept on every later start.
                myReg.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + progName, true).SetValue("Licenced", "-1");
                MessageBox.Show(mesB3 + progName + mesB3_1, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return true;
            }
            else
            {
                MessageBox.Show(mesB4, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        /// <summary>
        /// Returns true only if all five executables exist, each in its own folder under the parent
        /// of this executable's directory. The checks stop at the first file that is missing.
        /// </summary>
        public static bool isBundleInst()
        {
            string exepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            exepath = System.IO.Path.GetDirectoryName(exepath);

            System.IO.FileInfo comm_file1 = new System.IO.FileInfo(exepath + "\\GarneBex\\GarneBex.exe");
            if (!comm_file1.Exists)
                return false;
            System.IO.FileInfo comm_file2 = new System.IO.FileInfo(exepath + "\\ZENNODORGeometry\\ZENNODORGeometry.exe");
            if (!comm_file2.Exists)
                return false;
            System.IO.FileInfo comm_file3 = new System.IO.FileInfo(exepath + "\\ZENNODORCalc\\ZENNODORCalc.exe");
            if (!comm_file3.Exists)
                return false;
            System.IO.FileInfo comm_file4 = new System.IO.FileInfo(exepath + "\\ZENNODORFormula\\ZENNODORFormula.exe");
            if (!comm_file4.Exists)
                return false;
            System.IO.FileInfo comm_file5 = new System.IO.FileInfo(exepath + "\\ZENNODORConvert\\ZENNODORConvert.exe");
            if (!comm_file5.Exists)
                return false;
            return true;
        }
        /// <summary>
        /// Appends the stored client id to the given code, which gives the plain text that an
        /// accepted key must decode to.
        /// </summary>
        public static string ProgramCode(string progCode)
        {
            RegistryKey myReg = Registry.LocalMachine;
            string str = myReg.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle").GetValue("Client", 1).ToString();
            progCode += str;
            return progCode;
        }
        /// <summary>
        /// Reads the nine message strings from the same Languages folder used by Grid, using this
        /// file's key prefix. The three static strings are shared by KeyValidation, so the last
        /// constructed instance decides their language.
        /// </summary>
        private void ChangeLanguage()
        {
            string exepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            exepath = System.IO.Path.GetDirectoryName(exepath);
            string dir = exepath + @"\Languages\";
            string file = "REG-1-";
            mesB1 = Languages.GetFromStringTable(dir, file + "mesB1");
            mesB1_1 = Languages.GetFromStringTable(dir, file + "mesB1_1");
            mesB2 = Languages.GetFromStringTable(dir, file + "mesB2");
            mesB3 = Languages.GetFromStringTable(dir, file + "mesB3");
            mesB3_1 = Languages.GetFromStringTable(dir, file + "mesB3_1");
            mesB4 = Languages.GetFromStringTable(dir, file + "mesB4");
            mesB5 = Languages.GetFromStringTable(dir, file + "mesB5");
            mesB5_1 = Languages.GetFromStringTable(dir, file + "mesB5_1");
            mesB5_2 = Languages.GetFromStringTable(dir, file + "mesB5_2");
        }

    }
}
