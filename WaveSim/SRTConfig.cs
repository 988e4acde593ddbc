/*
 * Per-language subtitle settings. SRTConfig maps a language key to an SRTConfigElement that holds
 * font size, language and color. ConfigHelper fills only FontSize and keys entries by lowercased
 * Lang.
 */
using System.Collections.Generic;

namespace WaveSim
{
    public class SRTConfigElement
    {
        /// <summary>
        /// Defaults to 0 when never set.
        /// </summary>
        private double _fontSize;
        public double FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                _fontSize = value;
            }
        }

        /// <summary>
        /// 語系
        /// </summary>
        public string Lang
        {
            get
            {
                return _lang;
            }
            set
            {
                _lang = value;
            }
        }

        /// <summary>
        /// Lang and Color default to empty strings, not null.
        /// </summary>
        private string _lang = string.Empty;

        public string Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
            }
        }
        private string _color = string.Empty;
    }

    public class SRTConfig : Dictionary<string, SRTConfigElement>
    {
    }
}
