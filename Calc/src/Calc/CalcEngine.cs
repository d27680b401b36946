/*
 * Turns calculator key presses into two parallel strings: the text the user sees on the statement
 * line, and an expression string (Statement) that is sent to the dbcalculation object for
 * evaluation. GetValue is the single entry point. It records the pressed ImageButton and
 * dispatches on its type and action to handlers that append numbers, operators, functions,
 * brackets and constants. The number being typed lives in Display.ResultText. It is copied into
 * Statement, padded with zeros to Precision decimals, when an operator, bracket, power, percent or
 * result key takes it. Shared counters record how many closing parentheses are still owed, and
 * LastOperation and LastButtonType decide which keys are accepted next.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using IFD_ImageButton;
using ProbaSQL;
using System.Data.SqlServerCe;
namespace Calc
{
	/// <summary>
	/// Classe de &quot;Moteur de calcul&quot;
	/// </summary>
	public class CalcEngine
	{
		#region Declaration

		/// <summary>
		/// Evaluates the built expression strings; it is reached only through EvaluateStatement,
		/// which treats its answer as text to parse.
		/// </summary>
		private DBCal dbcalculation = new DBCal(DirectoryStructure.DatabaseLocation);
		private CalcMain m_display;
		private ImageButton m_button;
		/// <summary>
		/// Last result without thousands separators, set by GetResult and put back on the display
		/// by the ANS key; empty until the first result.
		/// </summary>
		private string ANS = "";
		/// <summary>
		/// Number of memory slots created in Initialization, so MActive ranges from 0 to MCount-1.
		/// </summary>
		private int MCount = 3;
		/// <summary>
		/// Memory slots held as strings; an empty string marks an unused slot, which GetMemory and
		/// the MR key test for.
		/// </summary>
		public ArrayList M;
		/// <summary>
		/// Zero-based index of the selected slot, so slot 0 is shown as M1.
		/// </summary>
		public int MActive = 0;
		/// <summary>
		/// Type of the previously handled button. AddOperation compares it with the current type so
		/// that two operators in a row replace each other instead of both being appended.
		/// </summary>
		private int m_LastButtonType = 0;
		/// <summary>
		/// Last token accepted into the statement, such as an operator, a function name, "^", "!",
		/// "(", ")", "pi", "e", "%" or "=". Most handlers check it to refuse keys that cannot
		/// follow.
		/// </summary>
		private string LastOperation = "";
		/// <summary>
		/// When true, GetResult evaluates the existing Statement again even after "=", and does not
		/// append the displayed number.
		/// </summary>
		public bool Recalculate = false;
		/// <summary>
		/// True while the displayed number is in "(-n)" form, so digit, point and backspace edits
		/// go before the trailing ")".
		/// </summary>
		private bool PlusMinus = false;
		/// <summary>
		/// Open brackets still owed a ")" in both the visible and the evaluated statement; shown on
		/// screen as "(n".
		/// </summary>
		private int BracketCount = 0;
		/// <summary>
		/// Second ")" owed by each function opened with the three-argument AddFunction, whose
		/// expression text leaves one parenthesis more open than the visible "name(". It is
		/// appended to Statement only.
		/// </summary>
		private int AdditionalBrackets = 0;
		/// <summary>
		/// Pending "power(" calls whose closing ")" has not been written yet.
		/// </summary>
		private int power = 0;
		/// <summary>
		/// Extra ")" owed by the "((180/pi())*" prefix that degree mode puts in front of arc
		/// functions.
		/// </summary>
		private int arcfunctions = 0;
		/// <summary>
		/// Extra ")" owed by the "/(" inside the arc cotangent expression.
		/// </summary>
		private int arccotg = 0;
		/// <summary>
		/// Expression passed to EvaluateStatement. It differs from the visible statement by padded
		/// literals, function spellings such as "power(" and "log10((", and the extra parentheses
		/// counted above.
		/// </summary>
		private string Statement = "";
		/// <summary>
		/// False means degrees: trig arguments are multiplied by pi()/180, arc results by 180/pi(),
		/// and EvaluateStatement runs Check_Tangens first.
		/// </summary>
		private bool DegRad = false;
		/// <summary>
		/// Decimals used to round results and constants and to pad number literals in Statement;
		/// with 3, "12" enters Statement as "12.000".
		/// </summary>
		public int Precision = 3;

		#endregion

		#region Properties

		/// <summary>
		/// GetValue sets this before each dispatch, and the handlers read button.Type into
		/// LastButtonType, so it must be set before any handler runs.
		/// </summary>
		public ImageButton button { get { return m_button; } set { m_button = value; } }
		public int LastButtonType { get { return m_LastButtonType; } set { m_LastButtonType = value; } }
		public CalcMain Display { get { return m_display; } set { m_display = value; } }

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="cm">Ecran de la calculatrice</param>
		public CalcEngine(CalcMain cm)
		{
			// Display has to be assigned before Initialization, which writes the first result and
			// the memory label to it.
			Display = cm;
			Initialization();
		}
		#endregion

		#region Methods

		/// <summary>
		/// méthode d'initialisation du moteur
		/// </summary>
		private void Initialization()
		{
			//Alimente le résultat
			UpdateVisualComponent("ResultText", EvaluateStatement("0"));
			//Alimente le témoin de mémoire
			UpdateMemoryVisualisation("M1");
			//Initialisation des mémoires
			M = new ArrayList();
			// Every slot starts empty; this must run before any memory key or GetMemory call
			// indexes M.
			for (int i = 0; i < MCount; i++)
				M.Add("");
		}

		/// <summary>
		/// méthode d'ajout de valeurs
		/// </summary>
		/// <param name="Value"></param>
		public void AddValue(string Value)
		{
			// After "=" the display shows the result, and digits are ignored until another key
			// changes LastOperation.
			if (LastOperation == "=") return;
			// A number shown in exponent form, from FE or a result, cannot take more digits.
			if (Display.ResultText.IndexOf("E") != -1) return;
			// Digits may not follow a token that already supplies an operand, such as ")", "!" or
			// a constant.
			if (!Check_LastOperation()) return;

			// A lone "0" is replaced rather than extended, so 0 then 7 gives "7".
			if (Display.ResultText == "0")
				UpdateVisualComponent("ResultText", Value);
			else
			{
				// In sign-changed form the digit goes before the closing bracket: "(-12)" plus 3
				// becomes "(-123)".
				if (!PlusMinus)
					UpdateVisualComponent("ResultText", Display.ResultText + Value);
				else
					UpdateVisualComponent("ResultText", Display.ResultText.Substring(0, Display.ResultText.Length - 1) + Value + ")");
			}
			LastButtonType = button.Type;
		}

		/// <summary>
		/// méthode d'ajout d'opérations
		/// </summary>
		/// <param name="Value"></param>
		public void AddOperation(string Value)
		{
			// An operator is refused while the display ends with a bare point such as "12.".
			if (!Check_PointValidation()) return;

			// A type different from the previous button's means a new operator. The same type
			// means an operator was pressed again, which the replacement branch below handles.
			if (LastButtonType != button.Type)
			{
				// After "=" Statement still holds the evaluated expression, so the operator
				// continues it with the previous result as the left operand.
				if (LastOperation == "=")
				{
					UpdateVisualComponent("StatementText", Display.StatementText + Value);
					Statement = Statement + Value;
				}
				else
				{
					// When the last token did not already supply an operand, the typed number is
					// taken here.
					if (Check_LastOperation())
					{
						UpdateVisualComponent("StatementText", Display.StatementText + Display.ResultText + Value);

						// The number is padded to Precision decimals. With Precision 3, "12" and
						// "+" give "12.000+", and "(-12)" gives "(-12.000)+" because the padding
						// goes inside the bracket.
						if (!Display.ResultText.StartsWith("(-"))
							Statement = Statement + Display.ResultText + this.EvaluatePrecision(Display.ResultText) + Value;
						else
							Statement = Statement + Display.ResultText.Substring(0, Display.ResultText.Length - 1) + this.EvaluatePrecision(Display.ResultText) + ")" + Value;

						// A pending power is closed in front of the operator just appended:
						// "power(2.000,3.000+" becomes "power(2.000,3.000)+".
						if (power != 0)
						{
							Statement = Statement.Substring(0, Statement.Length - 1) + ")" + Statement.Substring(Statement.Length - 1);
							power--;
						}
					}
					else
					{
						// After ")", "!", a constant or "%" there is no number to take, so only
						// the operator is added.
						UpdateVisualComponent("StatementText", Display.StatementText + Value);
						Statement = Statement + Value;
					}

					// Shows the running value of everything before the new operator, which is cut
					// off before evaluation.
					UpdateVisualComponent("MResultText", EvaluateStatement(Statement.Substring(0, Statement.Length - 1)));

				}
			}
			else
			{
				// A second operator in a row replaces the first in both strings: "12.000+"
				// followed by "*" gives "12.000*".
				UpdateVisualComponent("StatementText", Display.StatementText.Substring(0, Display.StatementText.Length - 1) + Value);
				Statement = Statement.Substring(0, Statement.Length - 1) + Value;
			}



			// The display is reset for the next operand, and any sign-changed form ends.
			UpdateVisualComponent("ResultText", "0");
			LastOperation = Value;
			LastButtonType = button.Type;
			PlusMinus = false;
		}

		/// <summary>
		/// Mise à jour du témoin de mémoire
		/// </summary>
		/// <param name="val"></param>
		public void UpdateMemoryVisualisation(string val)
		{
			Display.MemoryText = val;
		}

		/// <summary>
		/// méthode de modification du texte d'un objet du formulaire de calcul
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="val"></param>
		private void UpdateVisualComponent(string obj, string val)
		{

			// Routes a value to one display property by name; a name not listed is ignored.
			switch (obj)
			{
				case "ResultText":
					Display.ResultText = val;
					break;
				case "StatementText":
					Display.StatementText = val;
					break;
				case "BracketCountText":
					Display.BracketCountText = val;
					break;
				case "MResultText":
					Display.MResultText = val;
					break;
				case "PrecisionText":
					Display.PrecisionText = val;
					break;
			}
		}

		/// <summary>
		/// méthode de changement de signe du nombre saisit
		/// </summary>
		public void ChangeSign()
		{
			// A sign change applies only to a number being typed; "0" and a result after "=" are
			// left unchanged.
			if (LastOperation == "=") return;
			if (Display.ResultText == "0") return;

			// Negation wraps the number, so "12" becomes "(-12)"; the else branch strips "(-" and
			// ")" to give back "12".
			if (!Display.ResultText.StartsWith("(-"))
			{
				UpdateVisualComponent("ResultText", "(-" + Display.ResultText + ")");
				PlusMinus = true;
			}
			else
			{
				UpdateVisualComponent("ResultText", Display.ResultText.Substring(2, Display.ResultText.Length - 3));
				PlusMinus = false;
			}
		}

		/// <summary>
		/// méthode d'ajout du point pour valeur décimale
		/// </summary>
		public void AddPoint()
		{
			if (LastOperation == "=") return;
			// Only one point is allowed per number, and none after "=".
			if (Display.ResultText.IndexOf(".") != -1) return;

			// In sign-changed form the point also goes before the bracket: "(-12)" becomes
			// "(-12.)".
			if (!PlusMinus)
				UpdateVisualComponent("ResultText", Display.ResultText + ".");
			else
				UpdateVisualComponent("ResultText", Display.ResultText.Substring(0, Display.ResultText.Length - 1) + ".)");
		}

		/// <summary>
		/// méthode d'ajout d'ouverture de fonction
		/// </summary>
		/// <param name="Value">valeur visuell</param>
		/// <param name="CEValue">valeur de l'instruction avec IDbCommand</param>
		/// <param name="trigonomertic">si oui ou non c'est une fonction trigonométrique</param>
		public void AddFunction(string Value, string CEValue, bool trigonomertic)
		{
			// After ")" or "=" the function applies to the whole statement, which the
			// four-argument overload handles.
			if (LastOperation == ")" || LastOperation == "=")
				AddFunction(Value, CEValue, trigonomertic, true);
			else
			{
				if (!Check_LastOperation()) return;

				// In degree mode trig functions get their argument converted: "sin(" becomes
				// "sin((pi()/180)*(", and in radian mode "sin((". Either way two parentheses stay
				// open, as with the other expression texts GetValue passes.
				if (trigonomertic)
				{
					if (!DegRad)
						CEValue = CEValue + "(pi()/180)*(";
					else
						CEValue = CEValue + "(";

					// The degree/radian choice is locked until a close bracket brings BracketCount
					// to zero, or until a result or C.
					Display.RadioButtonEnable(false);
				}

				// One owed ")" goes to AdditionalBrackets and one to BracketCount. Closing the
				// bracket later writes both, the first visibly and the second only in Statement.
				AdditionalBrackets++;
				UpdateVisualComponent("StatementText", Display.StatementText + Value + "(");
				Statement = Statement + CEValue;
				BracketCount++;
				UpdateVisualComponent("BracketCountText", "(" + BracketCount);
				// LastOperation becomes the visible function name, which Check_LastOperation
				// accepts, so a number, bracket or another function may follow.
				LastOperation = Value;
				LastButtonType = button.Type;
			}
		}

		/// <summary>
		/// méthode d'ajout de fermeture de fonction
		/// </summary>
		/// <param name="Value">valeur visuell</param>
		/// <param name="CEValue">valeur de l'instruction avec IDbCommand</param>
		/// <param name="trigonomertic">si oui ou non c'est une fonction trigonométrique</param>
		/// <param name="additional">si oui ou non il y a des brackets additionels</param>
		public void AddFunction(string Value, string CEValue, bool trigonomertic, bool additional)
		{
			// Wrapping is refused while brackets are still open.
			if (BracketCount != 0) return;

			if (trigonomertic)
			{
				if (!DegRad)
					CEValue = CEValue + "(pi()/180)*(";
				else
					CEValue = CEValue + "(";

				Display.RadioButtonEnable(false);
			}
			// Both strings are wrapped and closed at once with "))": after 2 + 3 =, the sqrt key
			// gives "sqrt((2.000+3.000))".
			UpdateVisualComponent("StatementText", Value + "(" + Display.StatementText + ")");
			Statement = CEValue + Statement + "))";
			// Arc functions, whose counters GetValue raises just before this call, need one more
			// ")" for the degree prefix and one more for the "/(" of the arc cotangent.
			if (arcfunctions != 0)
			{
				Statement = Statement + ")";
				arcfunctions--;
			}
			if (arccotg != 0)
			{
				Statement = Statement + ")";
				arccotg--;
			}
			// The wrapped statement is evaluated at once. LastOperation ")" then lets operators
			// follow but refuses digits.
			UpdateVisualComponent("ResultText", "0");
			UpdateVisualComponent("MResultText", EvaluateStatement(Statement));
			LastOperation = ")";
			LastButtonType = button.Type;
		}

		/// <summary>
		/// méthode d'ajout de puissance
		/// </summary>
		public void Power()
		{
			if (LastOperation == "=") return;
			if (!Check_PointValidation()) return;

			// The number typed before "^" becomes the base. If Statement already ends with ")",
			// the base is that bracketed part and the display is not appended.
			if (Statement.Length != 0)
			{
				if (Statement.Substring(Statement.Length - 1, 1) != ")")
				{
					if (Check_LastOperation())
					{
						UpdateVisualComponent("StatementText", Display.StatementText + Display.ResultText);

						if (!Display.ResultText.StartsWith("(-"))
							Statement = Statement + Display.ResultText + this.EvaluatePrecision(Display.ResultText);
						else
							Statement = Statement + Display.ResultText.Substring(0, Display.ResultText.Length - 1) + this.EvaluatePrecision(Display.ResultText) + ")";
					}
				}
			}
			else
			{
				// An empty statement means the displayed number is the first operand.
				UpdateVisualComponent("StatementText", Display.StatementText + Display.ResultText);

				if (!Display.ResultText.StartsWith("(-"))
					Statement = Statement + Display.ResultText + this.EvaluatePrecision(Display.ResultText);
				else
					Statement = Statement + Display.ResultText.Substring(0, Display.ResultText.Length - 1) + this.EvaluatePrecision(Display.ResultText) + ")";
			}

			// Chained powers: the previous "power(a,b" is closed first, so it becomes the base of
			// the next one, and is no longer pending.
			if (LastOperation == "^")
			{
				Statement = Statement + ")";
				power--;
			}

			// Finds where the base starts and inserts "power(" there, ending with the comma for
			// the exponent: "1.000+2.000" becomes "1.000+power(2.000,".
			if (Statement.Substring(Statement.Length - 1, 1) == ")")
			{
				// A bracketed or function base is found by bracket matching, so
				// "1.000+sqrt((4.000))" becomes "1.000+power(sqrt((4.000)),".
				int k = GetPreviousFunction(false);
				Statement = Statement.Substring(0, k) + "power(" + Statement.Substring(k) + ",";
			}
			else
			{
				int k = GetPreviousValue(false);
				Statement = Statement.Substring(0, k) + "power(" + Statement.Substring(k) + ",";
			}

			// Only "^" is shown; "power(" and its ")" exist in Statement alone, and the ")" is
			// written by the next operator, bracket close or result.
			UpdateVisualComponent("StatementText", Display.StatementText + "^");
			UpdateVisualComponent("ResultText", "0");
			power++;
			LastOperation = "^";
			LastButtonType = button.Type;
		}

		/// <summary>
		/// Méthode qui permet de trouver le début de la dernière valeur
		/// </summary>
		/// <param name="skiplast"></param>
		/// <returns></returns>
		private int GetPreviousValue(bool skiplast)
		{
			int i;
			// Starts at the last character, or one earlier when skiplast drops a trailing
			// operator.
			if (!skiplast)
				i = Statement.Length - 1;
			else
				i = Statement.Length - 2;
			while (true)
			{
				// Walks left until the character before the position is an operator or "(", and
				// returns the start index of the last number. For "1.000+2.000" it stops at 6
				// because index 5 is "+"; reaching the start returns 0.
				if (Statement[i - 1].ToString() == "+" || Statement[i - 1].ToString() == "-" || Statement[i - 1].ToString() == "*"
					|| Statement[i - 1].ToString() == "/" || Statement[i - 1].ToString() == "(")
					break;
				i--;
				if (i == 0)
					break;
			}
			return i;
		}

		/// <summary>
		/// Méthode qui permet de trouver la bracket d'ouverture d'une fonction
		/// </summary>
		/// <param name="skiplast"></param>
		/// <returns></returns>
		private int GetPreviousFunction(bool skiplast)
		{
			int k;
			// Bracket balance while walking left: each ")" adds one and each "(" takes one away.
			int iBrackets = 0;
			if (!skiplast)
				k = Statement.Length - 1;
			else
				k = Statement.Length - 2;
			while (true)
			{
				if (Statement[k].ToString() == ")")
					iBrackets = iBrackets + 1;
				if (Statement[k].ToString() == "(")
					iBrackets = iBrackets - 1;

				if (k > 0)
				{
					// A start is accepted only once every bracket seen is matched, so operators
					// inside brackets do not stop the walk. For "1.000+sqrt((4.000))" the walk
					// passes over "sqrt" and stops at 6, just after "+".
					if (iBrackets == 0)
					{
						if (Statement[k - 1].ToString() == "+" || Statement[k - 1].ToString() == "-" || Statement[k - 1].ToString() == "*"
							|| Statement[k - 1].ToString() == "/" || Statement[k - 1].ToString() == "(")
							break;
					}
				}
				k--;
				// Reaching index 0 returns 0, which makes the whole statement the operand.
				if (k == 0)
					break;
			}
			return k;
		}

		/// <summary>
		/// méthode d'ajout de factoriel
		/// </summary>
		public void NFac()
		{
			// Factorial applies only to a freshly typed, non-negative whole number; after ")", "="
			// or another "!" there is none to take.
			if (LastOperation == "!") return;
			if (LastOperation == ")") return;
			if (LastOperation == "=") return;
			if (!Check_PointValidation()) return;
			if (Display.ResultText.StartsWith("(-")) return;
			if (Display.ResultText.IndexOf(".") != -1) return;

			// The factorial value itself is appended to Statement rather than a call: 5 gives
			// "120", while the visible text shows "!5".
			double a = Fact(int.Parse(Display.ResultText));
			UpdateVisualComponent("StatementText", Display.StatementText + "!" + Display.ResultText);
			Statement = Statement + a.ToString(Globals.NFI);
			UpdateVisualComponent("MResultText", EvaluateStatement(Statement));
			UpdateVisualComponent("ResultText", "0");
			// "!" is one of the tokens that Check_LastOperation treats as an operand, so digits
			// cannot follow directly.
			LastOperation = "!";
			LastButtonType = button.Type;
		}

		/// <summary>
		/// méthode de calcul de la factorielle
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		private double Fact(double i)
		{
			// Recursive product down to 0, so Fact(0) is 1 and Fact(5) is 5*4*3*2*1 = 120; NFac
			// passes it only whole, non-negative values.
			if (i == 0)
				return 1;
			else
				return i * Fact(i - 1);
		}

		/// <summary>
		/// méthode d'ajout de constante
		/// </summary>
		/// <param name="Value"></param>
		/// <param name="Show"></param>
		public void AddConstant(string Value, string Show)
		{
			if (LastOperation == "=") return;
			if (!Check_LastOperation()) return;

			// Show is the visible name and Value the rounded number appended to Statement; the
			// displayed number is not used.
			UpdateVisualComponent("StatementText", Display.StatementText + Show);
			Statement = Statement + Value;
			UpdateVisualComponent("ResultText", "0");
			UpdateVisualComponent("MResultText", EvaluateStatement(Statement));
			// Storing "pi" or "e" as LastOperation makes Check_LastOperation refuse digits,
			// functions and a second constant next.
			LastOperation = Show;
			LastButtonType = button.Type;
		}

		/// <summary>
		/// méthode d'ajout de pourcent
		/// </summary>
		/// <param name="Value">valeur visuell</param>
		/// <param name="CEValue">valeur de l'instruction avec IDbCommand</param>
		public void Percent(string Value, string CEValue)
		{
			if (LastOperation == "=") return;
			// Percent is accepted only right after an operator, when Statement ends with that
			// operator and the display holds the percentage.
			if (LastOperation != "+" && LastOperation != "-" && LastOperation != "*" && LastOperation != "/" && LastOperation != "^") return;
			if (!Check_PointValidation()) return;

			int i;
			// The character before the trailing operator decides how to find the left operand: ")"
			// means a bracketed part, anything else a plain number. Both searches use skiplast so
			// the operator is passed over.
			if (Statement.Substring(Statement.Length - 2, 1) == ")")
				i = GetPreviousFunction(true);
			else
				i = GetPreviousValue(true);

			// The left operand and its operator are copied into a new bracket, and the copied
			// operator becomes "*": "200.000+" becomes "200.000+(200.000*".
			Statement = Statement + "(" + Statement.Substring(i);
			Statement = Statement.Substring(0, Statement.Length - 1) + "*";
			UpdateVisualComponent("StatementText", Display.StatementText + Display.ResultText + Value);

			// With display 10 and Precision 3 the statement ends as
			// "200.000+(200.000*10.000*(1.000/100.000))", which evaluates to 220.
			Statement = Statement + Display.ResultText + EvaluatePrecision(Display.ResultText) + CEValue + ")";

			UpdateVisualComponent("ResultText", "0");
			UpdateVisualComponent("MResultText", EvaluateStatement(Statement));
			LastOperation = Value;
			LastButtonType = button.Type;
		}

		/// <summary>
		/// méthode qui permet de retourner la valeur en mémoire
		/// </summary>
		/// <returns></returns>
		public string GetMemory()
		{
			int returnMemory;
			// Slots are shown one-based, so MActive 0 is M1.
			returnMemory = MActive + 1;

			if (M[MActive].ToString() != "")
				return "M" + returnMemory + " = " + M[MActive];
			else
			{

				string lgCd = "C-1-";
				Languages lg = new Languages();

				// For an empty slot, a label from the string table keyed "C-1-M1" to "C-1-M3" is
				// used when the Languages status is 1. Otherwise, or for a slot beyond 3, "Mn
				// (Empty)" is built.
				if (lg.Status == 1)
				{
					switch (returnMemory)
					{
						case 1:
							return lg.GetFromStringTable(lgCd + "M1");
						case 2:
							return lg.GetFromStringTable(lgCd + "M2");
						case 3:
							return lg.GetFromStringTable(lgCd + "M3");
						default:
							return "M" + returnMemory + " (Empty)";
					}
				}
				else
				{
					return "M" + returnMemory + " (Empty)";
				}

			}
		}

		/// <summary>
		/// méthode d'ajout aux mémoires
		/// </summary>
		/// <param name="Operation"></param>
		private void MemoryOperation(string Operation)
		{
			// Builds slot, operator and display into one expression and stores its rounded result:
			// slot "5", "+" and display "1'000" evaluate "5+1000". An empty slot gives an
			// expression starting with the operator.
			M[MActive] = EvaluateStatement(M[MActive] + Operation + RemoveDigitalGrouping(Display.ResultText));
		}

		/// <summary>
		/// méthode qui retourne la dernière operatio
		/// </summary>
		/// <returns></returns>
		public string GetLastOperation()
		{
			return LastOperation;
		}

		/// <summary>
		/// méthode qui est appelé quand on presse le bouton Fe
		/// </summary>
		public void FE()
		{
			// A display ending in a bare point is left alone; otherwise it switches between plain
			// and exponent notation.
			if (!Check_PointValidation()) return;

			UpdateVisualComponent("ResultText", ChangePresentation(Display.ResultText));
		}

		/// <summary>
		/// méthode qui change le type de visualization du nombre affiché
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private string ChangePresentation(string val)
		{
			string st;
			int point, E;
			string negative = "";
			string rigth;

			// Separators are removed and a leading minus is set aside, so the conversion sees only
			// digits, one point and an optional E part; the sign is restored on return.
			st = RemoveDigitalGrouping(val);
			if (st[0].ToString() == "-")
			{
				negative = "-";
				st = st.Substring(1);
			}

			E = st.IndexOf("E");
			point = st.IndexOf(".");
			// Without a point, point equals the length, which is the count of integer digits.
			if (point == -1)
				point = st.Length;

			if (E == -1)
			{
				// Plain integers move the point after the first digit: "12345" gives "1.2345E+4",
				// and "1200" gives "1.2E+3" once trailing zeros are trimmed.
				if (point == st.Length)
				{
					st = st.Substring(0, 1) + "." + st.Substring(1) + Point_MoveLeft(point);
					st = Point_RemoveEndingZeros(st, st.IndexOf("E"));
				}
				else
				{
					// Numbers below 1 become negative exponents, so "0.005" gives "5E-3"; a single
					// non-zero integer digit just gets "E+0", so "3.5" gives "3.5E+0".
					if (point == 1)
					{
						if (st.Substring(0, 1) == "0")
							st = Point_RemoveLeadingZeros(st);
						else
							st = st + "E+0";
					}
					else
						st = st.Substring(0, 1) + "." + st.Substring(1, point - 1) + st.Substring(point + 1) + Point_MoveLeft(point);

					// Longer integer parts shift the point left, so "123.45" gives "1.2345E+2",
					// then zeros before the E are trimmed.
					st = Point_RemoveEndingZeros(st, st.IndexOf("E"));
				}
			}
			else
			{
				// Without a point, the exponent counts zeros to append or prepend: "5E+3" gives
				// "5000" and "5E-3" gives "0.005".
				if (point == st.Length)
				{
					st = Point_AddZeros(st, E);
				}
				else
				{
					// A non-negative exponent pads the mantissa and moves the point right:
					// "1.2345E+4" becomes "1.23450000E+4", then "12345.0000", then "12345".
					if (int.Parse(st.Substring(E + 1)) >= 0)
					{
						rigth = Point_AddZeros(st, E) + st.Substring(E);
						st = Point_MoveRight(rigth, rigth.IndexOf("E"));
						st = Point_RemoveEndingZeros(st);
					}
					else
					{
						// A negative exponent drops the point and prepends zeros: "1.25E-2"
						// becomes "125E-2" and then "0.0125". The E index drops by one because the
						// point was removed.
						st = st.Substring(0, point) + st.Substring(point + 1);
						st = Point_AddZeros(st, E - 1);
					}
				}
			}
			return negative + st;
		}

		/// <summary>
		/// méthode qui elleve les zeros d'un nombre
		/// </summary>
		/// <param name="st"></param>
		/// <param name="E"></param>
		/// <returns></returns>
		private string Point_RemoveEndingZeros(string st, int E)
		{
			// Splits off the exponent part, trims trailing "0" and "." from the mantissa without
			// touching index 0, and rejoins: "1.200E+3" gives "1.2E+3" and "5.E+0" gives "5E+0".
			string F = st.Substring(E);
			st = st.Substring(0, E);
			E--;
			for (; E > 0; E--)
			{
				if (st[E].ToString() == "0" || st[E].ToString() == ".")
					st = st.Substring(0, E);
				else
					break;
			}
			return st + F;
		}

		private string Point_RemoveEndingZeros(string st)
		{
			// Plain numbers without a point come back unchanged. Otherwise trailing zeros are
			// removed, then the point itself, so "12345.0000" gives "12345" and "1.50" gives
			// "1.5".
			if (st.IndexOf(".") == -1)
				return st;
			else
			{
				for (int i = st.Length - 1; i > 0; i--)
				{
					if (st[i].ToString() == "0" || st[i].ToString() == ".")
					{
						if (st[i].ToString() == ".")
						{
							st = st.Substring(0, i);
							break;
						}
						else
							st = st.Substring(0, i);
					}
					else
						break;
				}
				return st;
			}
		}

		/// <summary>
		/// méthode qui rajoute des 0 à un nombre
		/// </summary>
		/// <param name="st"></param>
		/// <param name="E"></param>
		/// <returns></returns>
		private string Point_AddZeros(string st, int E)
		{
			int value, m;
			string exponent;
			string sign = "";

			exponent = st.Substring(E + 1);
			st = st.Substring(0, E);
			// The digits before index E are extended by one zero per unit of exponent. Zeros are
			// appended for a positive exponent and prepended for a negative one, where the first
			// digit is then replaced by "0.", so "5" with -3 goes from "0005" to "0.005".
			value = int.Parse(exponent);
			m = value;
			while (value != 0)
			{
				if (value > 0)
				{
					st = st + "0";
					value--;
				}
				else
				{
					st = "0" + st;
					sign = "0.";
					value++;
				}
			}
			// An exponent of 0 returns the digits unchanged.
			if (m == 0)
				return st;
			else
			{
				if (sign != "")
					st = sign + st.Substring(1);
				return st;
			}
		}

		/// <summary>
		/// méthode qui enleve les 0 non significatif devant un nombre
		/// </summary>
		/// <param name="st"></param>
		/// <returns></returns>
		private string Point_RemoveLeadingZeros(string st)
		{
			int i, count;
			// Expects "0.0…" text. count starts at 1 and grows for each zero after the point, so
			// "0.0125" gives count 2 and "1.25E-2". A single digit after the zeros gets no point,
			// so "0.005" gives "5E-3".
			count = 1;
			for (i = 2; st.Substring(i, 1) == "0"; i++)
				count++;

			if (st.Substring(count + 1).Length > 1)
				return st.Substring(count + 1, 1) + "." + st.Substring(count + 2) + "E-" + count;
			else
				return st.Substring(count + 1, 1) + "E-" + count;
		}

		/// <summary>
		/// méthode qui voyage le point cours à gauche
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		private string Point_MoveLeft(int point)
		{
			int i;
			int count = 0;
			// Counts point-1, the places the point moves left to leave one integer digit: 5 gives
			// "E+4", and 1 or less gives "E+0".
			for (i = point; i > 1; i--)
				count++;
			return "E+" + count;
		}

		/// <summary>
		/// méthode qui voyage le point cours à droite
		/// </summary>
		/// <param name="st"></param>
		/// <param name="E"></param>
		/// <returns></returns>
		private string Point_MoveRight(string st, int E)
		{
			int count, point;
			string exponent;
			exponent = st.Substring(E + 1);
			point = st.IndexOf(".");
			st = st.Substring(0, E);
			count = int.Parse(exponent);
			// Moves the point right by the exponent: "1.23450000E+4" gives "12345.0000". When no
			// digits remain after the new position, the point is dropped.
			if (point + count + 1 < st.Length)
				st = st.Substring(0, point) + st.Substring(point + 1, count) + "." + st.Substring(point + count + 1);
			else
				st = st.Substring(0, point) + st.Substring(point + 1, count);
			return st;
		}

		/// <summary>
		/// méthode qui evalue la chaine contenu par statement
		/// </summary>
		/// <param name="Value"></param>
		/// <returns></returns>
		public string EvaluateStatement(string Value)
		{
			// In degree mode the expression is checked first. When Check_Tangens reports the
			// "tg(90)" case, "0" is returned without evaluating.
			if (DegRad == false)
				if (Check_Tangens(Value) == false)
					return "0";

			Value = dbcalculation.Calculate(Value);
			try
			{

				// The evaluator's answer is parsed with Globals.NFI and rounded to Precision, so
				// 2.71828 becomes "2.718" with Precision 3.
				double n = double.Parse(Value, Globals.NFI);
				n = Math.Round(n, Precision);
				Value = n.ToString(Globals.NFI);
			}
			catch (Exception)
			{
				// Text that does not parse is shown in a warning box unless it is empty, and "0"
				// is returned in its place.
				if (Value != "")
					MessageBox.Show(Value, Languages.GetMessage("C-04"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return "0";
			}

			return Value;
		}

		/// <summary>
		/// méthode qui évalue la précision du calcul
		/// </summary>
		/// <param name="Value"></param>
		/// <returns></returns>
		private string EvaluatePrecision(string Value)
		{
			string st = ".";
			int point = 0;
			point = Value.IndexOf(".");
			// Returns the zeros to append to a number literal so it carries Precision decimals.
			// With 3, "12" gets ".000" and "1.5" gets "00"; exponent forms get nothing.
			if (Value.IndexOf("E") != -1)
				return "";
			else
			{
				if (point == -1)
				{
					for (int i = 0; i < Precision; i++)
						st = st + "0";
					return st;
				}
				else
				{

					st = "";
					// No padding is added once the part from the point on, point included, is at
					// least Precision characters long.
					if (Value.Substring(point).Length >= Precision)
						return "";
					else
					{
						int e = Precision - Value.Substring(point + 1).Length;
						for (int i = 0; i < e; i++)
							st = st + "0";
						return st;
					}
				}
			}
		}

		/// <summary>
		/// méthode qui effectue le dernier calcul
		/// </summary>
		private void GetResult()
		{
			string returnValue = "";
			// A second "=" does nothing unless Recalculate is set.
			if (LastOperation == "=" && !Recalculate) return;
			if (!Check_PointValidation()) return;
			// The displayed number is taken as the last operand, unless the last token already
			// supplied one or Recalculate asks to evaluate Statement as it is.
			if (Check_LastOperation() && !Recalculate)
			{
				UpdateVisualComponent("StatementText", Display.StatementText + Display.ResultText);

				if (!Display.ResultText.StartsWith("(-"))
					Statement = Statement + Display.ResultText + this.EvaluatePrecision(Display.ResultText);
				else
					Statement = Statement + Display.ResultText.Substring(0, Display.ResultText.Length - 1) + this.EvaluatePrecision(Display.ResultText) + ")";
			}

			// Each pending wrapper counter is closed once here, before CloseStatement writes the
			// owed function and bracket closings.
			if (power != 0)
			{
				Statement = Statement + ")";
				power--;
			}
			if (arcfunctions != 0)
			{
				Statement = Statement + ")";
				arcfunctions--;
			}
			if (arccotg != 0)
			{
				Statement = Statement + ")";
				arccotg--;
			}

			CloseStatement();
			returnValue = EvaluateStatement(Statement);
			// The result gets thousands separators for display, while ANS keeps the plain form so
			// it can be reused as input.
			returnValue = AddDigitalGrouping(returnValue);
			Display.ResultText = returnValue;
			ANS = RemoveDigitalGrouping(Display.ResultText);
			Display.MResultText = "";
			LastOperation = "=";
			LastButtonType = button.Type;
			// The degree/radian choice is unlocked once the statement is complete.
			Display.RadioButtonEnable(true);
		}

		/// <summary>
		/// méthode qui rajoute des séparateurs aux milliers 
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private string AddDigitalGrouping(string val)
		{
			// Infinity and exponent forms are returned as they are.
			if (val == "Infinity")
				return val;

			// car : 0 <= nombre de signe <= 1

			int i = 0;
			string subString = "";
			string nombre = "";
			int length = 0;
			int counter = 1;

			if (val.IndexOf("E") != -1)
				return val;
			else
			{
				// A leading minus and the fractional part are set aside, so only integer digits
				// are grouped.
				if (val[0].ToString() == "-")
				{
					nombre = "-";
					val = val.Substring(1);
				}

				i = val.IndexOf(".");
				length = val.Length - 1;

				if (i != -1)
				{
					subString = val.Substring(i);
					val = val.Substring(0, i);
					length = i - 1;
				}

				// Walks the integer digits from the right and inserts "'" after every third:
				// "1234567.89" becomes "1'234'567.89".
				for (; length > 0; length--)
				{
					if (counter == 3)
					{
						val = val.Substring(0, length) + "'" + val.Substring(length);
						counter = 1;
					}
					else
						counter++;
				}

				return nombre + val + subString;
			}
		}

		/// <summary>
		/// méthode qui retire les éventuels séparateurs dans la valeur de l'affiche chiffré
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public string RemoveDigitalGrouping(string val)
		{
			// Strips both "," and "'" so display text can be parsed or appended to Statement.
			val = val.Replace(",", "");
			val = val.Replace("'", "");
			return val;
		}

		/// <summary>
		/// méthode qui ferme la requéte visuel 
		/// </summary>
		private void CloseStatement()
		{
			// Function closings come first and go only into Statement; then each open bracket is
			// closed in both strings, leaving both counters at zero.
			while (AdditionalBrackets != 0)
				AddBrackets();
			while (BracketCount != 0)
			{
				UpdateVisualComponent("StatementText", Display.StatementText + ")");
				Statement = Statement + ")";
				BracketCount--;
			}
			UpdateVisualComponent("BracketCountText", "");
		}

		/// <summary>
		/// vérifie la validation du calcul
		/// </summary>
		/// <returns></returns>
		private bool Check_PointValidation()
		{
			// False when the display ends with a bare point, such as "12."; the callers then
			// ignore the key.
			if (Display.ResultText.Substring(Display.ResultText.Length - 1, 1) == ".")
				return false;
			else
				return true;
		}

		/// <summary>
		/// vérifie la validations de dernier calcul
		/// </summary>
		/// <returns></returns>
		private bool Check_LastOperation()
		{
			// True unless the last token already supplies an operand: ")", "!", "pi", "e", "%" or
			// "E". Callers use it to refuse digits, functions and constants, and to decide whether
			// the displayed number must be appended.
			if (LastOperation != ")" &&
				LastOperation != "!" &&
				LastOperation != "pi" &&
				LastOperation != "e" &&
				LastOperation != "%" &&
				LastOperation != "E")
				return true;
			else
				return false;
		}

		/// <summary>
		/// méthode qui vérifie la tangeante
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private bool Check_Tangens(string val)
		{
			tan t = new tan();
			// Only the exact answer "tg(90)" from t.correction stops evaluation, after a localized
			// warning.
			if (t.correction(val, Precision) == "tg(90)")
			{
				MessageBox.Show(Languages.GetMessage("C-13"), Languages.GetMessage("C-04"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}
			else
				return true;
		}


		#endregion

		#region méthodes de boutons

		/// <summary>
		/// méthode d'appel du bouton - C -
		/// </summary>
		private void C()
		{
			// Resets the display, both statement strings and every counter; DegRad, Precision, ANS
			// and the memory slots are kept.
			UpdateVisualComponent("ResultText", "0");
			UpdateVisualComponent("StatementText", "");
			Statement = "";
			UpdateVisualComponent("MResultText", "");
			UpdateVisualComponent("BracketCountText", "");
			Display.RadioButtonEnable(true);
			LastOperation = "";
			LastButtonType = 0;
			PlusMinus = false;
			BracketCount = 0;
			AdditionalBrackets = 0;
			arccotg = 0;
			arcfunctions = 0;
			power = 0;
		}

		/// <summary>
		/// méthode d'appel du bouton - CE -
		/// </summary>
		private void CE()
		{
			// Clears only the number being typed; a result after "=" is kept.
			if (LastOperation == "=") return;

			UpdateVisualComponent("ResultText", "0");
			PlusMinus = false;
		}

		/// <summary>
		/// méthode d'appel du bouton - Backspace -
		/// </summary>
		private void Backspace()
		{
			if (LastOperation == "=") return;
			if (Display.ResultText.IndexOf("E") != -1) return;
			// Removes the last digit, or in "(-n)" form the digit before ")", so "(-12)" becomes
			// "(-1)".
			if (Display.ResultText != "0")
			{
				if (!PlusMinus)
					UpdateVisualComponent("ResultText", Display.ResultText.Substring(0, Display.ResultText.Length - 1));
				else
					UpdateVisualComponent("ResultText", Display.ResultText.Substring(0, Display.ResultText.Length - 2) + ")");
			}
			// An emptied display or "(-)" falls back to "0" and leaves sign-changed form.
			if (Display.ResultText.Length == 0 || Display.ResultText == "(-)")
			{
				UpdateVisualComponent("ResultText", "0");
				PlusMinus = false;
			}
		}

		/// <summary>
		/// méthode d'appel du bouton - () - (ajout d'un bracket sur le dernier élément du calcul)
		/// </summary>
		private void Brackets()
		{
			// Wrapping is refused while brackets are open, when there is nothing to wrap, or while
			// a power waits for its exponent.
			if (BracketCount != 0) return;
			if (Display.StatementText == "") return;
			if (LastOperation == "^") return;

			// After an operator the bracket closes before it: "1.000+2.000*" becomes
			// "(1.000+2.000)*", and the operator stays the last token.
			if (LastOperation == "+" || LastOperation == "-" || LastOperation == "*" || LastOperation == "/")
			{
				UpdateVisualComponent("StatementText", "(" + Display.StatementText.Substring(0, Display.StatementText.Length - 1) + ")" + Display.StatementText.Substring(Display.StatementText.Length - 1));
				Statement = "(" + Statement.Substring(0, Statement.Length - 1) + ")" + Statement.Substring(Statement.Length - 1);
			}
			else
			{
				// Otherwise the whole statement is wrapped, and LastOperation ")" refuses digits
				// next.
				UpdateVisualComponent("StatementText", "(" + Display.StatementText + ")");
				Statement = "(" + Statement + ")";
				LastOperation = ")";
				LastButtonType = button.Type;
			}
		}

		/// <summary>
		/// méthode d'appel du bouton - ( -
		/// </summary>
		private void OpenBracket()
		{
			// An opening bracket must follow an operator, a function or another "(", not an
			// operand.
			if (LastOperation == ")") return;
			if (LastOperation == "=") return;
			if (!Check_LastOperation()) return;

			UpdateVisualComponent("StatementText", Display.StatementText + "(");
			Statement = Statement + "(";
			BracketCount++;
			UpdateVisualComponent("BracketCountText", "(" + BracketCount);
			LastOperation = "(";
			LastButtonType = button.Type;
		}

		/// <summary>
		/// méthode d'appel du bouton - ) -
		/// </summary>
		private void CloseBracket()
		{
			// Needs an open bracket with something inside it.
			if (BracketCount == 0) return;
			if (LastOperation == "(") return;
			if (!Check_PointValidation()) return;
			// The typed number is taken with padding; a negative one is written as "(-12.000))",
			// its own bracket plus the closing one.
			if (Check_LastOperation())
			{
				UpdateVisualComponent("StatementText", Display.StatementText + Display.ResultText + ")");

				if (!Display.ResultText.StartsWith("(-"))
					Statement = Statement + Display.ResultText + EvaluatePrecision(Display.ResultText) + ")";
				else
					Statement = Statement + Display.ResultText.Substring(0, Display.ResultText.Length - 1) + EvaluatePrecision(Display.ResultText) + "))";
			}
			else
			{
				UpdateVisualComponent("StatementText", Display.StatementText + ")");
				Statement = Statement + ")";
			}

			// Closes at most one pending power, arc prefix, arc cotangent bracket and function
			// bracket. With "sqrt((" open, typing 4 and ")" gives "sqrt((4.000))".
			if (power != 0)
			{
				Statement = Statement + ")";
				power--;
			}
			if (arcfunctions != 0)
			{
				Statement = Statement + ")";
				arcfunctions--;
			}
			if (arccotg != 0)
			{
				Statement = Statement + ")";
				arccotg--;
			}

			if (AdditionalBrackets != 0)
				AddBrackets();

			UpdateVisualComponent("ResultText", "0");
			// The running value is shown after each close.
			UpdateVisualComponent("MResultText", EvaluateStatement(Statement));
			BracketCount--;
			UpdateVisualComponent("BracketCountText", "(" + BracketCount);
			// Once all brackets are closed, the count label is cleared and the degree/radian
			// choice is unlocked.
			if (BracketCount == 0)
			{
				UpdateVisualComponent("BracketCountText", "");
				Display.RadioButtonEnable(true);
			}
			LastOperation = ")";
			LastButtonType = button.Type;
		}

		/// <summary>
		/// méthode qui rajoute un bracket additional
		/// </summary>
		private void AddBrackets()
		{
			// Writes one function-owed ")" into Statement only; the visible statement already
			// shows the function's single bracket.
			Statement = Statement + ")";
			AdditionalBrackets--;
		}
		#endregion

		#region  Event handler

		/// <summary>
		/// méthode qui reçoit le bouton sur le quel l'utilisateur a cliqué ...
		/// </summary>
		/// <param name="Value"></param>
		public void GetValue(ImageButton Value)
		{
			string tanF = "";
			button = Value;
			// The scroll positions of the three display areas are reset before every key.
			Display.Statement.SetScrollDefaultPosition();
			Display.Result.SetScrollDefaultPosition();
			Display.MResult.SetScrollDefaultPosition();
			// The button type selects the group, and button.Action is cast to that group's enum;
			// an action not listed in its group does nothing.
			switch ((ButtonType)button.Type)
			{
				// chiffres
				case ButtonType.Value:
					{
						switch ((Values)button.Action)
						{
							case Values._0:
								AddValue("0");
								break;
							case Values._1:
								AddValue("1");
								break;
							case Values._2:
								AddValue("2");
								break;
							case Values._3:
								AddValue("3");
								break;
							case Values._4:
								AddValue("4");
								break;
							case Values._5:
								AddValue("5");
								break;
							case Values._6:
								AddValue("6");
								break;
							case Values._7:
								AddValue("7");
								break;
							case Values._8:
								AddValue("8");
								break;
							case Values._9:
								AddValue("9");
								break;
						}
						break;
					}

				// opérations
				case ButtonType.Operation:
					{
						switch ((Operations)button.Action)
						{
							case Operations.Plus:
								AddOperation("+");
								break;
							case Operations.Minus:
								AddOperation("-");
								break;
							case Operations.Mult:
								AddOperation("*");
								break;
							case Operations.Div:
								AddOperation("/");
								break;
						}
						break;
					}

				// fonctions
				case ButtonType.Function:
					{
						// An arc key that AddFunction refuses leaves Statement unchanged; the wrapper
						// counters it raised are then taken back.
						string before = Statement;
						int arcBefore = arcfunctions, arccotgBefore = arccotg;
						switch ((Functions)button.Action)
						{
							case Functions.Result:
								GetResult();
								break;
							case Functions.Sin:
								AddFunction("sin", "sin(", true);
								break;
							case Functions.Cos:
								AddFunction("cos", "cos(", true);
								break;
							case Functions.Tg:
								AddFunction("tg", "tan(", true);
								break;
							case Functions.Cotg:
								AddFunction("cotg", "cot(", true);
								break;
							case Functions.Ln:
								AddFunction("ln", "log((", false);
								break;
							case Functions.Log:
								AddFunction("log", "log10((", false);
								break;
							case Functions.Sqrt:
								AddFunction("sqrt", "sqrt((", false);
								break;
							case Functions.OneDivX:
								AddFunction("1/", "1/((", false);
								break;
							case Functions.Power:
								Power();
								break;
							case Functions.FE:
								FE();
								break;
							case Functions.NFac:
								NFac();
								break;
							case Functions.Percent:
								// The percent factor is built at the current precision: with 3 it
								// is "*(1.000/100.000)".
								Percent("%", "*(1" + EvaluatePrecision("1") + "/100" + EvaluatePrecision("100") + ")");
								break;
							case Functions.ABS:
								AddFunction("ABS", "ABS((", false);
								break;
							case Functions.ASin:

								// In degree mode arc results are converted by the "((180/pi())*"
								// prefix, and arcfunctions records the ")" it owes.
								if (DegRad == false)
								{
									tanF = "((180/pi())*";
									arcfunctions++;
								}

								AddFunction("asin", tanF + "asin((", false);

								Display.RadioButtonEnable(false);
								break;
							case Functions.ACos:

								if (DegRad == false)
								{
									tanF = "((180/pi())*";
									arcfunctions++;
								}

								AddFunction("acos", tanF + "acos((", false);

								Display.RadioButtonEnable(false);
								break;
							case Functions.ATg:

								if (DegRad == false)
								{
									tanF = "((180/pi())*";
									arcfunctions++;
								}

								AddFunction("atg", tanF + "atan((", false);

								Display.RadioButtonEnable(false);
								break;
							case Functions.ACotg:

								if (DegRad == false)
								{
									tanF = "((180/pi())*";
									arcfunctions++;
								}

								// The arc cotangent is written as atan of 1/x, whose "/(" owes one
								// more ")"; in radian mode with Precision 3 the text is
								// "atan((1.000/(".
								arccotg = arccotg + 1;
								AddFunction("acotg", tanF + "atan((1" + EvaluatePrecision("1") + "/(", false);

								Display.RadioButtonEnable(false);
								break;


						}
						if (Statement == before)
						{
							arcfunctions = arcBefore;
							arccotg = arccotgBefore;
						}
						break;
					}

				// contrôle
				case ButtonType.Clear:
					{
						switch ((Clear)button.Action)
						{
							case Clear.Backspace:
								Backspace();
								break;
							case Clear.C:
								C();
								break;
							case Clear.CE:
								CE();
								break;
						}
						break;
					}

				// autres
				case ButtonType.Special:
					{
						switch ((Special)button.Action)
						{
							case Special.Point:
								AddPoint();
								break;
							case Special.PlusMinus:
								ChangeSign();
								break;
							case Special.Open:
								OpenBracket();
								break;
							case Special.Close:
								CloseBracket();
								break;
							case Special.Brackets:
								Brackets();
								break;
						}
						break;
					}

				// constantes
				case ButtonType.Constants:
					{
						switch ((Constants)button.Action)
						{
							case Constants.pi:
								// Constants are rounded to Precision before use, so pi with
								// Precision 3 enters Statement as 3.142.
								double pi = Math.Round(Math.PI, Precision);
								AddConstant(pi.ToString(Globals.NFI), "pi");
								break;
							case Constants.e:
								double e = Math.Round(Math.E, Precision);
								AddConstant(e.ToString(Globals.NFI), "e");
								break;
						}
						break;
					}

				// degrés / radians
				case ButtonType.RBut:
					{
						switch ((RBut)button.Action)
						{
							case RBut.Deg:
								Display.butDeg.Visible = false;
								Display.butDegChecked.Visible = true;
								Display.butRadChecked.Visible = false;
								Display.butRad.Visible = true;
								// Only the flag and the button images change; an expression
								// already in Statement keeps the conversions it was built with.
								DegRad = false;
								break;
							case RBut.Rad:
								Display.butRad.Visible = false;
								Display.butRadChecked.Visible = true;
								Display.butDegChecked.Visible = false;
								Display.butDeg.Visible = true;
								DegRad = true;
								break;
						}
						break;
					}

				// mémoires
				case ButtonType.Memory:
					{
						switch ((Memory)button.Action)
						{
							case Memory.ANS:
								// ANS and MR copy a stored value into the display as the current
								// number; nothing changes while the source is empty.
								if (ANS != "")
									Display.ResultText = ANS;
								break;
							case Memory.MC:
								M[MActive] = "";
								break;
							case Memory.MR:
								if (M[MActive].ToString() != "")
									Display.ResultText = M[MActive].ToString();
								break;
							case Memory.MIN:
								{
									// MIN stores the display without separators and also writes
									// that form back to the display; like MP and MM it returns
									// early on a bare trailing point, skipping the LastButtonType
									// update below.
									if (!Check_PointValidation()) return;
									Display.ResultText = RemoveDigitalGrouping(Display.ResultText);
									M[MActive] = Display.ResultText;
								}
								break;
							case Memory.MP:
								if (!Check_PointValidation()) return;
								MemoryOperation("+");
								break;
							case Memory.MM:
								if (!Check_PointValidation()) return;
								MemoryOperation("-");
								break;

						}
						// Recording the memory key's type means a following operator key is never
						// treated as a repeated operator.
						LastButtonType = button.Type;
						break;
					}
			}
		}
		#endregion
	}
}
