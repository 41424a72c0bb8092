using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Example of Custom Input Validator to validate user input of phone number.
    /// </summary>
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            // Check for valid characters.
            if (ch >= '0' && ch <= '9')
            {
                // Iterate through the existing phone number text to find out where to insert the new character.
                for (int i = 0, l = text.Length; i < l + 1; i++)
                {
                    // Typing alone only produces lengths 0, 2, 3, 6, 7, 8, 10, 11, 12 and 13.
                    // Cases 1, 4, 5 and 9 are reached only from other lengths, e.g. after a
                    // deletion.
                    switch (i)
                    {
                        // If no characters currently exist, input is first digit. Insert opening parenthesis before it.
                        case 0:
                            if (i == l)
                                text = "(" + ch;

                            // pos is the caret after the insert. An empty field plus 1 gives "(1"
                            // with the caret at 2.
                            pos = 2;
                            break;

                        // If one character exist, input is second digit. Insert at back.
                        case 1:
                            if (i == l)
                                text = text + ch;

                            pos = 2;
                            break;

                        // If two characters exist, input is third digit. Insert at back.
                        case 2:
                            if (i == l)
                                text = text + ch;

                            pos = 3;
                            break;

                        // If three characters exist, input is currently 4th digit. Insert end parenthesis and space after new character
                        case 3:
                            // "(12" plus 3 gives "(123) ", caret 6.
                            if (i == l)
                                text = text + ch + ") ";

                            pos = 6;
                            break;

                        // If 4 characters exist, insert end parenthesis and space before input character.
                        case 4:
                            if (i == l)
                                text = text + ") " + ch;

                            pos = 7;
                            break;

                        // If 5 characters exist, insert space before new character.
                        case 5:
                            if (i == l)
                                text = text + " " + ch;

                            pos = 7;
                            break;

                        // If 6 characters exist, insert at back
                        case 6:
                            if (i == l)
                                text = text + ch;

                            pos = 7;
                            break;

                        // If 7 characters exist, insert at back
                        case 7:
                            if (i == l)
                                text = text + ch;

                            pos = 8;
                            break;

                        // If 8 characters exist, insert dash after input character.
                        case 8:
                            // "(123) 45" plus 6 gives "(123) 456-", caret 10. A full number ends
                            // as "(123) 456-7890".
                            if (i == l)
                                text = text + ch + "-";

                            pos = 10;
                            break;

                        // If 9 characters exist, insert dash before input character.
                        case 9:
                            if (i == l)
                                text = text + "-" + ch;

                            pos = 11;
                            break;

                        // If 10 characters exist, insert at back
                        case 10:
                            if (i == l)
                                text = text + ch;

                            pos = 11;
                            break;

                        // If 11 characters exist, insert at back
                        case 11:
                            if (i == l)
                                text = text + ch;

                            pos = 12;
                            break;

                        // If 12 characters exist, insert at back
                        case 12:
                            if (i == l)
                                text = text + ch;

                            pos = 13;
                            break;

                        // If 13 characters exist, insert at back
                        case 13:
                            if (i == l)
                                text = text + ch;

                            pos = 14;
                            break;
                    }
                }

                // A non-zero return accepts the key, even though the text has already been
                // rewritten above.
                return ch;
            }

            // Zero rejects anything other than 0–9 and leaves text and pos unchanged.
            return (char)0;
        }
    }
}
