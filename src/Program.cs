/*
 * Starts the app by running a PicoSplash form as its main window.
 */
namespace PicoBlogger
{
    using System;
    using Microsoft.WindowsMobile.PocketOutlook;


    static class Program
    {
        [MTAThread]
        static void Main()
        {

            System.Windows.Forms.Application.Run(new PicoSplash());
        }
    }

}
