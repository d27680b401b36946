/*
 * A shift cipher over a fixed 36-entry table of character codes. getCiptedString moves each
 * character forward by 13 plus its position in the string, and getDeCiptedString moves it back by
 * the same amount, both wrapping past the table end. Characters are handled by their index in the
 * table, so only table values survive a round trip.
 */
namespace DrateRia
{
	public class Kripter
	{
		/// <summary>
		/// Built once by mixASCII. It holds each of the codes 48 to 57 and 65 to 90 exactly once,
		/// and its indices are the cipher's positions.
		/// </summary>
		int[] mixTable;
		int shift	=13;
		public Kripter()
		{
			mixTable	=	mixASCII();
		}
		public string getCiptedString(string strZaKriptirane)
		{
			char[] chrs	=	strZaKriptirane.ToCharArray();
			string reslt	=	string.Empty;
			for (int i=0;i<chrs.Length;i++)
			{
				// getCharId maps any character not in the table to index 0, so such a character
				// encrypts like the first entry.
				int idOfChar	=	getCharId(chrs[i]);
				// Wraps by subtracting the table length: index 30 at string position 2 gives
				// 30+13+2=45, which becomes 9.
				if(idOfChar + shift + i < mixTable.Length)
					idOfChar	=	 idOfChar + shift +i;
				else
				{
					int shft	=	idOfChar + shift + i - mixTable.Length;
					idOfChar	=	shft;
				}
				reslt	=	reslt + (char)mixTable[idOfChar];
			}
			return reslt;
		}

		public string getDeCiptedString(string strZaDeKriptirane)
		{
			string reslt = string.Empty;
			char[] chrs	=	strZaDeKriptirane.ToCharArray();
			for (int i=0;i<chrs.Length;i++)
			{
				int idOfChar	=	getCharIdInt(chrs[i]);
				// Any character outside the table makes the whole input come back unchanged.
				if(idOfChar == -1)
					return strZaDeKriptirane;
				if(idOfChar - shift - i >=0)
					idOfChar = mixTable[idOfChar - shift - i];
				else 
				{
					// Adds the table length to a negative offset: index 5 at position 0 gives
					// 5-13=-8, so entry 28 is used.
					int id	=	mixTable.Length + (idOfChar - shift - i);
					idOfChar = mixTable[id];
				}
				reslt	=	reslt+(char)idOfChar;
			}
			return reslt;
		}

		public bool isCorrect(string str1, string str2)
		{
			if(str1 == str2)
				return true;
			else
				return false;
		}

		#region privatemethodi
		/// <summary>
		/// Fills slots 0 to 9 with 90 down to 81 from numbers. Slots 10 to 29 then alternate
		/// letters (48 up to 57) with numbers (80 down to 71). Slots 30 to 35 get the remaining 70
		/// down to 65.
		/// </summary>
		private int[] mixASCII()
		{
			int[] tbl = new int[36];
			int[] numbers= new int[26];
			int[] letters = new int[10];
			int asciiVal	=	90;
			for (int i=0;i<numbers.Length;i++)
			{
				numbers[i]	=	asciiVal--;
			}
			asciiVal	=	48;
			for (int i=0;i<letters.Length;i++)
			{
				letters[i]	=	asciiVal++;
			}

			int numPos		=	0;
			int leterPos	=	0;
			for(int i=0;i<tbl.Length;i++)
			{
				if(numPos < 10)
				{
					tbl[i] = numbers[numPos];
					numPos++;
				}
				else
				{
					if(leterPos < letters.Length)
					{
						tbl[i] = letters[leterPos];
						leterPos++;
						// Advancing i here lets one loop pass fill two slots, one from each array.
						i++;
					}
					if(numPos < numbers.Length)
					{
						tbl[i] = numbers[numPos];
						numPos++;
					}
				}
			}
			return tbl;
		}

		private int getCharId(int ch)
		{
			for (int i=0;i<mixTable.Length;i++)
			{
				if(mixTable[i] == ch)
					return i;
			}
			return 0;
		}
		private int getCharIdInt(char ch)
		{
			for (int i=0;i<mixTable.Length;i++)
			{
				if(mixTable[i] == ch)
					return i;
			}
			return -1;
		}
		#endregion
	}
}
