/*
 * Input validators for TMP input fields. Validate receives the current text and caret position by
 * reference, plus the typed character, and returns that character to accept it or (char)0 to
 * reject it. The digit validator accepts only 0 to 9, adds the digit and moves the caret past it. The phone
 * validator also rewrites the text itself, adding brackets, a space and a dash based on the text's
 * current length.
 */
using System;
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Validator to only allow digits from 0 to 9 and up to a certain length.
    /// </summary>
    [Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }


    /// <summary>
    /// Validator to only allow phone numbers such as (888) 777-2222.
    /// </summary>
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {

            Debug.Log("Trying to validate...");
            // Non-digits are rejected before text or pos is touched.
            if (ch < '0' || ch > '9')
            {
                return (char)0;
            }

            int length = text.Length;

            // Every case up to length sets pos, but only the case equal to length appends, so the
            // result depends only on the current length. Example, typing 8887772222 from empty
            // gives (8, (88, (888) , (888) 7 and so on up to (888) 777-2222, with pos ending at
            // 14.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length) text = "(" + ch.ToString();
                        pos = 2;
                        break;
                    case 1:
                        if (i == length) text += ch.ToString();
                        pos = 2;
                        break;
                    case 2:
                        if (i == length) text += ch.ToString();
                        pos = 3;
                        break;
                    case 3:
                        if (i == length) text += ch.ToString() + ") ";
                        pos = 6;
                        break;
                    // Cases 1, 4, 5 and 9 cover lengths reached by deleting characters; for
                    // example, (888 plus a typed 7 becomes (888) 7 with pos 7.
                    case 4:
                        if (i == length) text += ") " + ch.ToString();
                        pos = 7;
                        break;
                    case 5:
                        if (i == length) text += " " + ch.ToString();
                        pos = 7;
                        break;
                    case 6:
                        if (i == length) text += ch.ToString();
                        pos = 7;
                        break;
                    case 7:
                        if (i == length) text += ch.ToString();
                        pos = 8;
                        break;
                    case 8:
                        if (i == length) text += ch.ToString() + '-';
                        pos = 10;
                        break;
                    case 9:
                        if (i == length) text += '-' + ch.ToString();
                        pos = 11;
                        break;
                    case 10:
                        if (i == length) text += ch.ToString();
                        pos = 11;
                        break;
                    case 11:
                        if (i == length) text += ch.ToString();
                        pos = 12;
                        break;
                    case 12:
                        if (i == length) text += ch.ToString();
                        pos = 13;
                        break;
                    case 13:
                        if (i == length) text += ch.ToString();
                        pos = 14;
                        break;
                }
            }

            // The character is returned even when no case appended. At length 14 or more this
            // happens, and case 13 leaves pos at 14.
            return ch;
        }
    }

}
