/*
 * Formats typed digits as a phone number shaped like (123) 456-7890, adding the bracket, space and
 * dash itself and setting the caret past them. Each accepted digit is appended to the end of the
 * text, whatever pos held on entry.
 */
using UnityEngine;


namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            // Check if input c is a numeric character
            if (ch < '0' || ch > '9') return (char)0;

            /* Example formatting being "(123) 456-7890" 
             * where the '(', ')', ' ' and '-' are automatically inserted.
             */
            int inputLength = text.Length;

            // Loops through index inputLength, so only the case equal to the current length writes
            // text and the last case reached sets pos; e.g. "(12" (length 3) makes case 3 give
            // "(123) " with pos 6.
            for (int i = 0; i < inputLength + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        // Empty text gets an opening bracket, e.g. '5' becomes "(5" with pos 2.
                        if (i == inputLength)
                            text = "(" + ch;

                        pos = 2;
                        break;

                    case 1:
                        if (i == inputLength)
                            text = text + ch;

                        pos = 2;
                        break;

                    case 2:
                        if (i == inputLength)
                            text = text + ch;

                        pos = 3;
                        break;

                    case 3:
                        if (i == inputLength)
                            text = text + ch + ") ";

                        pos = 6;
                        break;

                    case 4:
                        // Reached for "(123" with no closing bracket, so ") " goes in before the
                        // digit.
                        if (i == inputLength)
                            text = text + ") " + ch;

                        pos = 7;
                        break;

                    case 5:
                        if (i == inputLength)
                            text = text + " " + ch;

                        pos = 7;
                        break;

                    case 6:
                        if (i == inputLength)
                            text = text + ch;

                        pos = 7;
                        break;

                    case 7:
                        if (i == inputLength)
                            text = text + ch;

                        pos = 8;
                        break;

                    case 8:
                        if (i == inputLength)
                            text = text + ch + "-";

                        pos = 10;
                        break;

                    case 9:
                        // Reached for "(123) 456" with no dash, giving "(123) 456-7" and pos 11.
                        if (i == inputLength)
                            text = text + "-" + ch;

                        pos = 11;
                        break;

                    case 10:
                        if (i == inputLength)
                            text = text + ch;

                        pos = 11;
                        break;

                    case 11:
                        if (i == inputLength)
                            text = text + ch;

                        pos = 12;
                        break;

                    case 12:
                        if (i == inputLength)
                            text = text + ch;

                        pos = 13;
                        break;
                    case 13:
                        if (i == inputLength)
                            text = text + ch;

                        pos = 14;
                        break;
                    // Text of 14 or more characters matches no writing case, so it stays as it is,
                    // pos ends at 14, and the digit is still returned.
                    default:
                        break;
                }
            }
            return ch;
        }
    }

}
