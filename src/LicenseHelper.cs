/*
 * Checks a license key against an organization name and a user count by two separate routes, and
 * CheckLicense accepts the key if either route matches. validateSerial reads the key as
 * dash-separated hex, turns each hex pair into a character, and XORs those characters with a fixed
 * key string. It then expects the organization name followed by an eight-digit expiry date. The
 * other route shifts each key character down by 19 and compares the result with a serial built
 * from the user count and the name's character-code sum.
 */
using System;
using System.Collections.Generic;

namespace EditableGridSettings.Configurations
{
    public static class LicenseHelper
    {
        public static bool CheckLicense(string key, string noOfUsers, string orgName)
        {
            string E_OrgName = orgName;
            // Both routes receive the lowercased name, so the key must encode the name in lower
            // case. A null orgName throws here, before either check runs.
            if (validateSerial(key, E_OrgName.ToLower()) || Decrypt(key) == SerialKeyGenerator(E_OrgName.ToLower(), noOfUsers))
                return true;
            return false;
        }
        private static bool validateSerial(string strSerialNumber, string strCompanyName)
        {
            try
            {

                string strActual = "";
                string strSrNumber = strSerialNumber.Trim();
                // Dashes only separate groups; joining the parts gives one hex string, so "4A-6B"
                // becomes "4A6B".
                string[] arrSrl = strSrNumber.Split('-');
                string hexSrlNumber = "";
                for (int i = 0; i < arrSrl.Length; i++)
                    hexSrlNumber += arrSrl[i];

                string srln = HexToDecimal(hexSrlNumber);

                string key = "LICENSE_XOR_KEY_PLACEHOLDER";
                char[] srlArray = srln.ToCharArray();
                char[] keyarray = key.ToCharArray();
                // The buffer is twice the decoded length, so its upper half stays '\0'. With n
                // decoded characters, the next loop runs k < 2n-9, which keeps all n characters
                // once n ≥ 9; for example, n=12 gives k < 15, covering indices 0–11.
                char[] arrActual = new char[hexSrlNumber.Length];
                string strRemaining = "";

                // Each decoded character is XORed with the key character at the same index. A
                // serial longer than the key string throws IndexOutOfRangeException, which the
                // catch turns into false.
                for (int j = 0; j < srln.Length; j++)
                {
                    //// Performing the Xor encryption
                    arrActual[j] = (char)(Convert.ToInt32(srlArray[j]) ^ Convert.ToInt32(keyarray[j]));
                }
                for (int k = 0; k < (arrActual.Length - 9); k++)
                {
                    if (arrActual[k] != '\0')
                        strActual = strActual + arrActual[k];
                }
                if (strActual != "")
                {
                    // The last eight characters are read as MMDDYYYY and everything before them
                    // must equal the company name; for example, "acme" followed by eight date
                    // digits leaves "acme" to compare.
                    strRemaining = strActual.Substring(0, strActual.Length - 8);
                    DateTime expiryDt = new DateTime(Convert.ToInt32(strActual.Substring(strActual.Length - 4)), Convert.ToInt32(strActual.Substring(strActual.Length - 8, 2)), Convert.ToInt32(strActual.Substring(strActual.Length - 6, 2)));
                    // Days is negative only for a date before today, so a key expiring today still
                    // passes.
                    if ((expiryDt - DateTime.Now.Date).Days < 0)
                    {
                        return false;
                    }
                }

                if (strRemaining != strCompanyName)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                // Non-hex input, non-numeric date digits and impossible dates all end up here and
                // return false.
                return false;
            }

        }
        private static string HexToDecimal(string srln)
        {
            string charVal = "";
            // Two hex digits are consumed per character, so "4A6B" becomes "Jk". An odd trailing
            // digit is dropped, and non-hex pairs throw FormatException, which only the caller
            // catches.
            while (srln.Length > 1)
            {
                charVal = charVal + Convert.ToChar(Convert.ToUInt32(srln.Substring(0, 2), 16)).ToString();
                srln = srln.Substring(2, (srln.Length - 2));
            }
            return charVal;
        }
        public static string Decrypt(string Text) // use this method to decrypt message
        {
            try
            {
                char[] CharArray = Text.ToCharArray();

                Text = "";

                for (int i = 0; i < CharArray.Length; i++)
                {
                    // Every character code is lowered by 19; for example, 'T' (84) becomes 'A'
                    // (65).
                    CharArray[i] = (char)(CharArray[i] - 19);

                    Text += CharArray[i];
                }

                return Text;
            }
            catch (Exception)
            {
                return "";
            }
        }
        private static string Encrypt(string TextToEncrypt) // Use this method to encrypt any message
        {
            try
            {
                char[] CharArray = TextToEncrypt.ToCharArray();

                TextToEncrypt = "";

                for (int i = 0; i < CharArray.Length; i++)
                {
                    CharArray[i] = (char)(CharArray[i] + 19);

                    TextToEncrypt += CharArray[i];
                }

                return TextToEncrypt;
            }
            catch (Exception)
            {
                return "";
            }
        }
        private static string SerialKeyGenerator(string selOrgName, string users) // Serial key generation
        {
            string strSerialkey = "";
            try
            {
                // The count is offset by 555, and a blank users string counts as zero. A
                // non-numeric count throws, the catch runs, and an empty string is returned. For
                // example, "10" gives 565.
                int userCount = 555;
                userCount += int.Parse(users.Trim() != "" ? users : "0");
                string selectedOrganization = selOrgName;
                char[] charVal = new char[selectedOrganization.Length];
                selectedOrganization.CopyTo(0, charVal, 0, selectedOrganization.Length);
                int sum = 0;
                foreach (char c in charVal)
                {
                    sum += c;
                }

                char[] variableCharacters = new char[4];
                // Four check characters are derived from the sum of the name's character codes.
                // For "ab", the sum is 97+98=195, giving 195%13=0→'0', 195%3=0→'0', 195%10=5→'F'
                // and 195%4=3→'3', so the suffix is "00F3".
                variableCharacters[0] = (char)((sum % 13) + 48);
                variableCharacters[1] = (char)((sum % 3) + 48);
                variableCharacters[2] = (char)((sum % 10) + 65);
                variableCharacters[3] = (char)((sum % 4) + 48);
                string variablesText = new string(variableCharacters);

                // 565 becomes the six hex digits "000235". Inserting '#' at index 3 and splitting
                // there yields "000-235-00F3" for org "ab" with 10 users.
                string strSrlNumber = DecimalToBase(userCount, 16, 6);
                strSrlNumber = strSrlNumber.Insert(3, "#");
                string[] SrlParts = strSrlNumber.Split('#');
                strSerialkey = SrlParts[0] + "-" + SrlParts[1] + "-" + variablesText;

            }
            catch (Exception) { }
            return strSerialkey;
        }
        private static string DecimalToBase(int iDec, int numbase, int MaxSize) // Converts the given decimal to the given base, number of digits
        {
            string strBin = "";
            try
            {
                char[] achrHexVals = new char[] { 'A', 'B', 'C', 'D', 'E', 'F' };
                int[] anHexValues = new int[] { 10, 11, 12, 13, 14, 15 };
                int[] anHexKeys = new int[] { 0, 1, 2, 3, 4, 5 };
                // Digits are written from the right into a fixed-size array, so unused high
                // positions stay zero, and a zero or negative input gives all zeros. A value
                // needing more than MaxSize digits drives nPos below zero; the exception is caught
                // and an empty string is returned.
                int[] anBinArray = new int[MaxSize];
                int nPos = MaxSize;

                int nStart;
                for (nStart = iDec; nStart > 0; nStart = nStart / numbase)
                {
                    int nRem = nStart % numbase;
                    anBinArray[--nPos] = nRem;
                }

                for (int i = 0; i < anBinArray.Length; i++)
                    if ((int)anBinArray.GetValue(i) >= 10)
                        strBin += achrHexVals[((int)(anBinArray.GetValue(i))) % 10];
                    else
                        strBin += anBinArray.GetValue(i);
            }
            catch (Exception) { }
            return strBin;
        }

    }

}
