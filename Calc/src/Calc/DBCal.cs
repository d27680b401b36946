/*
 * Wraps one SQL Server Compact connection to evaluate expressions and to run counts, updates and
 * statements against the calculator database. Each public method opens the connection, runs its
 * SQL and closes the connection again in a finally block, which also runs after an early return.
 * On a SqlCeException the methods do not throw: they reset the shared bError, sExceptionText and
 * nExceptionNr fields and then fill them, and a later success does not clear them. The
 * parameterless constructor skips Init, so the connection and command stay null and every method
 * then fails on first use.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace Calc
{
    public class DBCal
    {
        /// <summary>
        /// Calculate, GetCountFromTable and ExecuteSQLCEQuery share this command and set its text
        /// and connection before each run; UpdateViewStatus builds its own commands on the same
        /// connection.
        /// </summary>
        SqlCeConnection dbceconn = null;
        SqlCeCommand dbcecommand = null;

        private string m_sConnString = string.Empty;

        /// <summary>
        /// The last SqlCe error's native number and message, with bError set, kept for the caller
        /// to read after a method returns.
        /// </summary>
        public int nExceptionNr = 0;
        public string sExceptionText = string.Empty;
        public bool bError = false;

        public DBCal()
        {
        }

        public DBCal(string sConnString)
        {
            this.m_sConnString = sConnString;
            // Must run before any other method, since each one uses dbceconn without a null check.
            Init();
        }

        private void Init()
        {
            dbceconn = new SqlCeConnection(m_sConnString);
            dbcecommand = new SqlCeCommand();
        }

        public string Calculate(string sExpression)
        {
            // The expression is handed to the database engine as a SELECT over calc_table, and the
            // result is the first column of the first row returned.
            dbcecommand.CommandText = "SELECT " + sExpression + " FROM calc_table";
            dbcecommand.Connection = dbceconn;
            SqlCeDataReader dataReader = null;
            string sRes = string.Empty;
            try
            {
                dbceconn.Open();
                dataReader = dbcecommand.ExecuteReader();
                // No row, or a NULL value, gives an empty string rather than an error.
                if (dataReader.Read())
                {
                    if (Convert.IsDBNull(dataReader.GetValue(0)) == false)
                    {
                        // Turns a decimal comma in the value's text into a point, so "7,5" becomes
                        // "7.5".
                        sRes = dataReader.GetValue(0).ToString().Replace(",", ".");
                        return sRes;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
            
            catch (SqlCeException myException)
            {
                InitExceptionParams();
                bError = true;                
                sExceptionText = myException.Message;
                nExceptionNr = myException.NativeError;
                SqlCeErrorCollection errors = myException.Errors;


                string sResult = "";
                // Errors with native number 25501, 25503 or 25901 end the loop at once with an
                // empty string or a fixed localized message. Any other error rebuilds sResult from
                // scratch, so only the text built for the last such error is returned.
                foreach (SqlCeError ex in errors)
                {

                    if (ex.NativeError.ToString() == "25501")
                        return string.Empty;

                    if (ex.NativeError.ToString() == "25503")
                        return Languages.GetMessage("C-10"); 

                    if (ex.NativeError.ToString() == "25901")
                        return Languages.GetMessage("C-12"); 

                    sResult = Languages.GetMessage("C-11");

                    // Keeps the C-11 text only up to its first "[", then appends each nonzero
                    // numeric parameter and puts each non-empty string parameter, quoted, in place
                    // of "<func_name>". If the text were "Error in <func_name> [x]" with numeric
                    // parameter 3 and string "sqr", the result would be "Error in 'sqr'  3".
                    if (sResult.IndexOf("[") != -1)
                        sResult = sResult.Substring(0, sResult.IndexOf("["));
                    foreach (int param in ex.NumericErrorParameters)
                    {
                        if (param != 0)
                            sResult += " " + param;
                    }
                    foreach (string sParam in ex.ErrorParameters)
                    {
                        if (string.Empty != sParam)
                            sResult = sResult.Replace("<func_name>", "\'" + sParam + "\'");
                    }


                }

                return sResult;
            }
            finally
            {
                // The reader is not closed here; closing the connection is the step that ends the
                // query.
                if (dbceconn.State == ConnectionState.Open)
                {
                    dbceconn.Close();
                }
            }
        }

        private void InitExceptionParams()
        {
            bError = false;
            sExceptionText = string.Empty;
            nExceptionNr = 0;
        }


        /// <summary>
        /// Writes each listed measure's tick to its iview and the save flag to measures_sys.isave.
        /// Returns 0 when all went through, else the error's number.
        /// </summary>
        public int UpdateViewStatus(CustomListView.CustomListView lv, bool saveState)
        {
            try
            {
                dbceconn.Open();
                // Each row is found by the item's text as the name and its second column as the
                // code, so every item needs at least two columns.
                for (int i = 0; i < lv.Items.Count; i++)
                {
                    SqlCeCommand viewCommand = new SqlCeCommand("UPDATE measures_details SET iview = @iview WHERE cmeasure_name = @name AND cmeasure_code = @code", dbceconn);
                    viewCommand.Parameters.AddWithValue("@iview", lv.Items[i].Checked ? 1 : 0);
                    viewCommand.Parameters.AddWithValue("@name", lv.Items[i].Text);
                    viewCommand.Parameters.AddWithValue("@code", lv.Items[i].SubItems[1].Text);
                    viewCommand.ExecuteNonQuery();
                }
                // Has no WHERE, so every row of measures_sys gets the same flag.
                SqlCeCommand saveCommand = new SqlCeCommand("UPDATE measures_sys SET isave = @isave", dbceconn);
                saveCommand.Parameters.AddWithValue("@isave", saveState ? 1 : 0);
                saveCommand.ExecuteNonQuery();
                // The updates run outside a transaction, so a failure partway leaves the earlier
                // items' rows already changed.
                return 0;
            }
            catch (SqlCeException myException)
            {
                InitExceptionParams();
                bError = true;
                sExceptionText = myException.Message;
                nExceptionNr = myException.NativeError;
                // Returns the native error number, so a return of 0 means that every update ran.
                return nExceptionNr;
            }
            finally
            {
                if (dbceconn.State == ConnectionState.Open)
                {
                    dbceconn.Close();
                }
            }
        }

        /// <summary>
        /// Counts the rows of the table that meet the condition; 0 when the count fails.
        /// </summary>
        public int GetCountFromTable(string table, string where)
        {
            // The table name and condition go into the SQL text unchanged, so the condition must
            // be a complete SQL condition without the WHERE keyword.
            dbcecommand.CommandText = "SELECT COUNT(*) FROM " + table + " WHERE " + where;
            dbcecommand.Connection = dbceconn;
            try
            {
                dbceconn.Open();
                SqlCeDataReader dataReader = dbcecommand.ExecuteReader();
                if (dataReader.Read())
                    return Convert.ToInt32(dataReader.GetValue(0));
                return 0;
            }
            catch (SqlCeException myException)
            {
                InitExceptionParams();
                bError = true;
                sExceptionText = myException.Message;
                nExceptionNr = myException.NativeError;
                return 0;
            }
            finally
            {
                if (dbceconn.State == ConnectionState.Open)
                {
                    dbceconn.Close();
                }
            }
        }

        /// <summary>
        /// Runs a statement that returns no rows; a failure shows up only in the error fields.
        /// </summary>
        public void ExecuteSQLCEQuery(string sQuery)
        {
            dbcecommand.Connection = dbceconn;
            
            try
            {

                dbceconn.Open();
                dbcecommand.CommandText = sQuery;                
                dbcecommand.ExecuteNonQuery();
            }

            catch (SqlCeException myException)
            {
                InitExceptionParams();
                bError = true;
                sExceptionText = myException.Message;
                nExceptionNr = myException.NativeError;
            }
            finally
            {
                if (dbceconn.State == ConnectionState.Open)
                {
                    dbceconn.Close();
                }
            }
        }
    }
}
