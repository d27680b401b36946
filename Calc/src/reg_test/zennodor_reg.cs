/*
 * Runs the trial and registration checks for one program and keeps its state in the device
 * registry, under a vendor key that holds one subkey per program and one for the bundle.
 * progResgister writes the keys and trial dates on the first run and returns false. On later runs
 * it returns true when the bundle or the program is marked licensed ("-1") or while the trial
 * holds, and otherwise exits the application. isBundleLicenced compares today with the stored
 * expiry, last-run and install dates, all stored as month/day/year text, and offers the
 * registration form. KeyValidation marks the program licensed when the given key matches the
 * stored one.
 */
using System;
using System.Windows.Forms;


using ProbaSQL;
using DrateRia;
using CalcGraph;

using OpenNETCF.Win32;
using System.IO;

using System.Reflection;         

namespace reg_test
{
    public class zennodor_reg
    {
        
        public OpenNETCF.Win32.RegistryKey myReg;        
        /// <summary>
        /// Defaults that ChangeLanguage replaces. The static ones are shared by every instance and
        /// by the static KeyValidation, so each new instance overwrites them for all callers.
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
         /// progName names the program's registry subkey, progCode is stored as its RegKey, and
         /// bundleCode is passed on to the registration form.
         /// </summary>
         private string progName;              
        private string progCode;
        private string bundleCode;        
        private TextBox tb;
        DrateRia.Kripter m_kripter;
        

        public zennodor_reg(string progName, string bundleCode, string progCode)
        {
            this.progName = progName;
            this.progCode = progCode;
            this.bundleCode = bundleCode;
            m_kripter = new DrateRia.Kripter();
            ChangeLanguage();
        }

        public bool progResgister()
        {            
            OpenNETCF.Win32.RegistryKey myReg = OpenNETCF.Win32.Registry.LocalMachine;
            // A vendor key that already exists means a later run. A program without its own
            // subkey, such as a second program of the bundle, gets fresh trial values first.
            if (myReg.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR") != null)
            {
                

                if (myReg.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName) == null)                
                    AddRegisterValues(myReg);
                
                    // A bundle licensed as "-1" allows every program. GetValue falls back to 1
                    // when the value is missing, which counts as not licensed.
                    if (myReg.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\ZENNODORBundle") != null)
                        if (myReg.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\ZENNODORBundle").GetValue("Licenced", (object)1).ToString() == "-1")
                            return true;
   
                if (isBundleLicenced(myReg))
                    return true;
                else
                {
                    // Application.Exit does not end this method, so the caller still receives
                    // false.
                    Application.Exit();
                    return false;
                }
                
            }

            // First run: the bundle is marked unlicensed ("1") and given the fixed key "BN1", and
            // the program's trial values follow; the method returns false here without exiting.
            myReg.CreateSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR");
            myReg.CreateSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\ZENNODORBundle");
            myReg.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\ZENNODORBundle", true).SetValue("Licenced", "1");
            myReg.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\ZENNODORBundle", true).SetValue("RegKey", "BN1");

            string sDevID = DevID.devid.GetDeviceID();
            // ProgramCode later appends this Client value to a program code.
            myReg.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\ZENNODORBundle", true).SetValue("Client", sDevID);
                

                AddRegisterValues(myReg);
                return false;
        }

        

        /// <summary>
        /// Writes the program's version, an install date and last-run date of today, an expiry 15
        /// days ahead, progCode as RegKey and the unlicensed mark "1". Dates are written
        /// month/day/year without zero padding, so month 3 and day 5 give "3/5/" followed by the
        /// year.
        /// </summary>
        private void AddRegisterValues(OpenNETCF.Win32.RegistryKey regKey)
        {
            
            regKey.CreateSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName);
            regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName, true);
            regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName, true).SetValue("Version", "1.0");
            string day = Globals.DFI.Calendar.GetDayOfMonth(DateTime.Now).ToString();
            string month = Globals.DFI.Calendar.GetMonth(DateTime.Now).ToString();
            string year = Globals.DFI.Calendar.GetYear(DateTime.Now).ToString();
            string expDate;
            string expDate_d = month + "/" + day + "/" + year;
            regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName, true).SetValue("Install Date", expDate_d);
            
            string addday = System.DateTime.Now.AddDays(Convert.ToDouble(15)).Day.ToString();
            string addmonth = System.DateTime.Now.AddDays(Convert.ToDouble(15)).Month.ToString();    
            string addyear = System.DateTime.Now.AddDays(Convert.ToDouble(15)).Year.ToString();  
            expDate = addmonth + "/" + addday + "/" + addyear;            
            regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName, true).SetValue("Exp Date", expDate);
            regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName, true).SetValue("Last Date", expDate_d);
            regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName, true).SetValue("RegKey", progCode);
            regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName, true).SetValue("Licenced", "1");
        }

        private bool isBundleLicenced(OpenNETCF.Win32.RegistryKey regKey)
        {
            // Today at midnight, used for the clock-change checks.
            DateTime sys_date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                                            0, 0, 0, 0);

            // A program licensed as "-1" skips all date checks.
            if (regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName).GetValue("Licenced", (object)1).ToString() == "-1")
                return true;

            int idx = 0;

            string exp_date = regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName).GetValue("Exp Date", (object)1).ToString();

            // The month is read up to the first slash, the day up to the second, and the year as
            // the four characters after the second. For "3/5/" plus a year this gives month "3",
            // then idx 2 and day "5", then idx 3 and the year at 4. Text without two slashes or
            // four year digits makes Substring or Parse throw.
            string month = exp_date.Substring(idx, exp_date.IndexOf("/", idx) - idx);
            idx = exp_date.IndexOf("/", idx) + 1;
            string day = exp_date.Substring(idx, exp_date.IndexOf("/", idx) - idx);
            idx = exp_date.IndexOf("/", idx + 1);
            string year = exp_date.Substring(idx+1, 4);

            DateTime expDateTime = new DateTime(Int32.Parse(year), Int32.Parse(month), Int32.Parse(day), 0, 0, 0);

            // The expiry, at midnight, is compared with the current time. The program therefore
            // counts as expired from the start of the fifteenth day after install.
            if (expDateTime < DateTime.Now)
            {
                MessageBox.Show(sys_date.ToString());
                regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName, true).SetValue("Last Date", DateTime.Now.Month.ToString() + "/" + DateTime.Now.Day.ToString() + "/" + DateTime.Now.Year.ToString());

                if (DialogResult.Yes == MessageBox.Show(mesB1 + progName + mesB1_1, "Info", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    register form2 = new register(progName, progCode, bundleCode);
                    form2.ShowDialog();
                    form2.Dispose();
                    // Checks again after the form closes. If the program is now marked "-1" this
                    // returns true; otherwise the expiry prompt comes back until the user
                    // declines.
                    if (isBundleLicenced(regKey))
                        return true;    // registrared
                    else
                        return false;
                }
                else
                    return false; // unregistrared and trial period has expired
            }
            else
            {
                idx = 0;

                string last_date = regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName).GetValue("Last Date", (object)1).ToString();
                
                string last_month = last_date.Substring(idx, last_date.IndexOf("/", idx) - idx);
                idx = last_date.IndexOf("/", idx) + 1;
                string last_day = last_date.Substring(idx, last_date.IndexOf("/", idx) - idx);
                idx = last_date.IndexOf("/", idx + 1);
                string last_year = last_date.Substring(idx+1, 4);

                DateTime last_dateTime = new DateTime(Int32.Parse(last_year), Int32.Parse(last_month), Int32.Parse(last_day), 0, 0, 0);


                // A last run dated after today means the clock was set back, so the program is
                // refused.
                if (last_dateTime > sys_date)
                {
                    MessageBox.Show(mesB2, "System Info #1", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    return false;
                }
                else
                {
                    // Records today as the last run; the install check below still uses the
                    // previous last-run date read above.
                    regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName, true).SetValue("Last Date", DateTime.Now.Month.ToString() + "/" + DateTime.Now.Day.ToString() + "/" + DateTime.Now.Year.ToString());

                    idx = 0;

                    string inst_date = regKey.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName).GetValue("Install Date", (object)1).ToString();

                    string inst_month = inst_date.Substring(idx, inst_date.IndexOf("/", idx) - idx);
                    idx = inst_date.IndexOf("/", idx) + 1;
                    string inst_day = inst_date.Substring(idx, inst_date.IndexOf("/", idx) - idx);
                    idx = inst_date.IndexOf("/", idx + 1);
                    string inst_year = inst_date.Substring(idx+1, 4);

                    DateTime inst_dateTime = new DateTime(Int32.Parse(inst_year), Int32.Parse(inst_month), Int32.Parse(inst_day), 0, 0, 0);

                    // A last run dated before the install date is likewise treated as a changed
                    // clock.
                    if (last_dateTime < inst_dateTime)
                    {
                        MessageBox.Show(mesB2, "System Info #2", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        return false;
                    }

                    // Offers registration on each trial run. The method returns true whatever
                    // happens in the form.
                    if (DialogResult.Yes == MessageBox.Show(mesB5 + progName + mesB5_1 + expDateTime + mesB5_2, "Info", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                    {
                        register reg_form = new register(progName, progCode, bundleCode);
                        reg_form.ShowDialog();
                        reg_form.Dispose();
                    }
                } // else

                return true;    // installed, trial period
            }


        }



        /// <summary>
        /// Passes the entered key through getDeCiptedString and compares the result with the
        /// program's stored RegKey; a match sets the program's Licenced value to "-1". The program
        /// subkey must already exist, as progResgister ensures.
        /// </summary>
        public static bool KeyValidation(string clientKey, string progName)
        {

            OpenNETCF.Win32.RegistryKey myReg = OpenNETCF.Win32.Registry.LocalMachine;

            DrateRia.Kripter m_kripter = new DrateRia.Kripter();
            clientKey = m_kripter.getDeCiptedString(clientKey);

            if (myReg.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName).GetValue("RegKey", (object)1).ToString() == clientKey)
            {

                myReg.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\" + progName, true).SetValue("Licenced", "-1");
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
        /// Returns true only if all five program executables exist, each in its own folder under
        /// the parent of this assembly's folder.
        /// </summary>
        public static bool isBundleInst()
        {

            string strFileToCheck = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            strFileToCheck = Path.GetDirectoryName(strFileToCheck);
            FileInfo fi_lfd = new FileInfo(strFileToCheck + "\\GarneBex\\GarneBex.exe");
            FileInfo fi_fig = new FileInfo(strFileToCheck + "\\ZENNODORGeometry\\ZENNODORGeometry.exe");
            FileInfo fi_calc = new FileInfo(strFileToCheck + "\\NorvaZo\\NorvaZo.exe");
            FileInfo fi_form = new FileInfo(strFileToCheck + "\\ZENNODORFormula\\ZENNODORFormula.exe");
            FileInfo fi_conv = new FileInfo(strFileToCheck + "\\ZENNODORConvert\\ZENNODORConvert.exe");

            if (fi_lfd.Exists == false) return false;
            if (fi_fig.Exists == false) return false;
            if (fi_calc.Exists == false) return false;
            if (fi_form.Exists == false) return false;
            if (fi_conv.Exists == false) return false;
            return true;
        }
        /// <summary>
        /// Appends the bundle's Client value to the given code, so "AB" with client "1234567890"
        /// gives "AB1234567890". A missing value falls back to 1, giving "AB1".
        /// </summary>
        public static string ProgramCode(string progCode)
        {
            OpenNETCF.Win32.RegistryKey myReg = OpenNETCF.Win32.Registry.LocalMachine;

            string client_code = myReg.OpenSubKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\ZENNODOR\ZENNODORBundle").GetValue("Client", (object)1).ToString();
            progCode += client_code;
            return progCode;
        }

        /// <summary>
        /// Reads each message from the string table in the Languages folder under the parent of the
        /// assembly folder, by the id "REG-1-" plus the field's name, such as "REG-1-mesB1".
        /// </summary>
        private void ChangeLanguage()
        {
            string strFileToCheck = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            strFileToCheck = Path.GetDirectoryName(strFileToCheck);
            string strStringTable = strFileToCheck + "\\Languages\\";
            string strFormID = "REG-1-";
             
            mesB1 = CalcGraph.Languages.GetFromStringTable(strStringTable, strFormID + "mesB1");
            mesB1_1 = CalcGraph.Languages.GetFromStringTable(strStringTable, strFormID + "mesB1_1");
            mesB2 = CalcGraph.Languages.GetFromStringTable(strStringTable, strFormID + "mesB2");
            mesB3 = CalcGraph.Languages.GetFromStringTable(strStringTable, strFormID + "mesB3");
            mesB3_1 = CalcGraph.Languages.GetFromStringTable(strStringTable, strFormID + "mesB3_1");
            mesB4 = CalcGraph.Languages.GetFromStringTable(strStringTable, strFormID + "mesB4");
            mesB5 = CalcGraph.Languages.GetFromStringTable(strStringTable, strFormID + "mesB5");
            mesB5_1 = CalcGraph.Languages.GetFromStringTable(strStringTable, strFormID + "mesB5_1");
            mesB5_2 = CalcGraph.Languages.GetFromStringTable(strStringTable, strFormID + "mesB5_2");
        }

    }
}
