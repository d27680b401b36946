/*
 * Keeps a per-device trial and licence state in the local-machine registry under one shared key. A
 * bundle subkey holds the device ID and a bundle licence flag. Each program has its own subkey
 * with install, expiry and last-run dates, a registration code and a licence flag. progResgister
 * is the entry check: it creates missing keys and starts a 15-day trial, then through
 * isBundleLicenced it accepts a licensed program, enforces the trial and clock checks, or exits
 * the application. KeyValidation decrypts an entered key with Kripter and marks the program
 * licensed when the key matches the string ProgramCode builds.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OpenNETCF.Win32;
using CalcMeasures;
using ProbaSQL;

namespace reg_test
{
	public class zennodor_reg
	{
		#region CalcMeasures

        /// <summary>
        /// These static texts are localized only after an instance is constructed, because the
        /// instance method ChangeLanguage overwrites them. A KeyValidation call made before that
        /// shows the defaults.
        /// </summary>
        private static string mesB3 = "You have successfully registerred ";
        private static string mesB3_1 = ". Thank you for choosing our Products.";
        //
        private static string mesB4 = "The enterred key is not valid.";

		#endregion CalcMeasures
		
		#region PRIVATE REGION
        private string mesB1 = "The trial period of ";
        private string mesB1_1 = " has expired. Do you want to register now?";

        private string mesB2 = "Date has been Changed. Please set the Date right.";

        //
        private string mesB5 = "The trial period of ";
        private string mesB5_1 = " expires in ";
        private string mesB5_2 = ". Do you want to register now?";

		public RegistryKey myReg;

        private string progName;
		private string progCode;
		private string bundleCode;
		private TextBox tb;

		private DrateRia.Kripter m_kripter;
		#endregion

		#region Constructors
		public zennodor_reg(string progName, string bundleCode, string progCode)
		{
			tb = tb;
			this.progName = progName;
			this.progCode = progCode;
			this.bundleCode = bundleCode;
			m_kripter	=new DrateRia.Kripter();

			// Replaces every default message text with its language-table version.
			this.ChangeLanguage();

		}
		#endregion

		#region Public Methods

		public bool progResgister()
		{
			OpenNETCF.Win32.RegistryKey lclMachine	=	Registry.LocalMachine;
			// A flag value of "-1" means licensed and "1" means not licensed. GetValue falls back
			// to 1 when the value is missing, so an absent flag counts as unlicensed.
			if(lclMachine.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR") != null)
			{
				// check for progName
				if(lclMachine.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\"+this.progName) == null)
				{
					// A program seen for the first time gets its trial values before the checks
					// below read them.
					AddRegisterValues(lclMachine);
				}
				//if ifdbundle file is registered skip licencing
				if(lclMachine.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle")  !=	null)
				{
					if(lclMachine.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle").GetValue("Licenced", 1).ToString()== "-1" )
						return true;
				}
				if(isBundleLicenced(lclMachine) )
				{
					return true;
				}
				else
				{
					// The method still returns false after this call.
					Application.Exit();
				}
			}
			else
			{	
				// First run on the device: the bundle key is created unlicensed with the device ID
				// as Client, and the program's trial values are written. False is returned without
				// running the date checks.
				lclMachine.CreateSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR");
				lclMachine.CreateSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle");
				// Litsenced == "-1" OK
				// Litsenced == "1" no  LIC
				lclMachine.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle",true).SetValue("Licenced","1");	
				lclMachine.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle",true).SetValue("RegKey","BN1");
				string devid	=	DevID.devid.GetDeviceID();
				lclMachine.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle",true).SetValue("Client",devid);
				AddRegisterValues(lclMachine);
				return false;
			}
			return false;
		}

		private void AddRegisterValues(RegistryKey regKey)
		{
			// Register
			regKey.CreateSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\"+this.progName);
			regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\"+this.progName,true);
			regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\"+this.progName,true).SetValue("Version","1.0");
			// Install and last-run dates are today's date only, written as month/day/year.
			string day		=	Globals.DFI.Calendar.GetDayOfMonth(DateTime.Now).ToString();
			string month	=	Globals.DFI.Calendar.GetMonth(DateTime.Now).ToString();
			string year		=	Globals.DFI.Calendar.GetYear(DateTime.Now).ToString();
			string dt = month + "/" + day + "/" + year;

            regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + this.progName, true).SetValue("Install Date", dt);

			
			// The trial ends 15 days from now, so day 20 of a 31-day month gives day 4 of the next
			// month.
			string expDay	=	DateTime.Now.AddDays(15).Day.ToString();
			string expmonth	=	DateTime.Now.AddDays(15).Month.ToString();
			string expyear	=	DateTime.Now.AddDays(15).Year.ToString();
			string expDt	=expmonth + "/" + expDay + "/" + expyear;

            regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + this.progName, true).SetValue("Exp Date", expDt);
            regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + this.progName, true).SetValue("Last Date", dt);

            // RegKey is the program code that KeyValidation later joins with the device ID.
            regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + this.progName, true).SetValue("RegKey", this.progCode);
            regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + this.progName, true).SetValue("Licenced", "1");
		}

		private bool isBundleLicenced(RegistryKey regKey)
		{

			string day		=	Globals.DFI.Calendar.GetDayOfMonth(DateTime.Now).ToString();
			string month	=	Globals.DFI.Calendar.GetMonth(DateTime.Now).ToString();
			string year		=	Globals.DFI.Calendar.GetYear(DateTime.Now).ToString();
			string dttm = month + "/" + day + "/" + year;

			// Building the date string and parsing it back drops the time of day, so current is
			// midnight today.
			DateTime	current	=	DateTime.Parse(dttm,Globals.DFI);
			if(regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\"+this.progName).GetValue("Licenced", 1).ToString()== "-1" )
			{
				return true;
			}
			else
			{
				DateTime	expDt	=	DateTime.Parse(regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\"+this.progName).GetValue("Exp Date", 1).ToString(),Globals.DFI);
				// The expiry date is compared with the full current time, so the trial lapses at
				// the midnight that starts the stored expiry day.
				if(expDt < System.DateTime.Now)
				{
                    regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + this.progName, true).SetValue("Last Date", dttm);

					if(DialogResult.Yes == MessageBox.Show(mesB1 + this.progName + mesB1_1,"Info",MessageBoxButtons.YesNo,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1))
					{
						register frm	=	new register(this.progName,this.progCode,this.bundleCode);
						frm.ShowDialog();
						frm.Dispose();
						// Rechecks after the form closes. If the key was not accepted, the expiry
						// prompt repeats until the user answers No.
						if(isBundleLicenced(regKey))
						{
							return true;
						}
						else
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
				else
				{
					DateTime	lastDt	=	DateTime.Parse(regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\"+this.progName).GetValue("Last Date", 1).ToString(),Globals.DFI);
					// A stored last-run date later than today means the clock was moved back.
					if (lastDt > current)
					{
						MessageBox.Show(mesB2,"System Info #1",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
						return false ;
					}
					else
					{
                        // Last Date is rewritten only after the rollback test, so lastDt still
                        // holds the previous run's date.
                        regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\" + this.progName, true).SetValue("Last Date", dttm);

						DateTime instlDt	=	DateTime.Parse(regKey.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\"+this.progName).GetValue("Install Date", 1).ToString(),Globals.DFI);
						// A previous run dated before installation is also treated as a clock
						// change.
						if (lastDt < instlDt)
						{
							MessageBox.Show(mesB2,"System Info #2",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
							return false ;
						}
						else
						{
							if(DialogResult.Yes == MessageBox.Show(mesB5 + this.progName + mesB5_1 + expDt + mesB5_2,"Info",MessageBoxButtons.YesNo,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1))
							{
								register frm	=	new register(this.progName,this.progCode,this.bundleCode);
								frm.ShowDialog();
								frm.Dispose();
							}
							// During the trial the program runs whether or not the user registers.
							return true;
						}
					}
				}
			}		
		}

		public static bool KeyValidation(string clientKey,string progName)
		{
			OpenNETCF.Win32.RegistryKey lclMachine	=	Registry.LocalMachine;
			DrateRia.Kripter m_kripter	=new DrateRia.Kripter();
			clientKey	=	m_kripter.getDeCiptedString(clientKey);
			// The decrypted key must equal the program's RegKey followed by the bundle's Client
			// value.
			if((lclMachine.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\"+progName).GetValue("RegKey", 1).ToString() + lclMachine.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle").GetValue("Client", 1).ToString()) == clientKey)
				
			{
				
				lclMachine.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\"+progName,true).SetValue("Licenced", "-1");
				MessageBox.Show(mesB3 + progName +mesB3_1 ,"Info",MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1	);
				return true;
			}
			else
			{
				MessageBox.Show(mesB4,"Info",MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1	);
				return false ;
			}
		}

		public static bool isBundleInst()
		{
			string prg	=	Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			prg			= 	Path.GetDirectoryName(prg);
			#region bundle dependency
            // The bundle counts as installed only when all five executables exist, each in its own
            // folder under the parent of this assembly's directory. The first missing one returns
            // false.
            FileInfo GarneBex	=	new FileInfo(prg+"\\GarneBex\\GarneBex.exe");
            FileInfo ZENNODORGeometry 	=	new FileInfo(prg+"\\ZENNODORGeometry\\ZENNODORGeometry.exe");
            FileInfo ZENNODORCalc 	=	new FileInfo(prg+"\\ZENNODORCalc\\ZENNODORCalc.exe");
            FileInfo ZENNODORFormula=	new FileInfo(prg+"\\ZENNODORFormula\\ZENNODORFormula.exe");
            FileInfo GalsaLio=	new FileInfo(prg+"\\GalsaLio\\GalsaLio.exe");
			if(!GarneBex.Exists)	//Graph
			{
				return false;
			}
			else
				if(!ZENNODORGeometry.Exists)	//Geometry
				{
					return false;
				}
				else
					if(!ZENNODORCalc.Exists)	//Calc
					{
						return false;
					}
					else
						if(!ZENNODORFormula.Exists)	//Formula
						{
							return false;
						}
						else
							if(!GalsaLio.Exists)	//Converter
							{
								return false;
							}
							else
							{
								return true;
							}

			#endregion
		}

		public static string ProgramCode(string progCode)
		{
			RegistryKey lclMachine	=	Registry.LocalMachine;
			// Appending the Client device ID gives the plain string that KeyValidation expects
			// after decrypting.
			string clntcd	= lclMachine.OpenSubKey("HKEY_LOCAL_MACHINE\\SOFTWARE\\ZENNODOR\\ZENNODORBundle").GetValue("Client", 1).ToString() ;
			progCode	+=	clntcd;
			return progCode;
		}
		#endregion

        private void ChangeLanguage()
        {
            // Language strings come from the Languages folder under the parent of the assembly's
            // directory, using keys prefixed "REG-1-".
            string prgrm = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            prgrm = System.IO.Path.GetDirectoryName(prgrm);
            string sFilename = prgrm + "\\Languages\\";
            string stmp = "REG-1-";
            mesB1 = CalcMeasures.Languages.GetFromStringTable(sFilename, stmp + "mesB1");
            mesB1_1 = CalcMeasures.Languages.GetFromStringTable(sFilename, stmp + "mesB1_1");
            mesB2 = CalcMeasures.Languages.GetFromStringTable(sFilename, stmp + "mesB2");
            mesB3 = CalcMeasures.Languages.GetFromStringTable(sFilename, stmp + "mesB3");
            mesB3_1 = CalcMeasures.Languages.GetFromStringTable(sFilename, stmp + "mesB3_1");
            mesB4 = CalcMeasures.Languages.GetFromStringTable(sFilename, stmp + "mesB4");
            mesB5 = CalcMeasures.Languages.GetFromStringTable(sFilename, stmp + "mesB5");
            mesB5_1 = CalcMeasures.Languages.GetFromStringTable(sFilename, stmp + "mesB5_1");
            mesB5_2 = CalcMeasures.Languages.GetFromStringTable(sFilename, stmp + "mesB5_2");

        }


	}
}
