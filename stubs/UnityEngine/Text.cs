// Stand-in for Unity's UI Text: the stand-in screen prints a Text's text when it changes.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        string text_ = "";
        public Color color;

        public string text
        {
            get => text_;
            set
            {
                if (value != text_)
                {
                    text_ = value;
                    Console.WriteLine("[text] " + gameObject.name + ": " + value);
                }
            }
        }
    }
}
