using System;

namespace CalcGraph
{
	/// <summary>
	/// Turns a typed formula into the form the database engine evaluates, as formulaCheck does:
	/// a decimal comma becomes a point and ^, the argument separator, becomes a comma. #x stays,
	/// to be replaced by each sample value.
	/// </summary>
	public class stringCorrection
	{
		public string strCorrect(string strFormula)
		{
			return strFormula.Replace(",", ".").Replace("^", ",");
		}
	}
}
