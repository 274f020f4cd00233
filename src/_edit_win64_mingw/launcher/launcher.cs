using System;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Threading;

namespace updater
{
    class Program
    {
        private static string app     = "AeroGen.exe";
        private static string website = "http://updates.example:8085";
 
        static void Main(string[] args)
        {
            for (int j = 0; j < args.Length; j++)
            {
                if (args[j].StartsWith("-url="))
                {
                    website = args[j].Substring(5);
                }
            }
            //Get the files
            string[] arrFiles = {
                    "libwinpthread-1.dll",
                    "libstdc++-6.dll",
                    "libcurl.dll",
                    "libeay32.dll",
                    "libidn-11.dll",
                    "ssleay32.dll",
                    "icudt52.dll",
                    "icuin52.dll",
                    "icuuc52.dll",
                    "libgcc_s_dw2-1.dll",
                    "Qt5Core.dll",
                    "Qt5Gui.dll",
                    "Qt5OpenGL.dll",
                    "Qt5Widgets.dll",
                    "zlib1.dll",
                   };

            Thread.Sleep(3000);
            Console.WriteLine("Download files ...");
            for (int i = 0; i < arrFiles.Length; i++)
            {
                Console.Write("check {0}\t... ", arrFiles[i]);
                // Only presence is checked, so an existing library is kept as it is.
                if (!File.Exists(arrFiles[i]))
                {
                    Console.Write(" download ... ");
                    DownloadFiles(arrFiles[i]);        
                }
                Console.WriteLine("OK");
            }

            // This must run before the qwindows.dll download.
            if (!Directory.Exists("platforms"))
            {
                Directory.CreateDirectory("platforms"); 
            }

            Console.Write("check platforms/qwindows.dll\t... ");
            if (!File.Exists("platforms/qwindows.dll"))
            {
                Console.Write(" download ... ");
                DownloadFiles("platforms/qwindows.dll");
            }
            Console.WriteLine("OK");

            Console.WriteLine("download application {0}\t... ", app);
            // The application is downloaded on every run, unlike the libraries above.
            DownloadFiles(app);
            Console.WriteLine("OK");

            Console.WriteLine("Done!");
            Console.WriteLine("Run program");
            if (File.Exists(app))
            {
                Process p = new Process();
                p.StartInfo.FileName = app;
                p.Start();
                // The launcher does not wait for the application to exit.
                Thread.Sleep(2000);
            }
            else
            {
                Console.WriteLine("{0} not found!", app );
            }
        }

        private static void DownloadFiles(string fname)
        {
            WebClient wc = new WebClient();
            // Files are fetched from website + "/upload/" + name and saved under the same relative
            // path, so "platforms/qwindows.dll" needs its folder to exist. A failed download
            // throws and ends the launcher.
            wc.DownloadFile(website + "/upload/" + fname, fname);
        }
    }
}
