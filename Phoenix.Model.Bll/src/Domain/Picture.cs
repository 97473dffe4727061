using System;
using System.Drawing;
using System.IO;

namespace Phoenix.Model.Bll.Domain
{
    public class Picture : Poco
    {
        public Picture()
        {
        }

        #region Properties

        public virtual byte[] Bitmap { get; set; }

        /// <summary>
        /// Each read decodes Bitmap into a new Image, over a stream left open for the image's
        /// lifetime as GDI+ needs. With no bytes, a blank 1x1 bitmap comes back instead of null.
        /// </summary>
        public virtual Image Image
        {
            get
            {
                if (Bitmap == null)
                {
                    return new Bitmap(1, 1);
                }
                else
                {
                    return Image.FromStream(new MemoryStream(Bitmap));
                }
            }
        }

        public virtual DateTime? InsertDate { get; set; }

        public virtual string Remark { get; set; }

        #endregion 
    }
}
