using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;

namespace PicoBlogger
{
    /// <summary>
    /// Basic structure for holding media file data.
    /// </summary>
    public class MediaFile
    {
        /// <summary>
        /// The original filename.
        /// </summary>
        public string fileName;
        
        /// <summary>
        /// Filename of the thumbnail of the media file
        /// </summary>
        public string TFileName;

        /// <summary>
        /// The size of the original file.
        /// </summary>
        public long size;
        
        /// <summary>
        /// The type of picture to upload as a thumbnail.
        /// </summary>
        public ThumbnailType type;

        /// <summary>
        /// The MIME data of the media file.
        /// </summary>
        public string MimType;
    }
}
