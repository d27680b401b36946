using System;

namespace DrateRia
{
    /// <summary>
    /// Klasa koqto sazdava kriptiraniq shifr kato go zamiva sys totoychno mqstoto na simvol
    /// ot ASCII tablicata kum drug label
    /// Ispolzvane: tova e libraryto koeto produciva kriptiraniq string
    /// </summary>
    public class Kripter
    {

        #region DATA MEMBERS
        private int[] mixTable;
        private int shift = 13;
        #endregion

        #region PUBLIC

        public Kripter()
        {
            this.mixTable = this.mixASCII();
        }

        /// <summary>
        /// Sazdava kriptiraniq string
        /// </summary>
        /// <param name="strZaKriptirane"></param>
        /// <returns></returns>
        public string getCiptedString(string strZaKriptirane)
        {
            //Vzimame ascii tablicata mixed up
            char[] mySimvoli = strZaKriptirane.ToCharArray();
            string outStr = string.Empty;
            //loop prez simvolite
            for (int i = 0; i < mySimvoli.Length; i++)
            {             
                  //v mixed up  tablicata namirame poziciqta na tekushiq simvol
                    int myPoz = this.getCharId(mySimvoli[i]);
                    // k - ia ni pokazva do kude da slojim simvol-a v kriptoto
                    if (myPoz + shift + i < this.mixTable.Length)
                        myPoz = myPoz + shift + i;
                    else
                    {
                        // The offset grows with position i, so repeated characters differ. 'A' is
                        // at 35, so "AA" gives 48 and 49, which wrap to 12 and 13, giving "1O".
                        // One subtraction keeps the index in range only while the sum is under 72.
                        int k = myPoz + shift + i - this.mixTable.Length;
                        myPoz = k;
                    }

                // vzimame si si mesto vyv mixed up tablicata simvola s indeks myPoz i go dobavjame
                    outStr = outStr + (Char)this.mixTable[myPoz];
                    
            }
           return outStr;
        }

        /// <summary>
        /// Dekriptira z kriptiraniq string
        /// </summary>
        /// <param name="strZaDeKriptirane"></param>
        /// <returns></returns>
        public string getDeCiptedString(string strZaDeKriptirane)
        {
            //Strig koito produciva o6te nekriptiran;
            string outStr = string.Empty;

            //vzimame simvolite za dekriptirane
            char[] myCiptiraniSimvoli = strZaDeKriptirane.ToCharArray();
            for (int i = 0; i < myCiptiraniSimvoli.Length; i++)
            {               
                //namirame poziciqta na sega6niq ciptiran simvol v mixed up tablicata
                int myPoz = this.getCharIdInt(myCiptiraniSimvoli[i]);
                // - ac na tozi indeks v mixed up tablicata drug nekriptiran simvol
                if (myPoz == -1)
                    return strZaDeKriptirane;
                // Any character outside the table returns the whole input unchanged and drops what
                // was decoded so far.
                if (myPoz - shift - i >= 0)
                    myPoz = this.mixTable[myPoz - shift - i];
                else
                {                    
                    // Reverses the encoding wrap: '1' at 12 gives 12-13 = -1, so index 35, which
                    // is 'A'.
                    int k = this.mixTable.Length + (myPoz - shift - i);
                    myPoz = this.mixTable[k];
                }

                // myPoz now holds a character code, not a position.
                outStr = outStr + (Char)myPoz;
            }
            return outStr;
        }

        public bool isCorrect(string str1, string str2)
        {
            if (str1 == str2)
                return true;
            return false;
        }

        #endregion PUBLIC

        #region PRIVATE
        /// <summary>
        /// Vryshta edin nov ascii mix tablitsa
        /// </summary>
        /// <returns></returns>
        private int[] mixASCII()
        {
            // Holds 'A'-'Z' and '0'-'9' once each: Z to Q at 0-9, then digit/letter pairs 0 P 1 O
            // ... 9 G at 10-29, then F to A at 30-35. The part lengths must total 36, or the fill
            // runs past the end or leaves zeros.
            int[] buf = new int[36];
            //majni masivi ot wcii sy pokoriavaniq
            int[] chastASCII1 = new int[26];
            int[] chastASCII2 = new int[10];

            //Popylvame main masive
            int ikomp = 90;
            for (int i = 0; i < chastASCII1.Length; i++)
            {
                chastASCII1[i] = ikomp;
                ikomp--;
            }

            ikomp = 48;
            for (int i = 0; i < chastASCII2.Length; i++)
            {
                chastASCII2[i] = ikomp;
                ikomp++;
            }

            //miksvame masiva s gotovi dani ot drugite dva masiva;
            int secondRedInd = 0;
            int firstRedInd = 0;
            for (int i = 0; i < buf.Length; i++)
            {
                if (firstRedInd < 10)
                {
                    buf[i] = chastASCII1[firstRedInd];
                    firstRedInd++;
                }
                else
                {
                    if (secondRedInd < chastASCII2.Length)
                    {

                        buf[i] = chastASCII2[secondRedInd];
                        // The extra step puts each letter right after its digit. Once the digits
                        // run out, only letters are written.
                        i++;
                        secondRedInd++;
                    }

                    if (firstRedInd < chastASCII1.Length)
                    {
                        buf[i] = chastASCII1[firstRedInd];
                        firstRedInd++;
                    }
                }

            }

            return buf;
        }

        /// <summary>
        /// Vryshta id-to na simvol-a v mixtablicata
        /// </summary>
        /// <param name="ch"></param>
        /// <returns>id - to na tozi simvol</returns>
        private int getCharId(int ch)
        {
            for (int i = 0; i < this.mixTable.Length; i++)
            {
                if (this.mixTable[i] == ch)
                    return i;
            }

            // Characters not in the table, such as lowercase or spaces, encode as if they were at
            // position 0, so they do not decode back.
            return 0;
        }

        private int getCharIdInt(char ch)
        {
            for (int i = 0; i < this.mixTable.Length; i++)
            {
                if ((char)this.mixTable[i] == ch)
                    return i;
            }

            return -1;
        }

       
        #endregion PRIVATE
    }

}
