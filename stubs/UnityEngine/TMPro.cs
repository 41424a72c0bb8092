// A stand-in for TextMeshPro, not TextMeshPro: texts, dropdowns and input fields that hold their
// state; a changed text is written out as a line.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        private string current = "";
        public Color color = Color.white;

        public string text
        {
            get { return current; }
            set
            {
                if (value != current)
                {
                    current = value;
                    Engine.Print(name + ": " + value);
                }
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
        public TMP_InputValidator inputValidator;
    }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
