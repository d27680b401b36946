/*
 * Encodes a three-character string into a 13-character code and decodes it again, using a 34-entry
 * value table and a shift that depends on position. Encoding places the three characters at
 * positions 3, 5 and 10 of a random ten-digit number. Each character is then mapped to its table
 * index, moved by 13 plus its position with wrap-around, and replaced by the table value at the
 * new index. Decoding undoes the shift character by character and takes the same three positions
 * back out. The random digits change from run to run, but characters that are table values come
 * back unchanged.
 */
using System;
using System.Windows.Forms;

namespace DrateRia
{
    public class Kripter
    {
        private int[] mixTable = null;
        /// <summary>
        /// For 13-character codes the largest sum is 33 + 13 + 12 = 58, so one subtraction of 34 is
        /// enough to wrap it.
        /// </summary>
        private int shift = 13;

        public Kripter()
        {
            this.mixTable = mixASCII();
        }

        /// <summary>
        /// Needs at least three characters. Shorter input throws in Substring, and the catch shows
        /// a message and returns an empty string. Characters after the third are ignored.
        /// </summary>
        public string getCiptedString(string strZaKriptirane)
        {
            try
            {
                string str = GetRandom();
                // Insert positions count characters already inserted: after the inserts at 3 and 5
                // the string has 12 characters, so index 10 is valid.
                str = str.Insert(3, strZaKriptirane.Substring(0, 1));
                str = str.Insert(5, strZaKriptirane.Substring(1, 1));
                str = str.Insert(10, strZaKriptirane.Substring(2, 1));

                string strPom = str;
                
                char[] charArray = strPom.ToCharArray();
                string strRezultat = string.Empty;

                for (int i = 0; i < charArray.Length; i++ )
                {
                    int id = getCharId(charArray[i]);

                    // Example: index 30 at position 4 gives 47, which wraps to 13. Index 5 at
                    // position 2 gives 20 with no wrap.
                    if (id + shift + i < mixTable.Length)
                        id = id + shift + i;
                    else
                    {
                        id = (id + shift + i) - mixTable.Length;
                    }
                    strRezultat = strRezultat + (char)mixTable[id];
                }
                return strRezultat;
            }
            catch (Exception )
            {
                MessageBox.Show("E izberi nesto de!!!");
                return string.Empty;
            }
        }

        /// <summary>
        /// If any character is not in the table, the input comes back unchanged. Input shorter than
        /// 11 characters fails the Substring calls and gives an empty string, as does any other
        /// exception.
        /// </summary>
        public string getDeCiptedString(string strZaDeKriptirane)
        {
            try
            {
                string strRez = string.Empty;
                string strPom = string.Empty;

                char[] zaDeCriptLinija = strZaDeKriptirane.ToCharArray();

                for (int i = 0; i < zaDeCriptLinija.Length; i++)
                {
                    int idnex = getCharIdInt(zaDeCriptLinija[i]);

                    if (idnex == -1)
                        return strZaDeKriptirane;

                    // Undoes the encoding shift: index 13 at position 4 gives 13 - 13 - 4 = -4,
                    // which wraps to 30.
                    if (((idnex - shift) - i) >= 0)
                        idnex = mixTable[(idnex - shift) - i];
                    else
                    {
                        int pom = mixTable.Length + ((idnex - shift) - i);
                        idnex = mixTable[pom];
                    }
                    strRez = strRez + (char)idnex;
                }

                // These are the positions where getCiptedString inserted the three characters.
                strPom = strRez.Substring(3, 1);
                strPom = strPom + strRez.Substring(5, 1);
                strPom = strPom + strRez.Substring(10, 1);

                return strPom;
            }
            catch
            {
                return string.Empty;
            }

        }

        public bool isCorrect(string str1, string str2)
        {
            if (str1 == str2)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Fills 34 slots. Slots 0 to 9 take the first ten values of a 25-value descending run (90
        /// down to 65, with 79 left out). Slots 10 to 27 take nine pairs, each one ascending value
        /// from 49 to 57 followed by the next descending value. Slots 28 to 33 take the last six
        /// descending values. Encoding and decoding both depend on this order.
        /// </summary>
        private int[] mixASCII()
        {
            int[] mixString = new int[34];
            int[] AZ = new int[25];
            int[] N19 = new int[9];

            int pom = 90;
            for (int i = 0; i < AZ.Length; i++)
            {
                if (pom == 79)
                {
                    pom = 78;
                    AZ[i] = pom;
                    pom--;
                }
                else
                {
                    AZ[i] = pom;
                    pom--;
                }
                
            }

            pom = 49;
            for (int i = 0; i < N19.Length; i++)
            {
                N19[i] = pom;
                pom++;
            }

            int p = 0;
            int k = 0;
            for (int i = 0; i < mixString.Length; i++)
            {
                if (k < 10)
                {
                    mixString[i] = AZ[k];
                    k++;
                    continue;
                }
                else if (p < N19.Length)
                {
                    mixString[i] = N19[p];
                    // The extra i++ lets the same pass put the next descending value into the slot
                    // just after.
                    i++;
                    p++;

                }

                if (k < AZ.Length)
                {
                    mixString[i] = AZ[k];
                    k++;
                }
            }
            return mixString;
        }

        /// <summary>
        /// Returns 0 for a value that is not in the table, so such a character encodes like the
        /// table's first entry.
        /// </summary>
        private int getCharId(int ch)
        {
            for (int i = 0; i < mixTable.Length; i++)
            {
                if (mixTable[i] == ch)
                    return i;
            }

            return 0;
        }

        /// <summary>
        /// Unlike getCharId, this returns -1 when the value is absent, and getDeCiptedString uses
        /// that to reject the input.
        /// </summary>
        private int getCharIdInt(char ch)
        {
            for (int i = 0; i < mixTable.Length; i++)
            {
                ushort num = (ushort)mixTable[i];

                if (num == ch)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so the result always has ten digits, from
        /// 1000000000 to 1999999999.
        /// </summary>
        private string GetRandom()
        {
            Random rnd = new Random();

            int from = 1000000000;
            int to = 2000000000;

            int num1 = rnd.Next(from, to);
            return num1.ToString();
        }
    }
}
