/*
 * Two TextMeshPro input validators. One accepts only ASCII digits and inserts them at the caret.
 * The other appends digits while building a "(123) 456-7890" mask. Each returns the accepted
 * character, or char 0 to reject it.
 */
using UnityEngine;
using TMPro;



namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {

        public override char Validate(ref string text, ref int pos, char ch)
        {

            // 0x30 to 0x39 are the ASCII digits '0' to '9'.
            if (ch >= 0x30 && ch <= 0x39)
            {
                // Inserts the accepted digit at the caret and moves the caret past it.
                text = text.Insert(pos, ch.ToString());
                pos += 1;
                return ch;
            }

            return (char)0; 
        }
    }

    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {

        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            if (ch < 0x30 || ch > 0x39) // Character is not 0-9
                return (char)0;


            
            // The loop visits every index from 0 to the current length. Earlier cases only set the
            // caret, and the case where i equals len appends the digit with any mask characters,
            // so the final pos comes from that last case.
            for(int i = 0, len = text.Length; i < len + 1; i++)
            {
                switch (i)
                {
                    //0,1,2,3,4,5,6,7,8,9,10
                    //(123) 456-7890
                    case 0:
                        // Empty text starts the mask: typing 5 gives "(5" with the caret at 2.
                        if (i == len)
                            text = "(" + ch;
                        pos = 2;
                        break;

                    case 1:
                        if (i == len)
                            text += ch;
                        pos = 2;
                        break;

                    case 2:
                        if (i == len)
                            text += ch;
                        pos = 3;
                        break;

                    case 3:
                        // The third digit closes the area code: "(12" plus 3 gives "(123) " and
                        // the caret jumps to 6. char plus string concatenates, so ch + ") " is
                        // text.
                        if (i == len)
                            text += ch + ") ";
                        pos = 6;
                        break;

                    case 4:
                        // Cases 4, 5 and 9 add separators when the text stops just before them, so
                        // "(123" plus 4 gives "(123) 4".
                        if (i == len)
                            text += ") " + ch;
                        pos = 7;
                        break;

                    case 5:
                        if (i == len)
                            text += " " + ch;
                        pos = 7;
                        break;

                    case 6:
                        if (i == len)
                            text += ch;
                        pos = 7;
                        break;

                    case 7:
                        if (i == len)
                            text = text +  ch;

                        pos = 8;
                        break;

                    case 8:
                        if (i == len)
                            text +=  ch+ "-";

                        pos = 10;
                        break;

                    case 9:
                        if (i == len)
                            text +=  "-" + ch;

                        pos = 11;
                        break;

                    case 10:
                        if (i == len)
                            text +=  ch;

                        pos = 11;
                        break;

                    case 11:
                        if (i == len)
                            text += ch;

                        pos = 12;
                        break;

                    case 12:
                        if (i == len)
                            text += ch;

                        pos = 13;
                        break;

                    case 13:
                        // At length 13 the last digit completes the mask. Text of length 14 or
                        // more matches no case for its last index, so nothing is appended and pos
                        // stays 14.
                        if (i == len)
                            text +=  ch;

                        pos = 14;
                        break;
                }
            }
        

            return ch;
        }
    }
}
