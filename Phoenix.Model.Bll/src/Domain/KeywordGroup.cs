/*
 * A named, coloured set of keywords parsed from one space-separated string. The colour is stored
 * as an HTML colour string behind the Color property and starts as black. Assigning RawKeywords
 * rebuilds the Keywords list, and nothing else refills it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Phoenix.Model.Bll.Domain
{
    public class KeywordGroup : Poco
    {
        public KeywordGroup()
        {
            HtmlColor = ColorTranslator.ToHtml(Color.Black);
        }

        #region Properties

        public virtual Color Color
        {
            get
            {
                return ColorTranslator.FromHtml(HtmlColor);
            }
            set
            {
                HtmlColor = ColorTranslator.ToHtml(value);
            }
        }

        public virtual IList<string> Keywords
        {
            get
            {
                return this.keywords;
            }
        }

        public virtual string RawKeywords
        {
            get
            {
                return this.rawKeywords;
            }
            set
            {
                this.rawKeywords = value;
                // The list is replaced on every assignment, so lists read from Keywords earlier
                // keep the old words. A null value throws at Split.
                keywords = new List<string>();

                const char KEYWORD_SEP = ' ';
                string[] keywordsArray = this.RawKeywords.Split(KEYWORD_SEP);
                
                foreach (var item in keywordsArray)
                {
                    // Drops the empty tokens left by repeated spaces, and drops one-letter words:
                    // "flu  a cough" gives ["flu", "cough"].
                    if (item.Length > 1 && item[0] != KEYWORD_SEP)
                        this.keywords.Add(item.Trim());
                }
            }
        }

        public virtual string Remark { get; set; }

        public virtual string Title { get; set; }

        protected virtual string HtmlColor { get; set; }

        #endregion

        #region Data members

        private IList<string> keywords = new List<string>();

        private string rawKeywords = string.Empty;

        #endregion

        public override string ToString()
        {
            string rgb = string.Format("R: {0}, G: {1}, B: {2}", Color.R, Color.G, Color.B);

            // Named colours print by name and others as channels, e.g. Title "Cold" with "#FF8000"
            // gives "Cold [R: 255, G: 128, B: 0]".
            return string.Format("{0} [{1}]", Title, Color.IsNamedColor ? Color.Name : rgb );
        }
    }
}
